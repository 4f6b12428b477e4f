/*
 * Parses the sell reply. Only on an exact "true" success does it replace the game player's user
 * data with the user data in the reply. Failures are logged and leave the player unchanged.
 */
using UnityEngine;

public class HEROItemSellResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;
	
	public HEROItemSellResponse(){}
	
	public string strSuccess        { get { return m_strSuccess; } }
	public int nErrorCode           { get { return m_nErrorCode; } }
	
	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );
		
		if(m_strSuccess == "true")
		{
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
		}
		else
		{
			UnityEngine.Debug.Log("HEROItemSellResponse, HandleXml Value Error");
		}
	}
}
