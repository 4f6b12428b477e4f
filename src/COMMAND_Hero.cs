/*
 * Asks the server to apply the start set chosen by nStartSetID to the signed-in user, then applies
 * the JSON reply to shared player state in MainApp.instance.GamePlayer. The command builds its
 * request path from the stored session ID and user UID. CreateResponse pairs it with
 * HEROUserStartSetResponse. On success, HandleXml stores the hero user data, lists and stores each
 * returned card, then rewrites one formation.
 */
using LitJson;

public class HEROUserStartSetCommand : CertificationRequiredCommand
{
	public int nStartSetID = 0;

	public HEROUserStartSetCommand() : base("hero_user/start_set")
	{}

	public override Response CreateResponse() { return new HEROUserStartSetResponse(); }

	protected override string MakeRequestXml()
	{
		string sessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUIDTest = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string caller = base.MakeRequestXml ( );
		// The string from the base is discarded. Session "s1", UID 7 and set 2 give
		// "hero_user/start_set/s1/7/2".
		caller =  "hero_user/start_set/" + sessionID + "/" + nUIDTest + "/" + nStartSetID;
		DGDEFINE.LOG(caller);
		return caller;
	}
}

public class HEROUserStartSetResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	private STRUCT_USERDATA m_tHeroUser = new STRUCT_USERDATA();
	public STRUCT_SHOPPRODCUTDATA[] tGetHeroData = null;

	public string strSuccess { get { return m_strSuccess; } }
	public int nErrorCode { get { return m_nErrorCode; } }
	public STRUCT_USERDATA tHeroUser { get { return m_tHeroUser; } }

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());

		// Only the exact text "true" counts as success. The error field is parsed first, and
		// int.Parse throws if it is not an integer.
		if (m_strSuccess == "true")
		{
			m_tHeroUser = DGDEFINE.JsonToStructHeroUser(m_json);

			int nCardCount = int.Parse(m_json ["card_count"].ToString ());
			// The length follows card_count even when hero_card_data is absent, which leaves every
			// entry null. A count of 0 gives an empty array.
			tGetHeroData = new STRUCT_SHOPPRODCUTDATA[nCardCount];
			if( nCardCount > 0 )
			{
				if (m_json ["hero_card_data"] != null)
				{
					for( int i = 0; i < nCardCount; i++)
					{
						STRUCT_CARDDATA tCard = new STRUCT_CARDDATA();
						tCard.ClearData();

						tCard = DGDEFINE.JsonToStructCardDAta(m_json, i);

						tGetHeroData[i] = new STRUCT_SHOPPRODCUTDATA();
						// Each card is listed as goods type 1 with the card's share ID as its
						// value. The full card goes to GamePlayer under its card UID.
						tGetHeroData[i].nBuyGoodsType = 1;
						tGetHeroData[i].nBuyGoodsValue = tCard.nCardShareID;

						MainApp.instance.GamePlayer.AddUserCardData(tCard.nCardUID,tCard);
					}
				}
				else
				{
					UnityEngine.Debug.Log("HEROUserStartSetResponse / ERROR CARD DATA NULL ");
				}
			}

			if (m_json ["hero_formation_data"] != null)
			{
				int nFormationIndex = int.Parse (m_json ["hero_formation_data"] ["formation_index"].ToString ());

				// The formation index is 1-based, so 3 writes arrayFormation[2]. An out-of-range
				// value returns here, after the cards above were already added to GamePlayer.
				if(nFormationIndex < 1 || nFormationIndex > 12)
				{
					UnityEngine.Debug.Log("HEROFormationListGetResponse/Error formation slot number");
					return;
				}

				MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nUserUID = int.Parse (m_json ["hero_formation_data"] ["user_uid"].ToString ());
				MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationIndex = int.Parse (m_json ["hero_formation_data"] ["formation_index"].ToString ());

				// Copies formation_slot1 through formation_slot12 into nFormationCardUID[0] to
				// [11].
				for ( int i = 0; i < 12; ++i )
				{
					MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationCardUID[i] = int.Parse (m_json ["hero_formation_data"] [string.Format("formation_slot{0}",(i+1))].ToString ());
				}
			}
		}
		else
			UnityEngine.Debug.Log("HEROUserStartSetResponse, HandleXml Value Error");
	}
}
