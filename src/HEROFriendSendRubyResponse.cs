/*
 * Parses the send-ruby reply into a success flag and an integer error code, and logs any
 * unsuccessful reply.
 */
using UnityEngine;


public class HEROFriendSendRubyResponse : Response 
{

    private string m_strSuccess = string.Empty;
	private int m_nErrorCode;


    public HEROFriendSendRubyResponse()
	{
	}

    public string strSuccess                { get { return m_strSuccess;  } }
	public int nErrorCode                   { get { return m_nErrorCode;  } }

	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );

		// Only the exact lowercase text "true" counts as success, so "True" or "1" goes to the
		// logging branch.
		if(m_strSuccess == "true")
		{
		}
		else
		{
			UnityEngine.Debug.Log("HEROFriendRegisterReadyResponse, HandleXml Value Error");
		}
	}
}
