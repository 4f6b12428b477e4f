/*
 * Parses the temporary-login reply. On success it builds the user record, installs it as the
 * current player through SetGameUser and reads the server time; on failure tUserData stays the
 * empty record created at construction and nServerTime stays 0.
 */
using UnityEngine;

public class HEROTempLoginResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	private int m_nServerTime = 0;
	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();

	public string		strSuccess { get { return m_strSuccess; } }
	public STRUCT_USERDATA tUserData { get { return m_tUserData; } }
	public int			nServerTime { get { return m_nServerTime; } }
	public int			nErrorCode { get { return m_nErrorCode; } }
	
	public HEROTempLoginResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		if( m_strSuccess == "true" )
		{
			m_tUserData = DGDEFINE.JsonToStructHeroUser( m_json );
			MainApp.instance.GamePlayer.SetGameUser( m_tUserData );
			// server_time is read after SetGameUser, so a bad value throws only after the player
			// data has already been replaced.
			m_nServerTime = int.Parse(m_json["server_time"].ToString()); 
		}
		else
		{
			Debug.Log("HEROAuthLoginResponse, HandleXml Value Error");
		}
	}
}
