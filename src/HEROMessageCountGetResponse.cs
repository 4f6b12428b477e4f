/*
 * Parses the message count reply. The success flag and error code are read first, and
 * nMessageCount is filled from message_count only when issuccess is "true"; otherwise it stays 0.
 */
using UnityEngine;

public class HEROMessageCountGetResponse : Response
{
	private string	m_strSuccess	= string.Empty;
	private int m_nErrorCode;
	public int nMessageCount;


	public HEROMessageCountGetResponse() {}

	public string strSuccess{
		get { return m_strSuccess;}
	}
	public int nErrorCode{
		get { return m_nErrorCode;}
	}

	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess 		= m_json["issuccess"].ToString();  
		m_nErrorCode 		= int.Parse(m_json["error"].ToString());

		if(m_strSuccess == "true") {
			nMessageCount 	= int.Parse(m_json["message_count"].ToString());
		} else {
			Debug.Log("HEROStageGetResponse, HandleXml Value Error");
		}
	}
}
