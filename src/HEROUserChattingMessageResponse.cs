/*
 * Parses the chat message reply, which can carry card and reward changes. On success it drops the
 * listed card UIDs from the player's cards; when reward data is present it also fills
 * arrayRewardGoods, replaces the user record, and adds the returned cards and items. Without
 * reward data, arrayRewardGoods stays null.
 */
using UnityEngine;
using System.Collections.Generic;

public class HEROUserChattingMessageResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public STRUCT_GOODS[]		arrayRewardGoods;

	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROUserChattingMessageResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		if( m_strSuccess == "true" )
		{
			string strMaxCardList =  m_json["mix_card_uid_list"].ToString();
		
			// The list is ';'-separated and may end with a separator: "12;15;" splits into "12",
			// "15" and "", and the empty piece is skipped.
			string[] arr = strMaxCardList.Split( ';' );
			
			for( int i = 0; i < arr.Length; ++i )
			{
				if( arr[i]!= string.Empty )
				{
					int nCardUID = 0;
					nCardUID = int.Parse( arr[i] );
					// UIDs the player does not hold are ignored, so a repeated or unknown UID does
					// nothing.
					if( MainApp.instance.GamePlayer.listCardData.ContainsKey(nCardUID) == true )
					{
						MainApp.instance.GamePlayer.listCardData.Remove(nCardUID);
					}
				}
			}
			
			if( m_json["reward_data"] != null )
			{
				int nRewardCount = int.Parse(m_json["reward_count"].ToString());
				
				// The array size comes from "reward_count", not from the length of "reward_data";
				// entry i of the reward data fills slot i.
				arrayRewardGoods = new STRUCT_GOODS[nRewardCount];
				for( int i = 0; i <arrayRewardGoods.Length; ++i )
				{
					arrayRewardGoods[i] = new STRUCT_GOODS();
					arrayRewardGoods[i].nGoodsType = int.Parse(  m_json["reward_data"][i]["reward_goods_type"].ToString() ); 
					arrayRewardGoods[i].nGoodsValue = int.Parse(  m_json["reward_data"][i]["reward_goods_value"].ToString() ); 
					arrayRewardGoods[i].nGoodsCount = int.Parse(  m_json["reward_data"][i]["reward_goods_count"].ToString() );
					arrayRewardGoods[i].nGoodsUID= int.Parse(  m_json["reward_data"][i]["reward_goods_uid"].ToString() ); 
				}
				
				MainApp.instance.GamePlayer.SetGameUser( DGDEFINE.JsonToStructHeroUser(m_json) );
				int nCardCount = int.Parse( m_json["hero_card_count"].ToString() );
				//카드 데이타 셋팅
				for( int i = 0; i < nCardCount; ++i )
				{
					// Cards with a null result or a UID of 0 or less are skipped; the rest are
					// added by UID.
					STRUCT_CARDDATA tCardData = DGDEFINE.JsonToStructCardDAta( m_json , i );
					if( tCardData != null )
					{
						if( tCardData.nCardUID > 0 )
						{
							MainApp.instance.GamePlayer.AddUserCardData( tCardData.nCardUID , tCardData );
						}
					}
				}
				
				int nItemCount = int.Parse( m_json["hero_item_count"].ToString() );
				//아이템 데이타 셋팅
				for( int i = 0; i < nItemCount; ++i )
				{
					// Items follow the same rule as cards: only a non-null entry with a positive
					// UID is added.
					STRUCT_ITEM tItemData = DGDEFINE.JsonToStructItemData( m_json , i );
					if( tItemData != null )
					{
						if( tItemData.nItemUID > 0 )
						{
							MainApp.instance.GamePlayer.AddUserItemData( tItemData.nItemUID , tItemData );
						}
					}
				}
			}
		
			else
			{
				Debug.Log( "HEROCardMixResponse/ ERROR STAGE DATA NULL " );
			}
		}
		else
		{
			Debug.Log("HEROCardMixResponse, HandleXml Value Error");
		}
	}
}
