/*
 * Reads only the join success flag; no error code or user data is taken from the reply.
 */
using UnityEngine;

public class HEROUserJoinResponse : Response
{	
	private string m_strSuccess = string.Empty;
	public string strSuccess { get { return m_strSuccess; } }
	
	public HEROUserJoinResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
	}
}
