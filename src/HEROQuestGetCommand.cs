/*
 * Requests the player's quest list with the session ID and user UID. The path actually sent is
 * built in MakeRequestXml, e.g. hero_quest/hero_quest_list_get/abc/7/, and the reply goes to
 * HEROQuestGetResponse.
 */
using UnityEngine;

public class HEROQuestGetCommand : CertificationRequiredCommand {
	public HEROQuestGetCommand() : base("hero_item/hero_quest_list_get/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROQuestGetResponse();
	}

	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();

		strXML 						= "hero_quest/hero_quest_list_get/" + strSessionID + "/" + nUserUID + "/";

		DGDEFINE.LOG(strXML);

		return strXML;
	}
}
