/*
 * Parses the stage point recharge reply. On success it reads the goods spent, the points added and
 * the refreshed stage, then replaces the player's user data in MainApp; on failure only the flag
 * and error code are kept.
 */
using UnityEngine;

public class HEROStagePointChargeResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public STRUCT_STAGE		tStageData;
	public int 				nUseGoodsType;
	public int				nUseGoodsValue;
	public int				nChargeValue;
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROStagePointChargeResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		// "error" is parsed before the success check, so every reply must carry a numeric value or
		// int.Parse throws.
		m_nErrorCode = int.Parse(m_json["error"].ToString());  
		
		// Only the exact string "true" counts as success; otherwise the public fields keep their
		// defaults.
		if( m_strSuccess == "true" )
		{
			nUseGoodsType = int.Parse(m_json["use_goods_type"].ToString());   
			nUseGoodsValue = int.Parse(m_json["use_goods_value"].ToString());   
			nChargeValue = int.Parse(m_json["charge_point_value"].ToString());    
			tStageData = DGDEFINE.JsonToStructStageData( m_json );
			MainApp.instance.GamePlayer.SetGameUser( DGDEFINE.JsonToStructHeroUser(m_json) );
		}
		else
		{
			Debug.Log("HEROStagePointChargeResponse, HandleXml Value Error");
		}
	}
}
