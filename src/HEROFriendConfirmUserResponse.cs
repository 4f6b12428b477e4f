/*
 * Parses the reply to a friend confirmation. It always stores the success flag and error code.
 * Only when the flag is "true" does it store the requester UID and confirm flag returned by the
 * server. It changes no player state.
 */
using UnityEngine;
using LitJson;

public class HEROFriendConfirmUserResponse : Response
{
	#region Instance Variable

	private int 					m_nErrorCode = 0;
	private string					m_strSuccess = string.Empty;
	
	private int						m_nReqUserUID = 0;
	private int						m_nConfirmFlag = 0;
	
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
	
	public int nReqUserUID
	{
		get 
		{
			return m_nReqUserUID;
		}
	}
	
	public int nConfirmFlag
	{
		get 
		{
			return m_nConfirmFlag;
		}
	}
	
	#endregion
		
	public HEROFriendConfirmUserResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse( m_json["error"].ToString() );

		if( m_strSuccess == "true" )
		{
			// Both values stay 0 when the reply fails.
			m_nReqUserUID = int.Parse(m_json["req_user_uid"].ToString());
			m_nConfirmFlag =int.Parse(m_json["confirm_flag"].ToString());
		}
		else
		{
			Debug.Log("HEROFriendConfirmUserResponse, HandleXml Value Error");
		}
	}
}
