/*
 * Builds the request that sends an invite message to one friend. The path joins the session ID,
 * user UID, access token, the target UUID from SetUUID, and the player's nickname prepared by
 * DGUTIL.MakeCommandSendString. The whole path is then URL-escaped as UTF-8, and the token is
 * masked before logging. The reply is parsed by HEROFriendKakaoInviteMessageResponse.
 */
using UnityEngine;

public class HEROFriendKakaoInviteMessageCommand : CertificationRequiredCommand
{
	/// <summary>
	/// Null until SetUUID is called; concatenation then yields an empty UUID segment.
	/// </summary>
	private string m_strTargetUserUUID = null;
	
	public HEROFriendKakaoInviteMessageCommand() : base("hero_friend/kakao_friend_invite_message_send") {}
	
	public void SetUUID(string strTargetUserUUID)
	{
		m_strTargetUserUUID = strTargetUserUUID;
	}
	
	public override Response CreateResponse()
	{
		return new HEROFriendKakaoInviteMessageResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		string accessToken = MainApp.instance.GamePlayer.GetKakaoAccesstoken();
		// Only the empty string triggers the fixed literal token.
		if(accessToken == string.Empty)
		{
			accessToken = "KAKAO_ACCESS_TOKEN_PLACEHOLDER";
		}
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/kakao_friend_invite_message_send/" + strSessionID + "/" + nUserUID + "/" + accessToken + "/" + this.m_strTargetUserUUID + "/" + DGUTIL.MakeCommandSendString(MainApp.instance.GamePlayer.tUserData.strGoogleNickname);

		// The escape covers the whole path, slashes included, not just the nickname.
		xmlString = WWW.EscapeURL( xmlString, System.Text.Encoding.UTF8);
				
		// Masks each occurrence of the token text in the log line; the returned path is unchanged.
		DGDEFINE.LOG( string.IsNullOrEmpty( accessToken ) ? xmlString : xmlString.Replace( accessToken, "****" ) );
		
		return xmlString;
	}
}
