/*
 * Parses the share-image reply. On success the current player's data is replaced with the user
 * record from the JSON through SetGameUser; on failure only the flag and error code are kept.
 */
using UnityEngine;

public class HEROUserShareKakaoImageSetResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROUserShareKakaoImageSetResponse()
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
			Debug.Log("HEROUserShareKakaoImageSetResponse, HandleXml Value Error");
		}
	}
}
