/*
 * Parses the give-friend list. On success it reads the declared count, and when the count is
 * positive and the data array exists, it adds one entry per row to GamePlayer with the friend UUID
 * and that friend's next reset time.
 */
using UnityEngine;

public class HEROUserKakaoGiveFriendGetResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROUserKakaoGiveFriendGetResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		

		if( m_strSuccess == "true" )
		{	
			int nKakaoGiveCount = int.Parse( m_json["kakao_give_friend_count"].ToString() );
			
			// A count of 0 or a missing "kakao_give_friend_data" adds nothing. Otherwise the loop
			// follows the count and reads rows 0 to count-1.
			if( nKakaoGiveCount > 0 && m_json["kakao_give_friend_data"] != null )
			{
				for( int i = 0; i < nKakaoGiveCount; ++i )
				{
					STRUCT_KAKAO_GIVE_FRIEND tKakaoGiveFriend = new STRUCT_KAKAO_GIVE_FRIEND();
					
					tKakaoGiveFriend.strUUID = m_json["kakao_give_friend_data"][i]["friend_uuid"].ToString();
					tKakaoGiveFriend.nNextResetTime = int.Parse(m_json["kakao_give_friend_data"][i]["next_daily_give_count_reset_time"].ToString());
					
					// Entries are passed to AddKakaoGiveFriend one by one, and nothing here clears
					// earlier entries first.
					MainApp.instance.GamePlayer.AddKakaoGiveFriend( tKakaoGiveFriend );
				}
			}
		}
		else
		{
			Debug.Log("HEROChallengeGetResponse, HandleXml Value Error");
		}
	}
}
