/*
 * Builds "hero_league/battle_list/{session}/{uid}" and pairs it with HEROLeagueBattleListResponse.
 * Session and UID are read from the game player at build time.
 */
using UnityEngine;

public class HEROLeagueBattleListCommand : CertificationRequiredCommand 
{
	public HEROLeagueBattleListCommand() : base("hero_league/battle_list") { }
	
	public override Response CreateResponse()
	{
		return new HEROLeagueBattleListResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_league/battle_list/" + strSessionID + "/" + nTempUserUID;
		DGDEFINE.LOG(ret);
		return ret;
	}
}
