/*
 * Reads the success flag and error code from the version reply, and reads the version_code text
 * only on success. Failure writes no log line.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class HEROAuthVersionCodeResponse : Response
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;
    /// <summary>
    /// Stays "0.000" unless a successful reply supplies version_code. The value is kept as text and
    /// never parsed as a number.
    /// </summary>
    private string m_strVersion = "0.000";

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
    public string strVersion
    {
        get
        {
            return m_strVersion;
        }
    }
    #endregion
    public HEROAuthVersionCodeResponse()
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
            m_strVersion = m_json["version_code"].ToString();            
        }
    }
}
