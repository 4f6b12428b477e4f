/*
 * Buys a shop product. SetInitProductBuyCommand stores the shop ID and count, and MakeRequestXml
 * appends them after the session ID and user UID; for example, shop 3 and count 2 give
 * hero_shop/shop_product_buy/abc/7/3/2/.
 */
using UnityEngine;

public class HEROShopBuyProductCommand : CertificationRequiredCommand {
	private int				m_nShopID;
	private int				m_nBuyCount;

	public HEROShopBuyProductCommand() : base("hero_shop/shop_product_buy")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROShopBuyProductResponse();
	}

	public void SetInitProductBuyCommand(int nShopID, int nBuyCount) {
		m_nShopID		= nShopID;
		m_nBuyCount		= nBuyCount;
	}

	protected override string MakeRequestXml()
	{
		string strSessionID 			= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID					= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 					= base.MakeRequestXml();

		strXML 							= "hero_shop/shop_product_buy/" + strSessionID + "/" + nUserUID + "/" + m_nShopID + "/" + m_nBuyCount + "/";

		DGDEFINE.LOG(strXML);

		return strXML;
	}
}
