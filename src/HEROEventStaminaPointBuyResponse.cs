/*
 * Parses the stamina purchase reply. When the success flag is "true", it reads the goods type and
 * amount spent and the stamina bought, and appends event_count event entries to listEvent. It then
 * replaces the player's user data with the user block from the same reply. Any other flag only
 * logs.
 */
using UnityEngine;

using LitJson;
using System.Collections.Generic;

public class HEROEventStaminaPointBuyResponse : Response
{
	#region Instance Variable

	private string 						m_strSuccess = string.Empty;
	private int							m_nErrorCode = 0;
	
	/// <summary>
	/// These public fields stay 0 unless the purchase succeeds.
	/// </summary>
	public int 							nUseGoodsType = 0;
	public int 							nUseGoodsValue = 0;
	public int 							nStaminaValue = 0;

	/// <summary>
	/// Created empty at construction, so listEvent is never null; parsing only appends to it.
	/// </summary>
	private List<STRUCT_EVENT> 					m_listEvent = new List<STRUCT_EVENT>();

	#endregion
	
	#region Public Property
	
	public string strSuccess
	{
		get{ return m_strSuccess; }
	}

	public int nErrorCode
	{
		get{ return m_nErrorCode; }
	}
		
	public List<STRUCT_EVENT> listEvent
	{
		get{ return m_listEvent; }
	}

	#endregion
	
	public HEROEventStaminaPointBuyResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		
		if( m_strSuccess == "true" )
		{
			 nUseGoodsType = int.Parse(m_json["use_goods_type"].ToString());
			 nUseGoodsValue =int.Parse(m_json["use_goods_value"].ToString());
			 nStaminaValue =int.Parse(m_json["buy_stamina_value"].ToString());

			// A count of 0 or less skips the loop and leaves the list empty.
			int nQuestCount = int.Parse(m_json["event_count"].ToString());

			if( nQuestCount > 0 )
			{	
				for(int i =0; i<nQuestCount ;++i)
				{
					// Each event is built by index from the whole reply, so entry i of the list
					// matches index i.
					STRUCT_EVENT tEventData = DGDEFINE.JsonToHeroEventData( m_json, i );
					m_listEvent.Add( tEventData );
				}	
			}
			
			// Writes into the shared GamePlayer, so every reader of the player's user data sees
			// the values after the purchase.
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
		}
		else
		{
			Debug.Log("HEROStagePointChargeResponse, HandleXml Value Error");
		}
	}
}
