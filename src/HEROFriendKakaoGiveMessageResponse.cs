/*
 * Handles the gift-message reply. It stores the success flag and error code. If the JSON holds a
 * kakao_give_friend_data object, it adds that friend's UUID and next reset time to GamePlayer. The
 * friend is recorded whatever the success flag says, because only the presence of the key is
 * checked.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/*
 * 카카오 선물 보내기
 */
public class HEROFriendKakaoGiveMessageResponse : Response
{
	#region Instance Variable	

	private int 								m_nErrorCode = 0;
	private string								m_strSuccess = string.Empty;

	private JsonData 							m_jsonKakao = null;
	
	public STRUCT_KAKAO_FRIEND[]				tKakaoFriend = null;
	public int 									nTotalInvitalbleCount = 0;
	
	#endregion
	
	#region Public Property
	
	public string strSuccess 
	{
		get 
		{
			return m_strSuccess;
		}
	}
	
	public int nErrorCode
	{
		get 
		{
			return m_nErrorCode;
		}
	}

	#endregion

	public HEROFriendKakaoGiveMessageResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		this.m_strSuccess = m_json["issuccess"].ToString();
		this.m_nErrorCode = int.Parse( m_json["error"].ToString() );

		// Tests for the key through IDictionary before indexing, so a reply without the block
		// returns early.
		if ( !((IDictionary)m_json).Contains("kakao_give_friend_data") )
			return;

		STRUCT_KAKAO_GIVE_FRIEND tKakaoGive = new STRUCT_KAKAO_GIVE_FRIEND();
		
		tKakaoGive.strUUID = m_json["kakao_give_friend_data"]["friend_uuid"].ToString();
		// int.Parse throws if the reset time is not integer text.
		tKakaoGive.nNextResetTime = int.Parse( m_json["kakao_give_friend_data"]["next_daily_give_count_reset_time"].ToString() );
		MainApp.instance.GamePlayer.AddKakaoGiveFriend(tKakaoGive);

	}	
}
