/*
 * Parses the nickname-change reply. On success the user record in the JSON replaces the current
 * player's data through SetGameUser; on failure only the flag and error code are kept.
 */
using UnityEngine;

public class HEROUserNickNameChangeResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROUserNickNameChangeResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		if( m_strSuccess == "true" )
		{
			MainApp.instance.GamePlayer.SetGameUser( DGDEFINE.JsonToStructHeroUser(m_json) );
		}
		else
		{
			Debug.Log("HEROUserNickNameChangeResponse, HandleXml Value Error");
		}
	}
}
