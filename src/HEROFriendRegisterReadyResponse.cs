/*
 * When the success flag is "true", replaces the player's user data with the user block from the
 * reply through SetGameUser; otherwise it only logs. The response keeps nothing from the reply
 * beyond the flag and error code.
 */
using UnityEngine;
using LitJson;

public class HEROFriendRegisterReadyResponse : Response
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

	public HEROFriendRegisterReadyResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse( m_json["error"].ToString() );
		
		if( m_strSuccess == "true" )
		{
			// Updates shared GamePlayer state, so the new user values apply everywhere that state
			// is read.
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
		}
		else
		{
			Debug.Log("HEROFriendRegisterReadyResponse, HandleXml Value Error");
		}
	}
}
