/*
 * Parses the invite-friend list like the give-friend reply, adding to GamePlayer each row's friend
 * UUID, next reset time and invite count. Rows are read only when the count is positive and the
 * data array exists.
 */
using UnityEngine;

public class HEROUserKakaoInviteFriendGetResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROUserKakaoInviteFriendGetResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		

		if( m_strSuccess == "true" )
		{	
			int nKakaoInviteCount = int.Parse( m_json["kakao_invite_friend_count"].ToString() );
			
			if( nKakaoInviteCount > 0 && m_json["kakao_invite_friend_data"] != null )
			{
				for( int i = 0; i < nKakaoInviteCount; ++i )
				{
					STRUCT_KAKAO_INVITE_FRIEND tKakaoInviteFriend = new STRUCT_KAKAO_INVITE_FRIEND();
					
					tKakaoInviteFriend.strUUID = m_json["kakao_invite_friend_data"][i]["friend_uuid"].ToString();
					tKakaoInviteFriend.nNextResetTime = int.Parse(m_json["kakao_invite_friend_data"][i]["next_daily_give_count_reset_time"].ToString());
					// invite_count is parsed with int.Parse, so a missing or non-numeric value
					// throws partway through, and rows already added stay in GamePlayer.
					tKakaoInviteFriend.nInviteCount = int.Parse(m_json["kakao_invite_friend_data"][i]["invite_count"].ToString());
					
					// Nothing here clears earlier invite entries before adding new ones.
					MainApp.instance.GamePlayer.AddKakaoInviteFriend( tKakaoInviteFriend );
				}
			}
		}
		else
		{
			Debug.Log("HEROChallengeGetResponse, HandleXml Value Error");
		}
	}
}
