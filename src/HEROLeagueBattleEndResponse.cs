/*
 * Parses the league battle end reply. On an exact "true" success it reads the opponent UID, the
 * win flag and the player's league record. When "reward_data" is present, it also reads the
 * rewards, replaces the user data, and adds cards and items to the game player. The record and
 * rewards are exposed only through this object, while user, cards and items go straight to the
 * game player. Without reward data, the record is still read and the player is left unchanged.
 */
using UnityEngine;

public class HEROLeagueBattleEndResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;
	private int m_nBattleUserUID;
	private int m_nWinFlag;
	/// <summary>
	/// This is null until a successful reply is handled, and a new STRUCT_LEAGUE is built for each
	/// reply.
	/// </summary>
	private STRUCT_LEAGUE m_tLeagueData;

	/// <summary>
	/// This is null unless the reply carried reward data. Its length follows "reward_count".
	/// </summary>
	public STRUCT_GOODS[] arrayRewardGoods;
	
	public HEROLeagueBattleEndResponse()
	{
		
	}

	public string strSuccess                		{ get { return m_strSuccess;  } }
	public int nErrorCode                   		{ get { return m_nErrorCode;  } }
	public int nBattleUserUID							{ get { return m_nBattleUserUID;  } }
	public int nWinFlag									{ get { return m_nWinFlag;  } }
	public STRUCT_LEAGUE tLeagueData					{ get { return m_tLeagueData;  } }

	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );
		
		if(m_strSuccess == "true")
		{
			m_nBattleUserUID = int.Parse( m_json["battle_user_uid"].ToString() );
			m_nWinFlag = int.Parse( m_json["win_flag"].ToString() );

			// All nine fields come from the single "league_data" object. int.Parse throws on
			// non-numeric text, so a bad field stops parsing before the reward block.
			m_tLeagueData = new STRUCT_LEAGUE();
			m_tLeagueData.nUserUID					= int.Parse( m_json["league_data"]["user_uid"].ToString() );
			m_tLeagueData.nChallengClearNumber		= int.Parse( m_json["league_data"]["challenge_clear_number"].ToString() );
			m_tLeagueData.nLeagueRanking			= int.Parse( m_json["league_data"]["league_ranking"].ToString() );
			m_tLeagueData.nLeagueRankingTop			= int.Parse( m_json["league_data"]["league_ranking_top"].ToString() );
			m_tLeagueData.nRegisterDate				= int.Parse( m_json["league_data"]["register_date"].ToString() );
			m_tLeagueData.nLastLeagueRanking		= int.Parse( m_json["league_data"]["last_league_ranking"].ToString() );
			m_tLeagueData.nLastLeagueRankingMax		= int.Parse( m_json["league_data"]["last_league_ranking_max"].ToString() );
			m_tLeagueData.nLastRewardFlag			= int.Parse( m_json["league_data"]["last_reward_flag"].ToString() );
			m_tLeagueData.nLastRewardDate			= int.Parse( m_json["league_data"]["last_reward_date"].ToString() );

			if( m_json["reward_data"] != null )
			{
				int nRewardDateCount = int.Parse(m_json["reward_count"].ToString());
				this.arrayRewardGoods = new STRUCT_GOODS[nRewardDateCount];

				// Reward entry i supplies type, value, count and UID as integers, and the loop is
				// bounded by "reward_count".
				for(int i = 0; i < this.arrayRewardGoods.Length; i++)
				{
					this.arrayRewardGoods[i] = new STRUCT_GOODS();
					this.arrayRewardGoods[i].nGoodsType  = int.Parse( m_json["reward_data"][i]["reward_goods_type"].ToString() );
					this.arrayRewardGoods[i].nGoodsValue = int.Parse( m_json["reward_data"][i]["reward_goods_value"].ToString() );
					this.arrayRewardGoods[i].nGoodsCount = int.Parse( m_json["reward_data"][i]["reward_goods_count"].ToString() );
					this.arrayRewardGoods[i].nGoodsUID   = int.Parse( m_json["reward_data"][i]["reward_goods_uid"].ToString() );
				}
				
				// The user data is replaced only when rewards came back. Cards and items are added
				// after that replacement.
				MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
				int nCardDataCount = int.Parse (m_json ["hero_card_count"].ToString ());
				for(int i = 0; i < nCardDataCount; i++)
				{
					// Null cards and cards with a UID of 0 or below are skipped, and items below
					// follow the same rule. For example, three cards with one zero UID add two.
					STRUCT_CARDDATA infoCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);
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
		}
		else
		{
			UnityEngine.Debug.Log("HEROLeagueBattleEndResponse, HandleXml Value Error");
		}
	}
}
