/*
 * Builds the request for one page of invitable friends. The session ID, user UID, access token and
 * the page index from SetPageIndex are joined by slashes. Unlike the message commands, this path
 * is not URL-escaped. The token is masked in the log, and HEROFriendKakaoInvitableResponse parses
 * the reply.
 */
using UnityEngine;

//친구 초대 뷰에 들어갔을 때 kakao 사용자 정보를 요청하는 패킷
public class HEROFriendKakaoInvitableCommand : CertificationRequiredCommand
{
	/// <summary>
	/// Stays 0 if SetPageIndex is never called.
	/// </summary>
	private int m_nPageIndex;
	
	public HEROFriendKakaoInvitableCommand() : base("hero_friend/kakao_invitable_list") {}
	
	public void SetPageIndex(int nPageIndex)
	{
		m_nPageIndex = nPageIndex;
	}
	
	public override Response CreateResponse()
	{
		return new HEROFriendKakaoInvitableResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		string accessToken = MainApp.instance.GamePlayer.GetKakaoAccesstoken();
		// An empty token is replaced by a fixed literal so the path keeps all its segments.
		if(accessToken == string.Empty)
		{
			accessToken = "KAKAO_ACCESS_TOKEN_PLACEHOLDER";
		}
		string xmlString = base.MakeRequestXml();

		
		xmlString = "hero_friend/kakao_invitable_list/" + strSessionID + "/" + nUserUID + "/" + accessToken + "/" + m_nPageIndex;

		// Only the logged copy has the token replaced with ****.
		DGDEFINE.LOG( string.IsNullOrEmpty( accessToken ) ? xmlString : xmlString.Replace( accessToken, "****" ) );
		
		return xmlString;
	}
}
