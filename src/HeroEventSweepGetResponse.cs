/*
 * Reads a sweep reply after Response.Handle has parsed m_json. On success with reward_data
 * present, it fills tEvent from the whole JSON and builds arrayRewardGoods from reward_count
 * entries. It then replaces the player's hero data and adds every card and item with a positive
 * UID. Otherwise it only logs, and the public fields stay null.
 */
using UnityEngine;

using LitJson;
public class HeroEventSweepGetResponse : Response
{
    private int m_nErrorCode                        = 0;                            //서버에서 오는 에러메세지
    public STRUCT_EVENT tEvent                      = null;                         //이벤트 데이타                    
    public STRUCT_GOODS[] arrayRewardGoods          = null;                         //받은 보상 데이타(여러개일 수 있음. 연속 출석의 경우 만 해당)

    private string m_strSuccess                     = string.Empty;                 //성공 불리언 
    public HeroEventSweepGetResponse() {
    }
    
    public string strSuccess
    {
        get{
            return m_strSuccess;
        }
    }
    
    public int nErrorCode
    {
        get{
            return m_nErrorCode;  
        }
    }
    

    protected override void HandleXml()
    {
        base.HandleXml();
        
        // Compared as text against "true"; error is parsed on both paths and must be an integer
        // string.
        m_strSuccess        = m_json["issuccess"].ToString();
        m_nErrorCode        = int.Parse(m_json["error"].ToString());  

        if(m_strSuccess == "true")
        {
            if(m_json["reward_data"] != null)
            {
                tEvent = DGDEFINE.JsonToHeroEventData(m_json);
                
                // The loop bound is reward_count. Example: a count of 0 yields an empty array
                // rather than null.
                int arrayCount = int.Parse(m_json["reward_count"].ToString());  

                arrayRewardGoods                            = new STRUCT_GOODS[arrayCount];
                
                for(int i =0 ;i<arrayRewardGoods.Length; i++)
                {
                    arrayRewardGoods[i]                     = new STRUCT_GOODS();
                    arrayRewardGoods[i].nGoodsType          = int.Parse(m_json["reward_data"][i]["reward_goods_type"].ToString());
                    arrayRewardGoods[i].nGoodsValue         = int.Parse(m_json["reward_data"][i]["reward_goods_value"].ToString());
                    arrayRewardGoods[i].nGoodsCount         = int.Parse(m_json["reward_data"][i]["reward_goods_count"].ToString());
                    arrayRewardGoods[i].nGoodsUID           = int.Parse(m_json["reward_data"][i]["reward_goods_uid"].ToString());
                }

                // 히어로 정보
                MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
                
                // Only non-null cards with nCardUID above 0 are passed to GamePlayer.
                int heroCardCount = int.Parse(m_json["hero_card_count"].ToString());

                for (int i=0; i<heroCardCount; i++)
                {
                    STRUCT_CARDDATA data = DGDEFINE.JsonToStructCardDAta(m_json , i);
                    if (data != null && data.nCardUID > 0)
                    {
                        MainApp.instance.GamePlayer.AddUserCardData(data.nCardUID, data);
                    }
                }
                
                // Only non-null items with nItemUID above 0 are passed to GamePlayer.
                int heroItemCount = int.Parse(m_json["hero_item_count"].ToString());
                
                for (int i=0; i<heroItemCount; i++)
                {
                    STRUCT_ITEM data = DGDEFINE.JsonToStructItemData(m_json , i);
                    if (data != null && data.nItemUID > 0)
                    {
                        MainApp.instance.GamePlayer.AddUserItemData(data.nItemUID, data);
                    }
                }
            }
            else
            {
                Debug.Log("HEROStageGetResponse/ ERROR STAGE DATA NULL ");
            }
        }
        else
        {
            Debug.Log("HEROStageGetResponse, HandleXml Value Error");
        }
    }
}
