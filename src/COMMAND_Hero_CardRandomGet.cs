/*
 * Asks the server for a random card purchase and adds the returned card to the player's card
 * collection. The command path holds only the session ID and user UID. HeroCardRandomGetResponse
 * reads the single hero_card_data object field by field and attaches the hero spec looked up by
 * share ID. It then stores the card in GamePlayer.listCardData under its card UID.
 */
using LitJson;


public class HeroCardRandomGetCommand : CertificationRequiredCommand
{
	public string strUserPushID = string.Empty;

	public HeroCardRandomGetCommand() : base("hero_card/random_card_buy")
	{}

	public override Response CreateResponse() { return new HeroCardRandomGetResponse(); }

	protected override string MakeRequestXml()
	{
		string sessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUIDTest = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string caller = base.MakeRequestXml ( );
		// This path has no trailing slash. Session "s1" and UID 7 give
		// "hero_card/random_card_buy/s1/7".
		caller = "hero_card/random_card_buy/" + sessionID + "/" + nUIDTest;
		DGDEFINE.LOG(caller);
		return caller;
	}
}

public class HeroCardRandomGetResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	private STRUCT_CARDDATA m_tCardData = new STRUCT_CARDDATA();

	public string strSuccess { get { return m_strSuccess; } }
	public int nErrorCode { get { return m_nErrorCode; } }
	public STRUCT_CARDDATA tCardData { get { return m_tCardData; } }

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());

		if (m_strSuccess == "true")
		{
			// When success is reported but hero_card_data is absent, tCardData keeps its blank
			// initial value and nothing is stored.
			if (m_json ["hero_card_data"] != null)
			{
				m_tCardData.nUserUID = int.Parse (m_json["hero_card_data"]["user_uid"].ToString ());
				m_tCardData.nCardUID = int.Parse (m_json["hero_card_data"]["card_uid"].ToString ());
				m_tCardData.nCardShareID = int.Parse (m_json["hero_card_data"]["card_share_id"].ToString ());
				m_tCardData.nCardGrade = int.Parse (m_json["hero_card_data"]["card_grade"].ToString ());
				m_tCardData.nCardState = int.Parse (m_json["hero_card_data"]["card_state"].ToString ());
				// item_id_1 through item_id_6 fill nItemID[0] to [5].
				m_tCardData.nItemID[0] = int.Parse (m_json["hero_card_data"]["item_id_1"].ToString ());
				m_tCardData.nItemID[1] = int.Parse (m_json["hero_card_data"]["item_id_2"].ToString ());
				m_tCardData.nItemID[2] = int.Parse (m_json["hero_card_data"]["item_id_3"].ToString ());
				m_tCardData.nItemID[3] = int.Parse (m_json["hero_card_data"]["item_id_4"].ToString ());
				m_tCardData.nItemID[4] = int.Parse (m_json["hero_card_data"]["item_id_5"].ToString ());
				m_tCardData.nItemID[5] = int.Parse (m_json["hero_card_data"]["item_id_6"].ToString ());
				// Must come after the nCardShareID assignment, because the spec lookup uses that
				// value.
				m_tCardData.SetHero (Singleton<SpecManager>.Instance.GetSpec_Hero (m_tCardData.nCardShareID));

				// An existing entry for this UID is left in place and only logged, while tCardData
				// still holds the newly parsed card.
				if (MainApp.instance.GamePlayer.listCardData.ContainsKey (m_tCardData.nCardUID))
					UnityEngine.Debug.Log ("HeroCardRandomGetResponse Key Error");
				else
					MainApp.instance.GamePlayer.listCardData.Add (m_tCardData.nCardUID, m_tCardData);
			}
	    }
		else
			UnityEngine.Debug.Log("HEROUserPushIDSetResponse, HandleXml Value Error");
	}
}
