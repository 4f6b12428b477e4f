/*
 * Parses the login reply. When issuccess is the text "true", it converts the user record with
 * DGDEFINE.JsonToStructHeroUser and reads server_time as an int. On failure it only writes a log
 * line, so tUserData keeps its empty default and nServerTime stays 0. Unlike most responses here,
 * it reads no error field.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class HEROAuthLoginResponse : Response
{
    private string m_strSuccess = string.Empty;
    private int    m_nServerTime = 0;
    private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();
    #region ENCAPSULATION
    public string strSuccess
    {
        get
        {
            return m_strSuccess;
        }
    }
    public STRUCT_USERDATA tUserData
    {
        get
        {
            return m_tUserData;
        }
    }
    public int nServerTime
    {
        get
        {
            return m_nServerTime;
        }
    }
    #endregion
    public HEROAuthLoginResponse()
        : base()
    {
    }
    protected override void HandleXml()
    {
        base.HandleXml();
        m_strSuccess = m_json["issuccess"].ToString();

        if (m_strSuccess == "true")
        {
            m_tUserData = DGDEFINE.JsonToStructHeroUser(m_json);
            m_nServerTime = int.Parse(m_json["server_time"].ToString());
        }
        else
        {
            Debug.Log("HEROAuthLoginResponse, HandleXml Value Error");
        }
    }
}
