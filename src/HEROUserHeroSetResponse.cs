/*
 * Parses the hero slot reply. On success it builds a user record from the JSON into tHeroUser but
 * does not call SetGameUser, so the current player's data is untouched; on failure tHeroUser stays
 * the empty record.
 */
using UnityEngine;

public class HEROUserHeroSetResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	// 히어로 유저 데이터
	private STRUCT_USERDATA m_tHeroUser = new STRUCT_USERDATA();

	public string		strSuccess { get { return m_strSuccess; } }
	public int			nErrorCode { get { return m_nErrorCode; } }
	public STRUCT_USERDATA tHeroUser { get { return m_tHeroUser; } }
	
	public HEROUserHeroSetResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		if( m_strSuccess == "true" )
		{
			m_tHeroUser = DGDEFINE.JsonToStructHeroUser( m_json );
		}
		else
		{
			Debug.Log("HEROUserHeroSetResponse, HandleXml Value Error");
		}
	}
}
