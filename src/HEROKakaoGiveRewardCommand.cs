/*
 * Builds "hero_friend/kakao_give_reward/{session}/{uid}/{grade}/" and pairs it with
 * HEROKakaoGiveRewardResponse.
 */
using UnityEngine;

public class HEROKakaoGiveRewardCommand : CertificationRequiredCommand 
{
	int m_nGiveGrade;
	
	public HEROKakaoGiveRewardCommand() : base("hero_friend/kakao_give_reward/") { }
	
	public override Response CreateResponse()
	{
		return new HEROKakaoGiveRewardResponse();
	}

	/// <summary>
	/// Sets the grade written into the path. Without this call the grade is 0, e.g. ".../42/0/".
	/// </summary>
	public void intGiveRewardCmd(int nGiveGrade)
	{
		m_nGiveGrade = nGiveGrade;
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_friend/kakao_give_reward/" + strSessionID + "/" + nTempUserUID + "/" + m_nGiveGrade + "/";
		DGDEFINE.LOG(ret);
		return ret;
	}
}
