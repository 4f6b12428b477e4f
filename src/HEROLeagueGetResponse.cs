/// <summary>
/// Parses the player's league status reply. On success it reads is_register. Only when that value
/// is 1 does it fill the league struct, publish the league ranking to GamePlayer, and parse the
/// league deck, handing each deck entry to GamePlayer.SetLeagueDeckData. A successful reply for an
/// unregistered player yields an empty league struct, no ranking maximum and a null deck array. On
/// failure it only logs.
/// </summary>
public class HEROLeagueGetResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    /// <summary>
    /// Holds the raw is_register value, and only 1 triggers the registered path; any other number,
    /// such as 0 or 2, is treated as not registered.
    /// </summary>
    private int m_nIsRegister;

    /// <summary>
    /// Read only on the registered path, so it stays 0 otherwise.
    /// </summary>
    private int m_nRankingMax;

    /// <summary>
    /// Created on every successful reply, even an unregistered one, so after success it is not null
    /// but may hold only constructor defaults.
    /// </summary>
    private STRUCT_LEAGUE m_tLeagueData;

    /// <summary>
    /// Stays null unless the player is registered, because the deck is parsed only inside the
    /// registered branch.
    /// </summary>
    private STRUCT_LEAGUEDECK[] m_tLeagueDeckData;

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

    public int nIsRegister
    {
        get
        {
            return this.m_nIsRegister;
        }
    }

    public int nRankingMax
    {
        get
        {
            return this.m_nRankingMax;
        }
    }

    public STRUCT_LEAGUE tLeagueData
    {
        get
        {
            return this.m_tLeagueData;
        }
    }

    public STRUCT_LEAGUEDECK[] tLeagueDeckData
    {
        get
        {
            return this.m_tLeagueDeckData;
        }
    }

    protected override void HandleXml()
    {
        base.HandleXml();
        this.m_strSuccess = this.m_json["issuccess"].ToString();
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        if (this.m_strSuccess == "true")
        {
            // Parsed before the league struct is created, so a non-numeric value throws and leaves
            // m_tLeagueData null.
            this.m_nIsRegister = int.Parse(this.m_json["is_register"].ToString());
            this.m_tLeagueData = new STRUCT_LEAGUE();
            // Every league_data field, ranking_max and the deck data are read only inside this
            // branch, so an unregistered reply does not need to carry them.
            if (this.m_nIsRegister == 1)
            {
                this.m_nRankingMax = int.Parse(this.m_json["ranking_max"].ToString());
                this.m_tLeagueData.nUserUID = int.Parse(this.m_json["league_data"]["user_uid"].ToString());
                this.m_tLeagueData.nRemainCount = int.Parse(this.m_json["league_data"]["league_remain_count"].ToString());
                this.m_tLeagueData.nDailyBuyRemainCount = int.Parse(this.m_json["league_data"]["daily_buy_remain_count"].ToString());
                this.m_tLeagueData.nChallengClearNumber = int.Parse(this.m_json["league_data"]["challenge_clear_number"].ToString());
                this.m_tLeagueData.nLeagueRanking = int.Parse(this.m_json["league_data"]["league_ranking"].ToString());
                this.m_tLeagueData.nLeagueRankingTop = int.Parse(this.m_json["league_data"]["league_ranking_top"].ToString());
                // Dates are parsed with int.Parse, so a value beyond the int range throws
                // OverflowException rather than wrapping.
                this.m_tLeagueData.nRegisterDate = int.Parse(this.m_json["league_data"]["register_date"].ToString());
                this.m_tLeagueData.nLastLeagueRanking = int.Parse(this.m_json["league_data"]["last_league_ranking"].ToString());
                this.m_tLeagueData.nLastLeagueRankingMax = int.Parse(this.m_json["league_data"]["last_league_ranking_max"].ToString());
                this.m_tLeagueData.nLastRewardFlag = int.Parse(this.m_json["league_data"]["last_reward_flag"].ToString());
                this.m_tLeagueData.nLastRewardDate = int.Parse(this.m_json["league_data"]["last_reward_date"].ToString());
                // The ranking reaches GamePlayer before the deck is parsed, so a deck parse
                // failure still leaves the new ranking in place.
                MainApp.instance.GamePlayer.SetUserLeagueRanking(this.m_tLeagueData.nLeagueRanking);
                // Sizes the deck array: for example a count of 5 reads deck_data_list elements 0
                // to 4, and a count of 0 leaves an empty array.
                int deckCount = int.Parse(this.m_json["deck_data_count"].ToString());
                this.m_tLeagueDeckData = new STRUCT_LEAGUEDECK[deckCount];
                for (int i = 0; i < this.tLeagueDeckData.Length; i++)
                {
                    this.m_tLeagueDeckData[i] = new STRUCT_LEAGUEDECK();
                    this.m_tLeagueDeckData[i].nUserUID = int.Parse(this.m_json["deck_data_list"][i]["user_uid"].ToString());
                    this.m_tLeagueDeckData[i].nPositionIndex = int.Parse(this.m_json["deck_data_list"][i]["position_index"].ToString());
                    this.m_tLeagueDeckData[i].nCardUID = int.Parse(this.m_json["deck_data_list"][i]["card_uid"].ToString());
                    this.m_tLeagueDeckData[i].nCardShareID = int.Parse(this.m_json["deck_data_list"][i]["card_share_id"].ToString());
                    this.m_tLeagueDeckData[i].nCardGrade = int.Parse(this.m_json["deck_data_list"][i]["card_grade"].ToString());
                    this.m_tLeagueDeckData[i].nCardComposeCount = int.Parse(this.m_json["deck_data_list"][i]["card_compose_count"].ToString());
                    // Fills nItemID indices 0 to 5, so the STRUCT_LEAGUEDECK constructor must
                    // provide an array of at least six elements.
                    this.m_tLeagueDeckData[i].nItemID[0] = int.Parse(this.m_json["deck_data_list"][i]["item_id_1"].ToString());
                    this.m_tLeagueDeckData[i].nItemID[1] = int.Parse(this.m_json["deck_data_list"][i]["item_id_2"].ToString());
                    this.m_tLeagueDeckData[i].nItemID[2] = int.Parse(this.m_json["deck_data_list"][i]["item_id_3"].ToString());
                    this.m_tLeagueDeckData[i].nItemID[3] = int.Parse(this.m_json["deck_data_list"][i]["item_id_4"].ToString());
                    this.m_tLeagueDeckData[i].nItemID[4] = int.Parse(this.m_json["deck_data_list"][i]["item_id_5"].ToString());
                    this.m_tLeagueDeckData[i].nItemID[5] = int.Parse(this.m_json["deck_data_list"][i]["item_id_6"].ToString());
                    // Each entry is handed over as soon as it is filled, so a later parse failure
                    // leaves the earlier entries already in GamePlayer.
                    MainApp.instance.GamePlayer.SetLeagueDeckData(this.m_tLeagueDeckData[i]);
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("HEROLeagueBattleListResponse, HandleXml Value Error");
        }
    }
}
