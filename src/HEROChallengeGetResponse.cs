/*
 * On success, copies the fields of the challenge_data object into a new STRUCT_CHALLENGE and
 * stores it in GamePlayer through SetChallengeData. The response itself keeps only the success
 * flag and the error code.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class HEROChallengeGetResponse : Response 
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
    public HEROChallengeGetResponse()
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
            STRUCT_CHALLENGE tChallengeData = new STRUCT_CHALLENGE();
            // Every field, including reg_date, is parsed as an int. A non-numeric value makes
            // int.Parse throw before SetChallengeData runs, so the stored challenge data stays as
            // it was.
            tChallengeData.nUserUID = int.Parse(m_json["challenge_data"]["user_uid"].ToString());
            tChallengeData.nClearNumber = int.Parse(m_json["challenge_data"]["clear_number"].ToString());
            tChallengeData.nChallengeRanking = int.Parse(m_json["challenge_data"]["challenge_ranking"].ToString());
            tChallengeData.nUserLevel = int.Parse(m_json["challenge_data"]["user_level"].ToString());
            tChallengeData.nRegDate = int.Parse(m_json["challenge_data"]["reg_date"].ToString());

            MainApp.instance.GamePlayer.SetChallengeData(tChallengeData);
        }
        else
        {
            Debug.Log("HEROChallengeGetResponse, HandleXml Value Error");
        }
    }
}
