/*
 * Builds the request for the main quest tutorial view from the player's session ID and user UID.
 * CreateResponse supplies HEROMainQuestTutorialResponse to parse the reply.
 */
using UnityEngine;

public class HEROMainQuestTutorialCommand : CertificationRequiredCommand {
	public HEROMainQuestTutorialCommand() : base("hero_main_quest/hero_main_quest_tutorial_view")
	{
	}
	
	public override Response CreateResponse()
	{
		return new HEROMainQuestTutorialResponse();
	}

	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();
		
		// The sent path adds a trailing slash after the two IDs, e.g.
		// hero_main_quest/hero_main_quest_tutorial_view/abc/7/.
		strXML 						= "hero_main_quest/hero_main_quest_tutorial_view/" + strSessionID + "/" + nUserUID + "/";

		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
