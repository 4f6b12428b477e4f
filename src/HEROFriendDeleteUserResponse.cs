/*
 * Parses the friend delete reply. When the success flag is "true", it removes the friend named by
 * delete_user_uid from the shared GamePlayer; otherwise it only logs.
 */
using UnityEngine;
using LitJson;

public class HEROFriendDeleteUserResponse : Response
{
	#region Instance Variable

	private int 					m_nErrorCode = 0;
	private string					m_strSuccess = string.Empty;
		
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

	public HEROFriendDeleteUserResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse( m_json["error"].ToString() );
		
		if( m_strSuccess == "true" )
		{
			// Uses the UID from the reply, not from the command, so the local friend list follows
			// what the server confirmed.
			int nDeleteUserUID = int.Parse(m_json["delete_user_uid"].ToString());
			MainApp.instance.GamePlayer.DeleteFriend(nDeleteUserUID);
		}
		else
		{
			Debug.Log("HEROFriendDeleteUserResponse, HandleXml Value Error");
		}
	}
}
