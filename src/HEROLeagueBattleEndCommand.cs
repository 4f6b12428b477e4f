/*
 * Builds the league battle end request from the session, user UID, opponent UID, win flag and deck
 * list. Only the deck list is URL-escaped as UTF-8, so the slashes between fields stay literal.
 */
using UnityEngine;

public class HEROLeagueBattleEndCommand : CertificationRequiredCommand 
{
	public int nBattleUserUID;
	public int nWinFlag;

	/// <summary>
	/// This is empty by default, which leaves the path ending in a bare slash.
	/// </summary>
	public string strLeagueDeckList = string.Empty;
	
	public HEROLeagueBattleEndCommand() : base("hero_league/battle_end") { }
	
	public override Response CreateResponse()
	{
		return new HEROLeagueBattleEndResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_league/battle_end/" + strSessionID + "/" + nTempUserUID + "/" + nBattleUserUID + "/" + nWinFlag + "/" + WWW.EscapeURL(strLeagueDeckList , System.Text.Encoding.UTF8 );
		DGDEFINE.LOG(ret);
		return ret;
	}
}
