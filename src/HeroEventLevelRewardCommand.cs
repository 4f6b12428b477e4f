/*
 * Claims a level reward for the current user. Call intLevelRewardCmd first to choose the level.
 * The path is command, session id, user uid and level, and it ends with a slash.
 */
using UnityEngine;

public class HeroEventLevelRewardCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Starts at 0, which is what gets sent if intLevelRewardCmd is never called before Send.
    /// </summary>
    private int m_nLevel                            = 0;                            //보상 받을 레벨 인덱스 
    
    public string strGoogleID                       = string.Empty;
    public string strGoogleNickname                 = string.Empty;
    public string strGoogleImageURL                 = string.Empty;

    public HeroEventLevelRewardCommand() : base( "hero_event/event_level_reward/" ) {}

    public override Response CreateResponse() {
        return new HeroEventLevelRewardResponse();
    }

	/// <summary>
	/// Only stores the index. It must run before Send because MakeRequestXml reads m_nLevel when
	/// the address is built.
	/// </summary>
	public void intLevelRewardCmd( int nLevelIndex )
	{
        m_nLevel = nLevelIndex;
	}
    
	protected override string MakeRequestXml() 
	{
        string strSessionID       = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID              = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string url                = base.MakeRequestXml();
        url                       = command + strSessionID + "/" + nUserUID + "/" + m_nLevel + "/";
        DGDEFINE.LOG(url);
        return url; 
	}
}
