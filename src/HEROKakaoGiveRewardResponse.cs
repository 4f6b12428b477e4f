/*
 * Applies the reward reply to the game player. On an exact "true" success with a "reward_data"
 * entry, it fills the reward array, replaces the user data, and adds the cards and then the items
 * read from the reply. If "reward_data" is missing, nothing is read or changed and only a log line
 * is written.
 */
using UnityEngine;


public class HEROKakaoGiveRewardResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;

	/// <summary>
	/// This is null until a successful reply with reward data is handled. Its length comes from
	/// "reward_count", not from the size of "reward_data".
	/// </summary>
	public STRUCT_GOODS[] arrayRewardGoods;

	
	public HEROKakaoGiveRewardResponse()
	{
	}

	public string strSuccess                { get { return m_strSuccess; } }
	public int nErrorCode                   { get { return m_nErrorCode; } }
	
	protected override void HandleXml()
	{
		base.HandleXml ();

		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );
		
		if(m_strSuccess == "true")
		{
			if( m_json["reward_data"] != null )
			{
				int nRewardDateCount = int.Parse(m_json["reward_count"].ToString());
				this.arrayRewardGoods = new STRUCT_GOODS[nRewardDateCount];

				// Each reward entry i supplies four integers. int.Parse throws on non-numeric
				// text, which stops the parse before the player is touched.
				for(int i = 0; i < this.arrayRewardGoods.Length; i++)
				{
					this.arrayRewardGoods[i] = new STRUCT_GOODS();
					this.arrayRewardGoods[i].nGoodsType  = int.Parse( m_json["reward_data"][i]["reward_goods_type"].ToString() );
					this.arrayRewardGoods[i].nGoodsValue = int.Parse( m_json["reward_data"][i]["reward_goods_value"].ToString() );
					this.arrayRewardGoods[i].nGoodsCount = int.Parse( m_json["reward_data"][i]["reward_goods_count"].ToString() );
					this.arrayRewardGoods[i].nGoodsUID   = int.Parse( m_json["reward_data"][i]["reward_goods_uid"].ToString() );
				}

				// The user data is replaced before cards and items are added, and all three steps
				// run only inside the reward branch.
				MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));

				int nCardDataCount = int.Parse (m_json ["hero_card_count"].ToString ());
				for(int i = 0; i < nCardDataCount; i++)
				{
					STRUCT_CARDDATA infoCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);
					// Null cards and cards with a UID of 0 or below are skipped. The item loop
					// below uses the same rule for item UIDs.
					if(infoCardData != null && infoCardData.nCardUID > 0)
					{
						MainApp.instance.GamePlayer.AddUserCardData(infoCardData.nCardUID, infoCardData);
					}
				}
		        
				int nItemDataCount = int.Parse(m_json["hero_item_count"].ToString());
				for(int i = 0; i < nItemDataCount; i++)
				{
					STRUCT_ITEM infoItemData = DGDEFINE.JsonToStructItemData(m_json, i);
					if(infoItemData != null && infoItemData.nItemUID > 0)
					{
						MainApp.instance.GamePlayer.AddUserItemData(infoItemData.nItemUID, infoItemData);
					}
				}
			}
			else
			{
				UnityEngine.Debug.Log("HEROStageGetResponse/ ERROR STAGE DATA NULL ");
			}
		}
		else
		{
			UnityEngine.Debug.Log("HEROStageGetResponse, HandleXml Value Error");
		}
	}
}
