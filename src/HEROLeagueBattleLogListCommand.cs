/*
 * Builds "hero_league/battle_log_list/{session}/{uid}" and pairs it with
 * HEROLeagueBattleLogListResponse. For example, session "abc" and UID 42 give
 * "hero_league/battle_log_list/abc/42".
 */
using UnityEngine;

public class HEROLeagueBattleLogListCommand : CertificationRequiredCommand 
{
	public HEROLeagueBattleLogListCommand() : base("hero_league/battle_log_list") { }
	
	public override Response CreateResponse()
	{
		return new HEROLeagueBattleLogListResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_league/battle_log_list/" + strSessionID + "/" + nTempUserUID;
		DGDEFINE.LOG(ret);
		return ret;
	}
}
