/*
 * Parses the inventory purchase reply. On an exact "true" success it reads the spent goods type,
 * the amount spent and the bought slot value. It then replaces the game player's user data with
 * the user data in the reply.
 */
using UnityEngine;

public class HEROInventoryBuyResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;
	// 사용한 재화 타입
	public int nUseGoodsType;
	// 사용한 재화 값
	public int nUseGoodsValue;
	// 구입한 인벤토리 슬롯 값
	public int nInventoryCount;
	
	public HEROInventoryBuyResponse()
	{
	}
	
	public string strSuccess                { get { return m_strSuccess;  } }
	public int nErrorCode                   { get { return m_nErrorCode;  } }
	
	/// <summary>
	/// The three public fields stay 0 unless a successful reply was handled.
	/// </summary>
	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );
		
		if(m_strSuccess == "true")
		{
			nUseGoodsType 		= int.Parse( m_json["use_goods_type"].ToString() );
			nUseGoodsValue 		= int.Parse( m_json["use_goods_value"].ToString() );
			nInventoryCount		= int.Parse( m_json["buy_inventory_value"].ToString() );
			
			// The three reads come before this call, so a non-numeric value throws before the
			// player is changed.
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
		}
		else
		{
			UnityEngine.Debug.Log("HEROStagePointChargeResponse, HandleXml Value Error");
		}
	}
}
