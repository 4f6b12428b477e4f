/// <summary>
/// Parses a league registration reply. On success it fills a new STRUCT_LEAGUE from league_data and
/// exposes it through tLeagueData. Unlike the league status reply, it does not write anything into
/// GamePlayer. On failure it only logs and tLeagueData stays null.
/// </summary>
public class HEROLeagueRegisterResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    /// <summary>
    /// Null until a successful reply is parsed.
    /// </summary>
    private STRUCT_LEAGUE m_tLeagueData;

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

    public STRUCT_LEAGUE tLeagueData
    {
        get
        {
            return this.m_tLeagueData;
        }
    }

    protected override void HandleXml()
    {
        base.HandleXml();
        this.m_strSuccess = this.m_json["issuccess"].ToString();
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        if (this.m_strSuccess == "true")
        {
            // The remain count and daily buy remain count are not read here, so they keep whatever
            // the STRUCT_LEAGUE constructor sets.
            this.m_tLeagueData = new STRUCT_LEAGUE();
            // All league_data fields go through int.Parse, so one non-numeric value throws and
            // leaves the struct partly filled, though it is already assigned to the field.
            this.m_tLeagueData.nUserUID = int.Parse(this.m_json["league_data"]["user_uid"].ToString());
            this.m_tLeagueData.nChallengClearNumber = int.Parse(this.m_json["league_data"]["challenge_clear_number"].ToString());
            this.m_tLeagueData.nLeagueRanking = int.Parse(this.m_json["league_data"]["league_ranking"].ToString());
            this.m_tLeagueData.nLeagueRankingTop = int.Parse(this.m_json["league_data"]["league_ranking_top"].ToString());
            this.m_tLeagueData.nRegisterDate = int.Parse(this.m_json["league_data"]["register_date"].ToString());
            this.m_tLeagueData.nLastLeagueRanking = int.Parse(this.m_json["league_data"]["last_league_ranking"].ToString());
            this.m_tLeagueData.nLastLeagueRankingMax = int.Parse(this.m_json["league_data"]["last_league_ranking_max"].ToString());
            this.m_tLeagueData.nLastRewardFlag = int.Parse(this.m_json["league_data"]["last_reward_flag"].ToString());
            this.m_tLeagueData.nLastRewardDate = int.Parse(this.m_json["league_data"]["last_reward_date"].ToString());
        }
        else
        {
            UnityEngine.Debug.Log("HEROLeagueRegisterResponse, HandleXml Value Error");
        }
    }
}
