/*
 * Requests the current player's per-scenario clear grades using a path built from the session ID
 * and user UID with a trailing slash. The reply is parsed by HEROStageGetStarResponse.
 */
using UnityEngine;

public class HEROStageGetStarCommand : CertificationRequiredCommand {
	public HEROStageGetStarCommand() : base("hero_stage/stage_scenario_get/")
	{
	}
	
	public override Response CreateResponse()
	{
		return new HEROStageGetStarResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();
		
		strXML 						= "hero_stage/stage_scenario_get/" + strSessionID + "/" + nUserUID + "/";
		
		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
