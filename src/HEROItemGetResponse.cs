/*
 * Loads the item list reply into the game player. It adds each item read by index, up to
 * "hero_item_count". Nothing is added unless "issuccess" is exactly "true".
 */
using UnityEngine;

public class HEROItemGetResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;
	
	public HEROItemGetResponse(){}
	
	public string strSuccess                { get { return m_strSuccess; } }
	public int nErrorCode                   { get { return m_nErrorCode; } }
	
	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );

		if(m_strSuccess == "true")
		{
			int nTempItemCount = int.Parse(m_json["hero_item_count"].ToString());
			if(nTempItemCount > 0)
			{
				for(int i = 0; i < nTempItemCount; i++)
				{
					STRUCT_ITEM infoItemData = DGDEFINE.JsonToStructItemData(m_json, i);
					// Null entries and entries with a UID of 0 or below are skipped. For example,
					// a count of 3 with one zero-UID entry adds two items.
					if(infoItemData != null && infoItemData.nItemUID > 0)
					{
                        MainApp.instance.GamePlayer.AddUserItemData(infoItemData.nItemUID, infoItemData);
					}
				}
			}
		}
		else
		{
			UnityEngine.Debug.Log("HEROItemGetResponse, HandleXml Value Error");
		}
	}
}
