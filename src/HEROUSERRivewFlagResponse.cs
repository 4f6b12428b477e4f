/*
 * Parses the review flag reply the same way as the tutorial reply: on "true" it replaces the
 * current player with the user record in the JSON and exposes that record through tUserData. No
 * error code is read, and nServerTime keeps 0.
 */
using UnityEngine;

public class HEROUSERRivewFlagResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nServerTime = 0;
	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();

	public string		strSuccess { get { return m_strSuccess; } }
	public STRUCT_USERDATA tUserData { get { return m_tUserData; } }
	public int			nServerTime { get { return m_nServerTime; } }
	
	public HEROUSERRivewFlagResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		
		if( m_strSuccess == "true" )
		{
			m_tUserData = DGDEFINE.JsonToStructHeroUser( m_json );
			MainApp.instance.GamePlayer.SetGameUser( m_tUserData );
		}
		else
		{
			Debug.Log("HEROAuthLoginResponse, HandleXml Value Error");
		}
	}
}
