/// <summary>
/// Applies a league rank reward reply. On success, and only when reward_data is present, it builds
/// the reward goods array. It then replaces the game user from the reply and adds every card and
/// item the reply lists to GamePlayer. Cards and items with a UID of 0 or less are skipped. A
/// missing reward_data skips all of these updates, including the user refresh.
/// </summary>
public class HEROLeagueRankRewardResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    /// <summary>
    /// Public and writable, and null unless reward_data was present in a successful reply.
    /// </summary>
    public STRUCT_GOODS[] arrayRewardGoods;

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

    protected override void HandleXml()
    {
        base.HandleXml();
        this.m_strSuccess = this.m_json["issuccess"].ToString();
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        if (this.m_strSuccess == "true")
        {
            // Gates everything below, so a successful reply without reward_data changes neither
            // this response nor GamePlayer.
            if (this.m_json["reward_data"] != null)
            {
                // The array is sized by reward_count, not by the length of reward_data; a count of
                // 0 gives an empty array.
                int rewardCount = int.Parse(this.m_json["reward_count"].ToString());
                this.arrayRewardGoods = new STRUCT_GOODS[rewardCount];
                for (int i = 0; i < this.arrayRewardGoods.Length; i++)
                {
                    this.arrayRewardGoods[i] = new STRUCT_GOODS();
                    this.arrayRewardGoods[i].nGoodsType = int.Parse(this.m_json["reward_data"][i]["reward_goods_type"].ToString());
                    this.arrayRewardGoods[i].nGoodsValue = int.Parse(this.m_json["reward_data"][i]["reward_goods_value"].ToString());
                    this.arrayRewardGoods[i].nGoodsCount = int.Parse(this.m_json["reward_data"][i]["reward_goods_count"].ToString());
                    this.arrayRewardGoods[i].nGoodsUID = int.Parse(this.m_json["reward_data"][i]["reward_goods_uid"].ToString());
                }
                // Runs after the goods loop, so a parse failure in any reward entry leaves the
                // game user unchanged.
                MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(this.m_json));
                // Each index j from 0 to hero_card_count minus 1 is passed with the whole reply to
                // JsonToStructCardDAta.
                int cardCount = int.Parse(this.m_json["hero_card_count"].ToString());
                for (int j = 0; j < cardCount; j++)
                {
                    STRUCT_CARDDATA cardData = DGDEFINE.JsonToStructCardDAta(this.m_json, j);
                    // A null result or a card UID of 0 or less is silently skipped instead of
                    // being added.
                    if (cardData != null && cardData.nCardUID > 0)
                    {
                        MainApp.instance.GamePlayer.AddUserCardData(cardData.nCardUID, cardData);
                    }
                }
                // Items follow the same pattern as cards: indexes 0 to hero_item_count minus 1,
                // with only results whose UID is above 0 being added.
                int itemCount = int.Parse(this.m_json["hero_item_count"].ToString());
                for (int k = 0; k < itemCount; k++)
                {
                    STRUCT_ITEM itemData = DGDEFINE.JsonToStructItemData(this.m_json, k);
                    if (itemData != null && itemData.nItemUID > 0)
                    {
                        MainApp.instance.GamePlayer.AddUserItemData(itemData.nItemUID, itemData);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.Log("HEROLeagueRankRewardResponse/ ERROR STAGE DATA NULL ");
            }
        }
        else
        {
            UnityEngine.Debug.Log("HEROLeagueRankRewardResponse, HandleXml Value Error");
        }
    }
}
