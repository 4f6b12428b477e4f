/*
 * Parses a page of invitable friends when the error code is 0; the success flag is stored but not
 * tested. It reads total_count under kakao_registered_list and caps the array at 10. For each
 * element present, it decrypts the nickname, thumbnail and UUID with DGUTIL.Decrypt256, cleans the
 * nickname, and falls back to a default image for an empty thumbnail. The two flags are mapped
 * from the text "True".
 */
using UnityEngine;
using LitJson;

//친구 초대 뷰에 들어갔을 때 kakao 사용자 정보를 요청하는 패킷
public class HEROFriendKakaoInvitableResponse : Response
{
	#region Instance Variable	

	private int 								m_nErrorCode = 0;
	private string								m_strSuccess = string.Empty;
	
	private JsonData 							m_jsonKakao = null;
	
	/// <summary>
	/// Null until a reply with error 0 arrives; its length is the smaller of total_count and 10.
	/// </summary>
	public STRUCT_KAKAO_FRIEND[]				tKakaoFriend = null;
	/// <summary>
	/// Total across all pages, not the length of tKakaoFriend.
	/// </summary>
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

	public HEROFriendKakaoInvitableResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		this.m_strSuccess = m_json["issuccess"].ToString();
		this.m_nErrorCode = int.Parse( m_json["error"].ToString() );

		if(this.nErrorCode == 0)
		{
			this.nTotalInvitalbleCount = int.Parse( m_json["kakao_registered_list"]["total_count"].ToString() );
			
			// Example: total_count 23 gives 10 slots, while total_count 4 gives 4 slots.
			if( nTotalInvitalbleCount > 10 )
			{
				this.tKakaoFriend = new STRUCT_KAKAO_FRIEND[10];
			}
			else
			{
				this.tKakaoFriend = new STRUCT_KAKAO_FRIEND[nTotalInvitalbleCount];
			}
			
			for(int i=0;i<this.tKakaoFriend.Length;i++)
			{
				// Only present elements are filled; a null element leaves its slot null.
				if( m_json["kakao_registered_list"]["elements"][i] != null )
				{
					this.tKakaoFriend[i] = new STRUCT_KAKAO_FRIEND();
					
					this.tKakaoFriend[i].strProfileNickname = m_json["kakao_registered_list"]["elements"][i]["profile_nickname"].ToString();
					
					// Decryption runs before StringReplace, so the cleanup works on the decrypted
					// text.
					this.tKakaoFriend[i].strProfileNickname = DGUTIL.Decrypt256( this.tKakaoFriend[i].strProfileNickname, "KAKAO_DECRYPT_KEY_PLACEHOLDER_32");
					this.tKakaoFriend[i].strProfileNickname = DGUTIL.StringReplace(this.tKakaoFriend[i].strProfileNickname);
					
					this.tKakaoFriend[i].strProfileThumbnailImage = DGUTIL.Decrypt256(m_json["kakao_registered_list"]["elements"][i]["profile_thumbnail_image"].ToString(), "KAKAO_DECRYPT_KEY_PLACEHOLDER_32");
					// CheckEmptyString supplies the default image address when the decrypted
					// thumbnail is empty.
					this.tKakaoFriend[i].strProfileThumbnailImage = DGUTIL.CheckEmptyString(this.tKakaoFriend[i].strProfileThumbnailImage, "http://images.example/user_image/sns_default_image.png");
					
					this.tKakaoFriend[i].strUUID = m_json["kakao_registered_list"]["elements"][i]["uuid"].ToString();
					this.tKakaoFriend[i].strUUID = DGUTIL.Decrypt256(tKakaoFriend[i].strUUID, "KAKAO_DECRYPT_KEY_PLACEHOLDER_32");
					
					// The comparison is case-sensitive, so only the exact text "True" sets the
					// flag.
					this.tKakaoFriend[i].bAllowedMsg = (m_json["kakao_registered_list"]["elements"][i]["allowed_msg"].ToString() == "True") ? true : false;
					
					this.tKakaoFriend[i].bAppRegistered = (m_json["kakao_registered_list"]["elements"][i]["app_registered"].ToString() == "True") ? true : false;
					
					// Stored as read, without decryption.
					this.tKakaoFriend[i].strTalkOs = m_json["kakao_registered_list"]["elements"][i]["talk_os"].ToString();
				}
			}	
		}
	}	
}
