/*
 * Requests the player's message list, and CreateResponse returns the parser for it.
 */
using UnityEngine;

public class HEROMessageListCommand : CertificationRequiredCommand {
	public HEROMessageListCommand() : base("hero_message/message_list_get")
	{
	}
	public override Response CreateResponse()
	{
		return new HEROMessageListResponse();
	}
	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();
		
		// Unlike the count request, this path has no trailing slash, e.g.
		// hero_message/message_list_get/abc/7.
		strXML 						= "hero_message/message_list_get/" + strSessionID + "/" + nUserUID;

		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
