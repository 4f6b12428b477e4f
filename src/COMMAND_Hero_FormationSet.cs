/*
 * Asks the server to put one card into a formation slot, then syncs the reply into GamePlayer.
 * InitData supplies the formation index, slot index and card UID for the path.
 * HeroFormationSetResponse rewrites the returned formation in arrayFormation. It then replaces
 * matching entries of GamePlayer.listCardData with the returned card data.
 */
using LitJson;

public class HeroFormationSetCommand : CertificationRequiredCommand
{
	public string strUserPushID = string.Empty;
	private int m_nForMationIndex;
	private int m_nSlotIndex;
	private int m_nCardUid;

	public HeroFormationSetCommand() : base("hero_formation/user_formation_set")
	{}

	public override Response CreateResponse() { return new HeroFormationSetResponse(); }

	/// <summary>
	/// Call this before sending, because any field left unset goes into the path as 0.
	/// </summary>
	public void InitData(int nFormationIndex, int nSlotIndex, int nCardUid)
	{
		m_nForMationIndex = nFormationIndex;
		m_nSlotIndex = nSlotIndex;
		m_nCardUid = nCardUid;
	}

	protected override string MakeRequestXml()
	{
		string sessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUIDTest = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string caller = base.MakeRequestXml ( );
		// Formation 2, slot 5 and card 901 for session "s1" and UID 7 give
		// "hero_formation/user_formation_set/s1/7/2/5/901/".
		caller = "hero_formation/user_formation_set/" + sessionID + "/" + nUIDTest + "/" + m_nForMationIndex + "/" + m_nSlotIndex + "/" + m_nCardUid + "/";
		DGDEFINE.LOG(caller);
		return caller;
	}
}

public class HeroFormationSetResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	public string strSuccess { get { return m_strSuccess; } }
	public int nErrorCode { get { return m_nErrorCode; } }

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());

		if (m_strSuccess == "true")
		{
			if (m_json ["hero_formation_data"] != null)
			{
				int nFormationIndex = int.Parse (m_json ["hero_formation_data"] ["formation_index"].ToString ());

				// Uses the same 1-to-12 check as the reset response. An out-of-range index returns
				// before any card is updated.
				if(nFormationIndex < 1 || nFormationIndex > 12)
				{
					UnityEngine.Debug.Log("HEROFormationListGetResponse/Error formation slot number");
					return;
				}

				MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nUserUID = int.Parse (m_json ["hero_formation_data"] ["user_uid"].ToString ());
				MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationIndex = int.Parse (m_json ["hero_formation_data"] ["formation_index"].ToString ());

				for ( int i = 0; i < 12; ++i )
				{
					MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationCardUID[i] = int.Parse (m_json ["hero_formation_data"] [string.Format("formation_slot{0}",(i+1))].ToString ());
				}

				int nHeroCardCount = int.Parse (m_json ["card_count"].ToString ());
				if( nHeroCardCount > 0 )
				{
					for( int i = 0; i < nHeroCardCount; ++i )
					{
						STRUCT_CARDDATA tHeroCard = new STRUCT_CARDDATA ();
						// A missing hero_card_data is logged once for each counted card.
						if (m_json ["hero_card_data"] != null)
						{
							tHeroCard = DGDEFINE.JsonToStructCardDAta(m_json, i);

							// For each j from 0 up to listCardData.Count, the entry read as
							// listCardData[j] is replaced when its card UID equals the returned
							// one. A returned card with no match is not added.
							for( int j=0; j<MainApp.instance.GamePlayer.listCardData.Count; ++j )
							{
								if( tHeroCard.nCardUID == MainApp.instance.GamePlayer.listCardData[j].nCardUID )
								{
									MainApp.instance.GamePlayer.listCardData[j] = tHeroCard;
								}
							}
						}
						else
						{
							UnityEngine.Debug.Log ("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
						}
					}
				}
			}
			else
			{
				UnityEngine.Debug.Log ("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
			}			
		}
		else
			UnityEngine.Debug.Log("HeroCardListGetResponse, HandleXml Value Error");
	}	
}
