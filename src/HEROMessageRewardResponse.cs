/*
 * Applies a claimed message reward. When issuccess is "true", it reads the message, replaces the
 * user record in GamePlayer, wraps the message's goods in a one-element array for the caller, and
 * adds the returned cards and items to the player.
 */
using UnityEngine;

public class HEROMessageRewardResponse : Response
{
	private string		m_strSuccess	= string.Empty;
	private int 		m_nErrorCode;

	private STRUCT_GOODS[]	m_tGoodsArray;
	public STRUCT_SERVERMESSAGE	tMessage;
	
	public HEROMessageRewardResponse() {}
	
	public string strSuccess{
		get { return m_strSuccess;}
	}
	public int nErrorCode{
		get { return m_nErrorCode;}
	}

	public STRUCT_GOODS[]	tGoodsArray{
		get { return m_tGoodsArray; }
	}

	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess 		= m_json["issuccess"].ToString();  
		m_nErrorCode 		= int.Parse(m_json["error"].ToString());
		
		if(m_strSuccess == "true") {
			tMessage = DGDEFINE.JsonToHeroMessageData(m_json);
			
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
			
			// Both counts are parsed before the goods array is built or any card or item is added.
			int nCardCount = int.Parse(m_json["hero_card_count"].ToString());
			int nItemCount = int.Parse(m_json["hero_item_count"].ToString());

			// The array holds exactly one entry built from the message's nAddGoods fields.
			// nGoodsUID is not assigned here.
			m_tGoodsArray = new STRUCT_GOODS[1];
			m_tGoodsArray[0] 				= new STRUCT_GOODS();
			m_tGoodsArray[0].nGoodsType 	= tMessage.nAddGoodsType;
			m_tGoodsArray[0].nGoodsValue 	= tMessage.nAddGoodsValue;
			m_tGoodsArray[0].nGoodsCount 	= tMessage.nAddGoodsCount;

				// Cards and items are added only when the parsed entry is non-null and has a
				// positive UID. A count of 0 skips the loop entirely.
				if(nCardCount > 0) {
					for(int i = 0; i < nCardCount; i++) {
						var tCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);
						if(tCardData!=null) {
							if(tCardData.nCardUID>0) {
								MainApp.instance.GamePlayer.AddUserCardData(tCardData.nCardUID, tCardData);
							}
						}
					}
				}
				
				
				if(nItemCount > 0) {
					for(int i = 0; i < nItemCount; i++) {
						var tItemData = DGDEFINE.JsonToStructItemData(m_json, i);
						if(tItemData!=null) {
							if(tItemData.nItemUID>0) {
								MainApp.instance.GamePlayer.AddUserItemData(tItemData.nItemUID, tItemData);
							}
						}
					}
				}
			
		} else {
			Debug.Log("HEROStageGetResponse, HandleXml Value Error");
		}
	}
}
