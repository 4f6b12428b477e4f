/*
 * Reads only the success flag and error code from the add-quest reply. Success changes no state
 * and failure only writes a log line, so callers act on strSuccess and nErrorCode.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class HEROChallengeAddQuestResponse : Response 
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;
    #region ENCAPSULATION
    public string strSuccess
    {
        get 
		{
            return m_strSuccess;
        }
    }
    public int nErrorCode
    {
		get 
		{
			return m_nErrorCode;
		}
    }
    #endregion
    public HEROChallengeAddQuestResponse()
        : base()
    {
    }
    protected override void HandleXml() 
	{
		base.HandleXml();
        m_strSuccess = m_json["issuccess"].ToString();
        m_nErrorCode = int.Parse(m_json["error"].ToString());

        if (m_strSuccess == "true")
        {
        }
        else
        {
            Debug.Log("HEROChallengeGetResponse, HandleXml Value Error");
        }
    }
}
