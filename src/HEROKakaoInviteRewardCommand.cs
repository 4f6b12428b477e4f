/*
 * Builds "hero_friend/kakao_invite_reward/{session}/{uid}/{grade}/" and pairs it with
 * HEROKakaoInviteRewardResponse.
 */
using UnityEngine;

public class HEROKakaoInviteRewardCommand : CertificationRequiredCommand 
{
	int m_nGiveGrade;

	
	public HEROKakaoInviteRewardCommand() : base("hero_friend/kakao_invite_reward/") { }
	
	public override Response CreateResponse()
	{
		return new HEROKakaoInviteRewardResponse();
	}

	/// <summary>
	/// Sets the grade written into the path. If this is never called, the path carries 0, e.g.
	/// ".../42/0/".
	/// </summary>
	public void initInviteRewardCmd(int nGiveGrade)
	{
		m_nGiveGrade = nGiveGrade;
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_friend/kakao_invite_reward/" + strSessionID + "/" + nTempUserUID + "/" + m_nGiveGrade + "/";
		DGDEFINE.LOG(ret);
		return ret;
	}
}
