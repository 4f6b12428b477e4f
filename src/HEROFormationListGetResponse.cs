/*
 * Parses the formation list reply and writes each formation into
 * MainApp.instance.GamePlayer.arrayFormation instead of keeping it on the response. Each entry's
 * formation_index, which must be between 1 and 12, selects the slot at that index minus one. Six
 * card UIDs are copied from formation_slot1 to formation_slot6.
 */
using UnityEngine;
using LitJson;

public class HEROFormationListGetResponse : Response
{
	#region Instance Variable Parameter
	
	private string					m_strSuccess = string.Empty;
	
	private int						m_nErrorCode = 0;
	
	#endregion
	
	#region Public Property
	
	public string strSuccess 
	{
		get 
		{
			return m_strSuccess;
		}
	}
	
	public int nErrorCode
	{
		get 
		{
			return m_nErrorCode;
		}
	}
	
	#endregion
	
	public HEROFormationListGetResponse()
	{
	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		
		if( m_strSuccess == "true" )
		{
			int nFormationCount = int.Parse(m_json["formation_count"].ToString());
			
			if( nFormationCount > 0 )
			{	
				for(int i =0; i<nFormationCount ;++i)
				{				
					// The data list is checked once per loop pass; if it is null, each pass just
					// logs.
					if( m_json["hero_formation_data"] !=null)
					{
						int nFormationIndex = int.Parse(m_json["hero_formation_data"][i]["formation_index"   ].ToString());
						
						// An index outside 1..12 ends the whole parse with return. Entries before
						// it have already been applied, and entries after it are not.
						if( nFormationIndex < 1 || nFormationIndex > 12 )
						{
							Debug.Log("HEROFormationListGetResponse/Error formation slot number");	
							return;
						}
						
						// Example: formation_index 3 writes to arrayFormation[2].
						MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nUserUID = int.Parse(m_json["hero_formation_data"][i]["user_uid"   ].ToString());
						MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationIndex = nFormationIndex;

						// The keys are one-based: j = 0 reads formation_slot1 into
						// nFormationCardUID[0], and j = 5 reads formation_slot6.
						for(int j=0;j<6;++j)
						{
							MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationCardUID[j] = int.Parse(m_json["hero_formation_data"][i][string.Format("formation_slot{0}", j+1)   ].ToString());
						}
					}
					else
					{
						Debug.Log("HeroCardListGetResponse/ ERROR CARD DATA NULL ");		
					}					
				}				
			}
		}
		else
		{
			Debug.Log("HeroCardListGetResponse, HandleXml Value Error");
		}
	}
}
