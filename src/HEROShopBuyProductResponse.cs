/*
 * Parses a shop purchase reply and updates GamePlayer. On success it reads the bought products
 * under shop_data, adds each returned card to the player, and replaces the user record only when
 * hero_user_data is present.
 */
using UnityEngine;

public class HEROShopBuyProductResponse : Response
{
	private string		m_strSuccess = string.Empty;
	
	private int			m_nErrorCode;
	private STRUCT_SHOPPRODCUTDATA[]	m_tShopProductData;
	
	public HEROShopBuyProductResponse(){}
	
	public string		strSuccess{
		get { return m_strSuccess; }
	}
	public int			nErrorCode{
		get { return m_nErrorCode; }
	}

	public STRUCT_SHOPPRODCUTDATA[]	tShopProductData{
		get { return m_tShopProductData;}
	}

	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess 		= m_json["issuccess"].ToString();  
		m_nErrorCode 		= int.Parse(m_json["error"].ToString());
		
		if(m_strSuccess == "true") {
			if(m_json["shop_data"] == null)	DGDEFINE.LOG("SHOP DATA IS NULL");

			int nBuyProductCount = int.Parse(m_json["shop_data"]["buy_count"].ToString());

			// The array is built only when buy_count is positive and buy_product_list exists;
			// otherwise tShopProductData stays null. Each entry i is read from
			// buy_product_list[i].
			if(nBuyProductCount > 0 && m_json["shop_data"]["buy_product_list"] != null) {
				m_tShopProductData 	= new STRUCT_SHOPPRODCUTDATA[nBuyProductCount];
					for(int i = 0; i < m_tShopProductData.Length; i++) {
						m_tShopProductData[i] 						= new STRUCT_SHOPPRODCUTDATA();
						m_tShopProductData[i].nBuyGoodsType 		= int.Parse(m_json["shop_data"]["buy_product_list"][i]["buy_goods_type"].ToString());
						m_tShopProductData[i].nBuyGoodsValue 		= int.Parse(m_json["shop_data"]["buy_product_list"][i]["buy_goods_value"].ToString());
						m_tShopProductData[i].nPriceGoodsType 		= int.Parse(m_json["shop_data"]["buy_product_list"][i]["price_goods_type"].ToString());
						m_tShopProductData[i].nPriceGoodsValue 		= int.Parse(m_json["shop_data"]["buy_product_list"][i]["price_goods_value"].ToString());
				}
			}

			int nCheckCardCnt = int.Parse(m_json["hero_card_count"].ToString());
			
			// Cards are read only when the count is positive and hero_card_data exists. Each
			// non-null entry is added without the positive-UID check that the other reply parsers
			// use.
			if(nCheckCardCnt > 0 && m_json["hero_card_data"] != null) {
				for(int i = 0; i < nCheckCardCnt; i++) {
					STRUCT_CARDDATA tData = new STRUCT_CARDDATA();
					
					tData = DGDEFINE.JsonToStructCardDAta(m_json, i);
					if(tData != null) {
						MainApp.instance.GamePlayer.AddUserCardData(tData.nCardUID, tData);
					}
				}
			}
  
			// Unlike most replies here, the user record is replaced last, after the cards, and
			// only when hero_user_data exists.
			if(m_json["hero_user_data"] != null)	MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
			

		} else {
			Debug.Log("HEROShopBuyProductResponse, HandleXml Value Error");
		}
	}
}
