/*
 * Parses a stage clear result and applies it to GamePlayer. When issuccess is "true" and
 * clear_data is present, it reads the updated stage, fills tClearData with gains, grades and the
 * share IDs of dropped heroes and items, replaces the user record, and adds returned cards and
 * items that have positive UIDs. Without clear_data nothing is parsed and only a log line is
 * written.
 */
using UnityEngine;

public class HEROStageClearResponse : Response
{
	private string		m_strSuccess	= string.Empty;
	private int 		m_nErrorCode;
	public STURCT_STAGECLEARDATA	tClearData;
	public STRUCT_STAGE		tStage;

	public HEROStageClearResponse() {}

	public string strSuccess{
		get { return m_strSuccess;}
	}
	public int nErrorCode{
		get { return m_nErrorCode;}
	}

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess 		= m_json["issuccess"].ToString();  
		m_nErrorCode 		= int.Parse(m_json["error"].ToString());

		if(m_strSuccess == "true") {
			if(m_json["clear_data"] != null) {
				// tStage comes from JsonToStructStageData called without an index, unlike the
				// indexed call used for stage lists.
				tStage = DGDEFINE.JsonToStructStageData(m_json);
				tClearData = new STURCT_STAGECLEARDATA();
				tClearData.nStageID 				= int.Parse( m_json["clear_data"]["stage_id"].ToString() );
            	tClearData.nAddExp 					= int.Parse( m_json["clear_data"]["add_exp"].ToString() );
            	tClearData.nAddSilver 				= int.Parse( m_json["clear_data"]["add_silver"].ToString() );
				tClearData.nCurrentClearGrade		= int.Parse( m_json["clear_data"]["current_clear_grade"].ToString() );
            	tClearData.nBestClearGrade			= int.Parse( m_json["clear_data"]["best_clear_grade"].ToString() );
				tClearData.nAddFriendShip			= int.Parse( m_json["clear_data"]["add_friendship"].ToString() );

				// drop_hero_count sizes nRewardHeroID, and entry i comes from
				// reward_hero[i].hero_share_id. A count of 0 gives an empty array; a count of 2
				// reads reward_hero[0] and reward_hero[1].
				int nRewardHeroCount = int.Parse(m_json["clear_data"]["drop_hero_count"].ToString());
				tClearData.nRewardHeroID = new int[nRewardHeroCount];
				for(int i=0; i<nRewardHeroCount; ++i) {
					tClearData.nRewardHeroID[i]	= int.Parse( m_json["clear_data"]["reward_hero"][i]["hero_share_id"].ToString());
				}
				
				// Item drops follow the same pattern using drop_item_count, reward_item and
				// item_share_id.
				int nRewardItemCount = int.Parse(m_json["clear_data"]["drop_item_count"].ToString());
				tClearData.nRewardItemID = new int[nRewardItemCount];
				for(int i=0; i<nRewardItemCount; ++i) {
					tClearData.nRewardItemID[i] = int.Parse( m_json["clear_data"]["reward_item"][i]["item_share_id"].ToString());
				}

				MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
				// The card and item counts are read from the top level of the reply, not from
				// inside clear_data.
				int nCheckCardCnt = int.Parse(m_json["hero_card_count"].ToString());

				for(int i = 0; i < nCheckCardCnt; i++) {
					STRUCT_CARDDATA tData = DGDEFINE.JsonToStructCardDAta(m_json, i);
					if(tData != null) {
						if(tData.nCardUID>0) {
							MainApp.instance.GamePlayer.AddUserCardData(tData.nCardUID, tData);
						}
					}
				}

				int nCheckItemCnt = int.Parse(m_json["hero_item_count"].ToString());

				for(int i = 0; i < nCheckItemCnt; i++) {
					STRUCT_ITEM tItemData = DGDEFINE.JsonToStructItemData(m_json, i);
					if(tItemData != null) {
						if(tItemData.nItemUID>0) {
							MainApp.instance.GamePlayer.AddUserItemData(tItemData.nItemUID, tItemData);
						}
					}
				}
				
				
			} else {
				Debug.Log("HEROStageGetResponse/ ERROR STAGE DATA NULL ");
			}
		} else {
			Debug.Log("HEROStageGetResponse, HandleXml Value Error");
		}
	}
}
