/*
 * Builds the request path for claiming the main quest reward from the current player's session ID
 * and user UID. CreateResponse pairs the command with HEROMainQuestRewardResponse.
 */
using UnityEngine;

public class HEROMainQuestRewardCommand : CertificationRequiredCommand {
	public HEROMainQuestRewardCommand() : base("hero_main_quest/hero_main_quest_reward/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROMainQuestRewardResponse();
	}

	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();

		// The path ends with a slash. For example, session "abc" and UID 7 give
		// hero_main_quest/hero_main_quest_reward/abc/7/.
		strXML 						= "hero_main_quest/hero_main_quest_reward/" + strSessionID + "/" + nUserUID + "/";

		DGDEFINE.LOG(strXML);

		return strXML;
	}
}
