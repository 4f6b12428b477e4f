/*
 * Claims a VIP grade reward for the current user. Call intVipRewardCmd first to set the grade. The
 * path is command, session id, user uid and grade, and it ends with a slash.
 */
using UnityEngine;

public class HeroEventVipRewardCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Defaults to 0, which is sent if intVipRewardCmd is not called before Send.
    /// </summary>
    private int m_nVipGrade                         = 0;                            //받을 VIP단계  
    
    public HeroEventVipRewardCommand() : base( "hero_event/event_vip_reward/" ) {}

    public override Response CreateResponse() {
        return new HeroEventVipRewardResponse();
    }

	/// <summary>
	/// Must run before Send, since the grade is read only when MakeRequestXml builds the address.
	/// </summary>
	public void intVipRewardCmd(int nVipGrade)
	{
        m_nVipGrade = nVipGrade;
	}
    
	protected override string MakeRequestXml() 
	{
        string strSessionID       = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID              = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string url                = base.MakeRequestXml();
        url                       = command + strSessionID + "/" + nUserUID + "/" + m_nVipGrade + "/";
        DGDEFINE.LOG(url);
        return url; 
	}
}
