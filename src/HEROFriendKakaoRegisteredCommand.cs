/*
 * Builds the request for one page of registered friends. The session ID, user UID, access token
 * and the page index from SetPageIndex are joined by slashes, without URL escaping. The token is
 * replaced with **** in the log, and HEROFriendKakaoRegisteredResponse parses the reply.
 */
using UnityEngine;

//카카오톡 등록 친구 정보를 요청하는 패킷
public class HEROFriendKakaoRegisteredCommand : CertificationRequiredCommand
{
	/// <summary>
	/// Stays 0 until SetPageIndex is called, so the default request asks for page 0.
	/// </summary>
	private int m_nPageIndex;
	
	public HEROFriendKakaoRegisteredCommand() : base("hero_friend/kakao_registered_list") {}
	
	public void SetPageIndex(int nPageIndex)
	{
		m_nPageIndex = nPageIndex;
	}
	
	public override Response CreateResponse()
	{
		return new HEROFriendKakaoRegisteredResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		string accessToken = MainApp.instance.GamePlayer.GetKakaoAccesstoken();
		// An empty token is swapped for a fixed literal, which keeps the path segment from being
		// blank.
		if(accessToken == string.Empty)
		{
			accessToken = "KAKAO_ACCESS_TOKEN_PLACEHOLDER";
		}
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/kakao_registered_list/" + strSessionID + "/" + nUserUID + "/" + accessToken + "/" + this.m_nPageIndex;
		
		// Masking applies to the log output only.
		DGDEFINE.LOG( string.IsNullOrEmpty( accessToken ) ? xmlString : xmlString.Replace( accessToken, "****" ) );
		
		return xmlString;
	}
}
