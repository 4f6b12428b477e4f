/*
 * Parses the purchase reply. When issuccess is "true", it reads the bought product type and value
 * and kakao_result, replaces the user record in GamePlayer, and calls OpenStore(2) when the
 * product type is 54.
 */
using UnityEngine;

public class HEROShopBuyGoogleProductResponse : Response
{
	private string		m_strSuccess = string.Empty;

	private int			m_nErrorCode;
	private int			m_nBuyProductType;
	private int			m_nBuyProductValue;
	/// <summary>
	/// Holds -1 until a successful reply overwrites it.
	/// </summary>
	private int			m_nKakaoResult	= -1;

	public HEROShopBuyGoogleProductResponse(){}

	public string		strSuccess{
		get { return m_strSuccess; }
	}
	public int			nErrorCode{
		get { return m_nErrorCode; }
	}

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess 			= m_json["issuccess"].ToString();  
		m_nErrorCode 			= int.Parse(m_json["error"].ToString());

		// There is no else branch, so a failed reply changes no field beyond the flag and error
		// code and logs nothing.
		if(m_strSuccess == "true")
		{
			m_nBuyProductType 	= int.Parse( m_json["buy_product_type"].ToString() );
			m_nBuyProductValue 	= int.Parse( m_json["buy_product_value"].ToString() );
			m_nKakaoResult 		= int.Parse( m_json["kakao_result"].ToString() );

			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));

			
			if(m_nBuyProductType == 54){
				MainApp.instance.GamePlayer.OpenStore(2);
			}
		}
	}
}
