/*
 * Parses another user's view info. On success the JSON is handed to SetUserViewData on the record
 * created at construction, so tUserViewData is filled by that call rather than replaced with a new
 * record.
 */
using UnityEngine;

public class HEROUserOtherViewInfoResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	// 히어로 유저 데이터
	private STRUCT_USERVIEWDATA m_tUserViewData = new STRUCT_USERVIEWDATA();

	public string		strSuccess { get { return m_strSuccess; } }
	public int			nErrorCode { get { return m_nErrorCode; } }
	public STRUCT_USERVIEWDATA tUserViewData { get { return m_tUserViewData; } }
	
	public HEROUserOtherViewInfoResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		 
		
		if( m_strSuccess == "true" )
		{
			
			m_tUserViewData.SetUserViewData( m_json );	
		}
		else
		{
			Debug.Log("HEROUserOtherViewInfoResponse, HandleXml Value Error");
		}
	}
}
