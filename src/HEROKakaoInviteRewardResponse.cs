/*
 * Applies the invite reward reply. The game player is updated only on an exact "true" success that
 * also carries "reward_data". In that case it builds the reward array, swaps in the user data from
 * the reply, and then adds every valid card and item. A reply without "reward_data" changes
 * nothing and is only logged.
 */
using UnityEngine;


public class HEROKakaoInviteRewardResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;

	/// <summary>
	/// This stays null unless rewards were parsed. Its size is "reward_count", so a count of 0
	/// gives an empty array.
	/// </summary>
	public STRUCT_GOODS[] arrayRewardGoods;

	
	public HEROKakaoInviteRewardResponse()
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

				// The loop is bounded by "reward_count", so "reward_data" needs an entry for every
				// index below that count.
				for(int i = 0; i < this.arrayRewardGoods.Length; i++)
				{
					this.arrayRewardGoods[i] = new STRUCT_GOODS();
					this.arrayRewardGoods[i].nGoodsType  = int.Parse( m_json["reward_data"][i]["reward_goods_type"].ToString() );
					this.arrayRewardGoods[i].nGoodsValue = int.Parse( m_json["reward_data"][i]["reward_goods_value"].ToString() );
					this.arrayRewardGoods[i].nGoodsCount = int.Parse( m_json["reward_data"][i]["reward_goods_count"].ToString() );
					this.arrayRewardGoods[i].nGoodsUID   = int.Parse( m_json["reward_data"][i]["reward_goods_uid"].ToString() );
				}

				// Cards and items are added only after the user data has been replaced.
				MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));

				int nCardDataCount = int.Parse (m_json ["hero_card_count"].ToString ());
				for(int i = 0; i < nCardDataCount; i++)
				{
					STRUCT_CARDDATA infoCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);
					// An entry is added only when it is not null and its card UID is above 0.
					// Items below are filtered the same way by item UID.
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
