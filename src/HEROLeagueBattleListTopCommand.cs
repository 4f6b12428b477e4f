/*
 * Builds "hero_league/battle_list_top/{session}/{uid}" and pairs it with
 * HEROLeagueBattleListTopResponse. Session and UID come from the game player when the path is
 * built.
 */
using UnityEngine;

public class HEROLeagueBattleListTopCommand : CertificationRequiredCommand 
{
	public HEROLeagueBattleListTopCommand() : base("hero_league/battle_list_top") { }
	
	public override Response CreateResponse()
	{
		return new HEROLeagueBattleListTopResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_league/battle_list_top/" + strSessionID + "/" + nTempUserUID;
		DGDEFINE.LOG(ret);
		return ret;
	}
}
