/*
 * Parses the account change reply. On an exact "true" success it rebuilds the user data from the
 * reply and reads the server time. Otherwise both keep their defaults, an empty STRUCT_USERDATA
 * and 0, and the failure is logged.
 */
using UnityEngine;


public class HEROHeroAccountChageResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;

	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();
	private int m_nServerTime;

    public HEROHeroAccountChageResponse()
	{
	}

    public string strSuccess                { get { return m_strSuccess;  } }
    public STRUCT_USERDATA tUserData              { get { return m_tUserData;  } }
    public int nServerTime              { get { return m_nServerTime;  } }
	public int nErrorCode               { get { return m_nErrorCode;  } }

	protected override void HandleXml()
	{
		base.HandleXml ();

		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );
		
		if(m_strSuccess == "true")
		{
			m_tUserData = DGDEFINE.JsonToStructHeroUser(m_json);
			// int.Parse throws if "server_time" is not plain integer text, after the user data has
			// already been replaced.
			m_nServerTime   = int.Parse( m_json["server_time"].ToString() );
		}
		else
		{
			UnityEngine.Debug.Log("HEROAuthLoginResponse, HandleXml Value Error");
		}
	}
}
