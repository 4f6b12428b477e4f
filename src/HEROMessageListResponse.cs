/*
 * Collects the player's server messages into listMessage. When issuccess is "true", message_count
 * gives how many entries to convert, and each index is passed to JsonToHeroMessageData and
 * appended in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class HEROMessageListResponse : Response
{
	private string		m_strSuccess	= string.Empty;
	private int 		m_nErrorCode;
	/// <summary>
	/// The list is created with the object and only appended to, so a zero count or a failed reply
	/// leaves it empty rather than null.
	/// </summary>
	private List<STRUCT_SERVERMESSAGE>	m_listMessage	= new List<STRUCT_SERVERMESSAGE>();
	
	public HEROMessageListResponse() {}
	
	public string strSuccess{
		get { return m_strSuccess;}
	}
	public int nErrorCode{
		get { return m_nErrorCode;}
	}

	public List<STRUCT_SERVERMESSAGE> listMessage{
		get { return m_listMessage;}
	}
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess 		= m_json["issuccess"].ToString();  
		m_nErrorCode 		= int.Parse(m_json["error"].ToString());
		
		if(m_strSuccess == "true") {
			int nMessageCount		= int.Parse( m_json["message_count"].ToString() );
			if( nMessageCount > 0 ) {
				for(int i=0; i<nMessageCount; ++i) {
					STRUCT_SERVERMESSAGE tMessageData = DGDEFINE.JsonToHeroMessageData(m_json, i);
					m_listMessage.Add(tMessageData);
				}
			}
		
		} else {
			Debug.Log("HEROMessageListResponse, HandleXml Value Error");
		}
	}
}
