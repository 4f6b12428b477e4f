/*
 * Parses the main quest reward reply and applies it to the shared GamePlayer. When issuccess is
 * "true" and reward_data is present, it reads the next quest and the previous quest ID, builds one
 * STRUCT_GOODS per reward entry, replaces the user record, and then adds the returned cards and
 * items to the player's collections.
 */
using UnityEngine;

public class HEROMainQuestRewardResponse : Response
{
	private string	m_strSuccess	= string.Empty;
	private int m_nErrorCode;
	public int 				nOldQuestID;
	public STRUCT_GOODS[] 	arrayRewardGoods;
	public STRUCT_MAINQUEST	tMainQuest;

	public HEROMainQuestRewardResponse() {}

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
			// Without reward_data nothing in the reply is applied, including the user record, and
			// only a log line is written.
			if(m_json["reward_data"] != null) {
					tMainQuest 		= DGDEFINE.JsonToHeroMainQuestData(m_json);
					nOldQuestID 	= int.Parse(m_json["old_quest_id"].ToString());

				int nRewardCount	= int.Parse(m_json["reward_count"].ToString());

				// reward_count sizes the array and entry i is read from reward_data[i], so the
				// count must not exceed the list. A count of 0 gives an empty array; a count of 2
				// reads entries 0 and 1.
				arrayRewardGoods = new STRUCT_GOODS[nRewardCount];

				for(int i = 0; i < arrayRewardGoods.Length; i++) {
					arrayRewardGoods[i] 					= new STRUCT_GOODS();
					arrayRewardGoods[i].nGoodsType 			= int.Parse(m_json["reward_data"][i]["reward_goods_type"].ToString());
					arrayRewardGoods[i].nGoodsValue 		= int.Parse(m_json["reward_data"][i]["reward_goods_value"].ToString());
					arrayRewardGoods[i].nGoodsCount 		= int.Parse(m_json["reward_data"][i]["reward_goods_count"].ToString());
					arrayRewardGoods[i].nGoodsUID 			= int.Parse(m_json["reward_data"][i]["reward_goods_uid"].ToString());
				}

				MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
				
				// hero_card_count tells how many entries JsonToStructCardDAta reads by index.
				// Entries that come back null or have a UID of 0 or less are skipped, so only
				// positive UIDs reach AddUserCardData.
				int nCheckCardCnt = int.Parse(m_json["hero_card_count"].ToString());
				
				for(int i = 0; i < nCheckCardCnt; i++) {
					var tCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);
					if(tCardData!=null) {
						if(tCardData.nCardUID>0) {
							MainApp.instance.GamePlayer.AddUserCardData(tCardData.nCardUID, tCardData);
						}
					}
				}
				
				// Items follow the same rule as cards: they are read by index up to
				// hero_item_count and kept only when non-null with a positive UID.
				int nCheckItemCnt = int.Parse(m_json["hero_item_count"].ToString());
				
				for(int i = 0; i < nCheckItemCnt; i++) {
					var tItemData = DGDEFINE.JsonToStructItemData(m_json, i);
					if(tItemData!=null) {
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
