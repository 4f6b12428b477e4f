/// <summary>
/// Parses the reply to the top battle log request into the same shape as the plain battle log list.
/// It exposes the success text, the error code, the entry count and an array of STRUCT_LEAGUELOG.
/// On success, entry i of the array is filled from element i of battle_log_data_list. On failure it
/// only logs, leaving the count at 0 and the array null.
/// </summary>
public class HEROLeagueBattleLogListTopResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    private int m_nLeagueLogDataCount;

    /// <summary>
    /// Stays null when the reply is not a success, and holds one element per server-reported entry
    /// otherwise.
    /// </summary>
    private STRUCT_LEAGUELOG[] m_tLeagueLogData;

    public string strSuccess
    {
        get
        {
            return this.m_strSuccess;
        }
    }

    public int nErrorCode
    {
        get
        {
            return this.m_nErrorCode;
        }
    }

    public int nLeagueLogDataCount
    {
        get
        {
            return this.m_nLeagueLogDataCount;
        }
    }

    public STRUCT_LEAGUELOG[] tLeagueLogData
    {
        get
        {
            return this.m_tLeagueLogData;
        }
    }

    protected override void HandleXml()
    {
        base.HandleXml();
        this.m_strSuccess = this.m_json["issuccess"].ToString();
        // Read before the branch so callers can inspect it even when strSuccess is not exactly
        // true.
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        if (this.m_strSuccess == "true")
        {
            this.m_nLeagueLogDataCount = int.Parse(this.m_json["battle_log_data_count"].ToString());
            // Sized from battle_log_data_count: a count of 3 gives slots 0 to 2 and reads list
            // elements 0 to 2, a count of 0 yields an empty array, and a negative count throws
            // OverflowException.
            this.m_tLeagueLogData = new STRUCT_LEAGUELOG[this.m_nLeagueLogDataCount];
            for (int i = 0; i < this.m_tLeagueLogData.Length; i++)
            {
                // A fresh struct is created for each slot before its fields are written, so
                // entries share no state.
                this.m_tLeagueLogData[i] = new STRUCT_LEAGUELOG();
                // Each int.Parse throws on a non-numeric value, which aborts the loop with the
                // remaining slots still null.
                this.m_tLeagueLogData[i].nAttackUserUID = int.Parse(this.m_json["battle_log_data_list"][i]["attack_user_uid"].ToString());
                this.m_tLeagueLogData[i].nDefenseUserUID = int.Parse(this.m_json["battle_log_data_list"][i]["defense_user_uid"].ToString());
                this.m_tLeagueLogData[i].nWinFlag = int.Parse(this.m_json["battle_log_data_list"][i]["win_flag"].ToString());
                this.m_tLeagueLogData[i].nRegisterDate = int.Parse(this.m_json["battle_log_data_list"][i]["register_date"].ToString());
                this.m_tLeagueLogData[i].nWinCount = int.Parse(this.m_json["battle_log_data_list"][i]["win_count"].ToString());
                this.m_tLeagueLogData[i].nLoseCount = int.Parse(this.m_json["battle_log_data_list"][i]["lose_count"].ToString());
                this.m_tLeagueLogData[i].strAttackGoogleNickname = this.m_json["battle_log_data_list"][i]["attack_google_nickname"].ToString();
                this.m_tLeagueLogData[i].strDefenseGoogleNickname = this.m_json["battle_log_data_list"][i]["defense_google_nickname"].ToString();
            }
        }
        else
        {
            UnityEngine.Debug.Log("HEROLeagueBattleLogListTopResponse, HandleXml Value Error");
        }
    }
}
