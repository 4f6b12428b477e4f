/// <summary>
/// Parses a deck list reply into an array of STRUCT_LEAGUEDECK, one per element of deck_data_list,
/// with the count taken from deck_data_count. Each parsed entry is also handed to
/// GamePlayer.SetBattleDeckData as soon as it is filled, so player state changes during parsing and
/// not only at the end. On failure it only logs, and the array stays null.
/// </summary>
public class HEROLeagueDeckListResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    /// <summary>
    /// Null unless the reply reported success, and then it has exactly deck_data_count elements.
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
            // The count from the reply sizes the array: 0 gives an empty array and skips the loop,
            // and a negative value throws OverflowException.
            int deckCount = int.Parse(this.m_json["deck_data_count"].ToString());
            this.m_tLeagueDeckData = new STRUCT_LEAGUEDECK[deckCount];
            // The loop bound reads the property, which returns this same array.
            for (int i = 0; i < this.tLeagueDeckData.Length; i++)
            {
                // Each slot gets its own struct before its fields are written.
                this.m_tLeagueDeckData[i] = new STRUCT_LEAGUEDECK();
                this.m_tLeagueDeckData[i].nUserUID = int.Parse(this.m_json["deck_data_list"][i]["user_uid"].ToString());
                this.m_tLeagueDeckData[i].nPositionIndex = int.Parse(this.m_json["deck_data_list"][i]["position_index"].ToString());
                this.m_tLeagueDeckData[i].nCardUID = int.Parse(this.m_json["deck_data_list"][i]["card_uid"].ToString());
                this.m_tLeagueDeckData[i].nCardShareID = int.Parse(this.m_json["deck_data_list"][i]["card_share_id"].ToString());
                this.m_tLeagueDeckData[i].nCardGrade = int.Parse(this.m_json["deck_data_list"][i]["card_grade"].ToString());
                this.m_tLeagueDeckData[i].nCardComposeCount = int.Parse(this.m_json["deck_data_list"][i]["card_compose_count"].ToString());
                // Writes nItemID indices 0 to 5 from item_id_1 to item_id_6, so the struct's
                // nItemID array must hold at least six elements or this throws.
                this.m_tLeagueDeckData[i].nItemID[0] = int.Parse(this.m_json["deck_data_list"][i]["item_id_1"].ToString());
                this.m_tLeagueDeckData[i].nItemID[1] = int.Parse(this.m_json["deck_data_list"][i]["item_id_2"].ToString());
                this.m_tLeagueDeckData[i].nItemID[2] = int.Parse(this.m_json["deck_data_list"][i]["item_id_3"].ToString());
                this.m_tLeagueDeckData[i].nItemID[3] = int.Parse(this.m_json["deck_data_list"][i]["item_id_4"].ToString());
                this.m_tLeagueDeckData[i].nItemID[4] = int.Parse(this.m_json["deck_data_list"][i]["item_id_5"].ToString());
                this.m_tLeagueDeckData[i].nItemID[5] = int.Parse(this.m_json["deck_data_list"][i]["item_id_6"].ToString());
                // Handing each entry over inside the loop means that if a later entry fails to
                // parse, the earlier entries have already reached GamePlayer while the array is
                // left partly filled.
                MainApp.instance.GamePlayer.SetBattleDeckData(this.m_tLeagueDeckData[i]);
            }
        }
        else
        {
            UnityEngine.Debug.Log("HEROLeagueDeckListResponse, HandleXml Value Error");
        }
    }
}
