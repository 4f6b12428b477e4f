/*
 * Parses another user's info into tUserData without touching the current player's data, since
 * SetGameUser is not called. On failure tUserData stays the empty record created at construction.
 */
using UnityEngine;

public class HEROUserOtherInfoResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	// 히어로 유저 데이터
	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();

	public string		strSuccess { get { return m_strSuccess; } }
	public int			nErrorCode { get { return m_nErrorCode; } }
	public STRUCT_USERDATA tUserData { get { return m_tUserData; } }
	
	public HEROUserOtherInfoResponse()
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
		}
		else
		{
			Debug.Log("HEROUserOtherInfoResponse, HandleXml Value Error");
		}
	}
}
