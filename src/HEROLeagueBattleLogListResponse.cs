/// <summary>
/// Parses the league battle log reply into read-only properties. After base.HandleXml runs, it
/// reads the success text and the error code. On success it builds one STRUCT_LEAGUELOG per entry
/// of battle_log_data_list, with the array sized by battle_log_data_count. On failure it only logs,
/// so the count stays 0 and the array stays null.
/// </summary>
public class HEROLeagueBattleLogListResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    /// <summary>
    /// Stays 0 unless the reply reports success, and on success it is the length used for the
    /// array.
    /// </summary>
    private int m_nLeagueLogDataCount;

    /// <summary>
    /// Null until a successful reply is parsed, so callers should check strSuccess before reading
    /// it.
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
        // Parsed before the success check so it is available on failure too, but a non-numeric
        // error value makes int.Parse throw before either branch runs.
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        // Exact, case-sensitive comparison, so text such as True or 1 takes the else branch.
        if (this.m_strSuccess == "true")
        {
            this.m_nLeagueLogDataCount = int.Parse(this.m_json["battle_log_data_count"].ToString());
            // The server's count, not the list itself, sizes the array: a count of 0 gives an
            // empty array and skips the loop, and a negative count makes the allocation throw
            // OverflowException.
            this.m_tLeagueLogData = new STRUCT_LEAGUELOG[this.m_nLeagueLogDataCount];
            for (int i = 0; i < this.m_tLeagueLogData.Length; i++)
            {
                this.m_tLeagueLogData[i] = new STRUCT_LEAGUELOG();
                // Every numeric field goes through int.Parse, so one malformed value throws and
                // leaves the array partly filled with later slots null.
                this.m_tLeagueLogData[i].nAttackUserUID = int.Parse(this.m_json["battle_log_data_list"][i]["attack_user_uid"].ToString());
                this.m_tLeagueLogData[i].nDefenseUserUID = int.Parse(this.m_json["battle_log_data_list"][i]["defense_user_uid"].ToString());
                this.m_tLeagueLogData[i].nWinFlag = int.Parse(this.m_json["battle_log_data_list"][i]["win_flag"].ToString());
                this.m_tLeagueLogData[i].nRegisterDate = int.Parse(this.m_json["battle_log_data_list"][i]["register_date"].ToString());
                this.m_tLeagueLogData[i].nWinCount = int.Parse(this.m_json["battle_log_data_list"][i]["win_count"].ToString());
                this.m_tLeagueLogData[i].nLoseCount = int.Parse(this.m_json["battle_log_data_list"][i]["lose_count"].ToString());
                // The two nickname fields are copied as text without parsing, so they are the only
                // fields here that cannot fail on format.
                this.m_tLeagueLogData[i].strAttackGoogleNickname = this.m_json["battle_log_data_list"][i]["attack_google_nickname"].ToString();
                this.m_tLeagueLogData[i].strDefenseGoogleNickname = this.m_json["battle_log_data_list"][i]["defense_google_nickname"].ToString();
            }
        }
        else
        {
            UnityEngine.Debug.Log("HEROLeagueBattleLogListResponse, HandleXml Value Error");
        }
    }
}
