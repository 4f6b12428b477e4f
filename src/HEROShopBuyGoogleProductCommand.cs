/*
 * Sends a store purchase payload to the server. SetGoogleData stores the payload string, and
 * MakeRequestXml escapes it as UTF-8 into one path segment after the session ID and user UID.
 */
using UnityEngine;

public class HEROShopBuyGoogleProductCommand : CertificationRequiredCommand {
	private string				m_strStringData = string.Empty;
	public HEROShopBuyGoogleProductCommand() : base("buy_product_shop")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROShopBuyGoogleProductResponse();
	}

	public void SetGoogleData(string strString)
	{
		m_strStringData  = strString;
	}

	protected override string MakeRequestXml()
	{
		string strXML 					= base.MakeRequestXml();
		string strSessionID 			= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID					= MainApp.instance.GamePlayer.GetUserUID();

		// Escaping stops slashes and other reserved characters in the payload from splitting it
		// into extra path segments.
		strXML 							= "hero_shop/buy_google_product/" + strSessionID + "/" + nUserUID + "/" + WWW.EscapeURL(m_strStringData, System.Text.Encoding.UTF8) + "/";

		DGDEFINE.LOG(strXML);

		// Every call to MakeRequestXml also sends a separate HEROTestLogCommand that carries the
		// same path.
		HEROTestLogCommand homeTestLogCommand = new HEROTestLogCommand();
		homeTestLogCommand.InitTestLogCommand(strXML);
		homeTestLogCommand.Send();

		return strXML;
	}
}
