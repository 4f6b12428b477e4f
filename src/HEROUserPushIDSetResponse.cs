/*
 * Parses the push ID reply. On success the user record in the JSON is stored only in tSNSUser, and
 * the current player's data is not replaced; on failure tSNSUser stays the empty record created at
 * construction.
 */
using UnityEngine;

public class HEROUserPushIDSetResponse : Response
{		
	private string m_strSuccess = string.Empty;
 	private int m_nErrorCode = 0;
	
	private STRUCT_USERDATA m_tSNSUser = new STRUCT_USERDATA();

	public string		strSuccess { get { return m_strSuccess; } }
	public int			nErrorCode { get { return m_nErrorCode; } }
	public STRUCT_USERDATA tSNSUser { get { return m_tSNSUser; } }
	
	public HEROUserPushIDSetResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		if( m_strSuccess == "true" )
		{
			m_tSNSUser = DGDEFINE.JsonToStructHeroUser( m_json );
		}
		else
		{
			Debug.Log("HEROUserPushIDSetResponse, HandleXml Value Error");
		}
	}
}
