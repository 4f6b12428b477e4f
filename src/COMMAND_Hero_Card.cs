/*
 * Fetches the signed-in user's hero card list and collects the reply into a list owned by the
 * response. The command path carries the session ID and user UID from GamePlayer.
 * HeroCardListGetResponse then parses card_count cards from the JSON into listHeroCard and leaves
 * GamePlayer unchanged.
 */
using System.Collections;
using System.Collections.Generic;

using LitJson;

public class HeroCardListGetCommand : CertificationRequiredCommand
{
	public string strUserPushID = string.Empty;

	public HeroCardListGetCommand() : base("hero_card/user_card_list_get")
	{}

	public override Response CreateResponse() { return new HeroCardListGetResponse(); }

	protected override string MakeRequestXml()
	{
		string sessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUIDTest = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string caller = base.MakeRequestXml ( );
		// The path ends with a slash. Session "s1" and UID 7 give
		// "hero_card/user_card_list_get/s1/7/".
		caller = "hero_card/user_card_list_get/" + sessionID + "/" + nUIDTest + "/";
		DGDEFINE.LOG(caller);
		return caller;
	}
}

public class HeroCardListGetResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	/// <summary>
	/// Keyed by card UID, so iteration runs in ascending UID order. SortedList.Add throws on a
	/// repeated UID.
	/// </summary>
	private SortedList<int, STRUCT_CARDDATA> m_listHeroCard = new SortedList<int, STRUCT_CARDDATA>();

	public string strSuccess { get { return m_strSuccess; } }
	public int nErrorCode { get { return m_nErrorCode; } }
	public SortedList<int, STRUCT_CARDDATA> listHeroCard { get { return m_listHeroCard; } }

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());

		if (m_strSuccess == "true")
		{
			int nHeroCardCount = int.Parse (m_json ["card_count"].ToString ());
			if( nHeroCardCount > 0 )
			{
				for( int i = 0; i < nHeroCardCount; ++i )
				{
					STRUCT_CARDDATA tHeroCard = new STRUCT_CARDDATA ();

					// This is checked per card, so a missing hero_card_data logs once for each
					// counted card and the list stays empty.
					if (m_json ["hero_card_data"] != null)
					{
						tHeroCard = DGDEFINE.JsonToStructCardDAta(m_json, i);
						m_listHeroCard.Add(tHeroCard.nCardUID, tHeroCard);
					}
					else
					{
						UnityEngine.Debug.Log ("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
					}
				}
			}
		}
		else
			UnityEngine.Debug.Log("HEROUserPushIDSetResponse, HandleXml Value Error");
	}
}
