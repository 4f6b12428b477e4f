/*
 * Applies a card mix result. On success it first removes the cards listed in mix_card_uid_list.
 * Then, only when reward_data is present, it builds arrayRewardGoods, replaces the user record and
 * adds the returned cards and items to GamePlayer. Removal happens whether or not rewards follow.
 * A reply without reward_data therefore still removes the mixed cards locally but changes nothing
 * else.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class HEROCardMixResponse : Response 
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;
    /// <summary>
    /// A public field, left null unless a successful reply carries reward_data. Its length comes
    /// from reward_count, not from the size of reward_data.
    /// </summary>
    public STRUCT_GOODS[] arrayRewardGoods;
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
    public HEROCardMixResponse()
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
            string strMixList = m_json["mix_card_uid_list"].ToString();
            // Empty pieces from the semicolon split are skipped, and UIDs that are not held
            // locally are ignored.
            string[] strSplit = strMixList.Split(';');

            for (int i = 0; i < strSplit.Length; i++)
            {
                if (strSplit[i] != string.Empty)
                {
                    int nCardUID = 0;
                    nCardUID = int.Parse(strSplit[i]);

                    if (MainApp.instance.GamePlayer.listCardData.ContainsKey(nCardUID))
                    {
                        MainApp.instance.GamePlayer.listCardData.Remove(nCardUID);
                    }
                }
            }


            if (m_json["reward_data"] != null) 
            {
                // With a reward_count of 2, the array holds two entries and reward_data indexes 0
                // and 1 are read. reward_data must hold at least that many entries.
                int nCnt = int.Parse(m_json["reward_count"].ToString());
                arrayRewardGoods = new STRUCT_GOODS[nCnt];
                int index = 0;
                for (index = 0; index < arrayRewardGoods.Length; index++) 
                {
                    arrayRewardGoods[index] = new STRUCT_GOODS();
                    arrayRewardGoods[index].nGoodsType = int.Parse(m_json["reward_data"][index]["reward_goods_type"].ToString());
                    arrayRewardGoods[index].nGoodsValue = int.Parse(m_json["reward_data"][index]["reward_goods_value"].ToString());
                    arrayRewardGoods[index].nGoodsCount = int.Parse(m_json["reward_data"][index]["reward_goods_count"].ToString());
                    arrayRewardGoods[index].nGoodsUID = int.Parse(m_json["reward_data"][index]["reward_goods_uid"].ToString());
                }
                // The user record is replaced only after every reward entry has parsed.
                MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
                index = 0;
                // This response reads the card count from hero_card_count. Cards and items then
                // pass the same filter: null results and UIDs of 0 or less are skipped without a
                // log line.
                int nTotalCardCount = int.Parse(m_json["hero_card_count"].ToString());

                for (index = 0; index < nTotalCardCount; index++)
                {
                    STRUCT_CARDDATA tCardData = DGDEFINE.JsonToStructCardDAta(m_json, index);
                    if (tCardData != null)
                    {
                        if (tCardData.nCardUID > 0)
                        {
                            MainApp.instance.GamePlayer.AddUserCardData(tCardData.nCardUID, tCardData);
                        }
                    }
                }

                index = 0;
                int nTotalItemCount = int.Parse(m_json["hero_item_count"].ToString());

                for (index = 0; index < nTotalItemCount; index++)
                {
                    STRUCT_ITEM tItemData = DGDEFINE.JsonToStructItemData(m_json, index);
                    if (tItemData != null)
                    {
                        if (tItemData.nItemUID > 0)
                        {
                            MainApp.instance.GamePlayer.AddUserItemData(tItemData.nItemUID, tItemData);
                        }
                    }

                }
            }
            else
            {
                Debug.Log("HEROCardMixResponse/ ERROR STAGE DATA NULL ");
            }
        }
        else
        {
            Debug.Log("HEROCardMixResponse, HandleXml Value Error");
        }
    }
}
