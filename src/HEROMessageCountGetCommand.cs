/*
 * Requests the current player's message count using a path built from the session ID and user UID
 * with a trailing slash. The reply is parsed by HEROMessageCountGetResponse.
 */
using UnityEngine;

public class HEROMessageCountGetCommand : CertificationRequiredCommand {
	public HEROMessageCountGetCommand() : base("hero_message/message_count_get/")
	{
	}
	public override Response CreateResponse()
	{
		return new HEROMessageCountGetResponse();
	}
	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();
		
		strXML 						= "hero_message/message_count_get/" + strSessionID + "/" + nUserUID + "/";

		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
