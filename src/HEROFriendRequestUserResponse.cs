/*
 * Reads the server's reply to a friend request. The base handling runs first. Then "issuccess" is
 * kept as text and "error" is parsed with int.Parse, which throws on non-numeric text. Any
 * "issuccess" value other than the exact text "true" is only logged.
 */
using UnityEngine;


public class HEROFriendRequestUserResponse : Response 
{

    private string m_strSuccess = string.Empty;
	private int m_nErrorCode;
    private STRUCT_USERDATA m_tHeroUser = new STRUCT_USERDATA();

    public HEROFriendRequestUserResponse()
	{
	}

    public string strSuccess                { get { return m_strSuccess;  } }
	public int nErrorCode                   { get { return m_nErrorCode;  } }
    public STRUCT_USERDATA tHeroUser        { get { return m_tHeroUser;  }}

	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );

		if(m_strSuccess == "true")
		{
		}
		else
		{
			UnityEngine.Debug.Log("HEROFriendRequestUserResponse, HandleXml Value Error");
		}
	}
}
