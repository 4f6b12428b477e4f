/*
 * Parses the stamina purchase reply. When "issuccess" is "true" it reads the goods spent and the
 * stamina bought, then overwrites the player's user data in MainApp with the user record from the
 * same JSON.
 */
using UnityEngine;

public class HEROStaminaPointBuyResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public int 	nUseGoodsType;
	public int	nUseGoodsValue;
	public int	nStaminaValue;
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROStaminaPointBuyResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		// This is parsed before the success check, so a missing or non-numeric "error" throws even
		// on a failed reply.
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		if( m_strSuccess == "true" )
		{
			nUseGoodsType = int.Parse(m_json["use_goods_type"].ToString());   
			nUseGoodsValue = int.Parse(m_json["use_goods_value"].ToString());   
			nStaminaValue = int.Parse(m_json["buy_stamina_value"].ToString());      
			MainApp.instance.GamePlayer.SetGameUser( DGDEFINE.JsonToStructHeroUser(m_json) );
		}
		else
		{
			Debug.Log("HEROStagePointChargeResponse, HandleXml Value Error");
		}
	}
}
