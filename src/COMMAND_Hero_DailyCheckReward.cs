/*
 * Claims the daily check reward for the signed-in user and applies the reply to GamePlayer. The
 * path carries the session ID and user UID. On success, HeroDailyCheckRewardResponse builds
 * arrayRewardGoods from reward_data, replaces the game user from the hero user fields, and then
 * adds the returned cards and items. All of these updates depend on reward_data being present.
 */
using LitJson;

public class HeroDailyCheckRewardCommand : CertificationRequiredCommand
{
	public string strGoogleID = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;

	public HeroDailyCheckRewardCommand() : base("hero_user/user_daily_check_reward/")
	{}

	public override Response CreateResponse() { return new HeroDailyCheckRewardResponse(); }

	protected override string MakeRequestXml()
	{
		string sessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUIDTest = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string caller = base.MakeRequestXml ( );
		// Session "s1" and UID 7 give "hero_user/user_daily_check_reward/s1/7/".
		caller = "hero_user/user_daily_check_reward/" + sessionID + "/" + nUIDTest  + "/";
		DGDEFINE.LOG(caller);
		return caller;
	}
}

public class HeroDailyCheckRewardResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	public STRUCT_GOODS[] arrayRewardGoods = null;

	public string strSuccess { get { return m_strSuccess; } }
	public int nErrorCode { get { return m_nErrorCode; } }

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());

		if (m_strSuccess == "true")
		{
			if (m_json ["reward_data"] != null)
			{
				int nRewardNumber = int.Parse (m_json ["reward_count"].ToString ());
				// reward_count sets the length. For example, 2 reads reward_data[0] and
				// reward_data[1].
				arrayRewardGoods = new STRUCT_GOODS[nRewardNumber];

				for( int i = 0; i < arrayRewardGoods.Length; ++i )
				{
					arrayRewardGoods[i] = new STRUCT_GOODS ();
					arrayRewardGoods[i].nGoodsType = int.Parse (m_json ["reward_data"] [i] ["reward_goods_type"].ToString ());
					arrayRewardGoods[i].nGoodsValue = int.Parse (m_json ["reward_data"] [i] ["reward_goods_value"].ToString ());
					arrayRewardGoods[i].nGoodsCount = int.Parse (m_json ["reward_data"] [i] ["reward_goods_count"].ToString ());
					arrayRewardGoods[i].nGoodsUID = int.Parse (m_json ["reward_data"] [i] ["reward_goods_uid"].ToString ());
				}

				// Runs after the rewards are parsed and before any cards or items are added.
				MainApp.instance.GamePlayer.SetGameUser (DGDEFINE.JsonToStructHeroUser (m_json));

				// Cards are counted by hero_card_count here, not card_count. Entries that come
				// back null or with a UID of 0 or less are skipped.
				int nCardCount = int.Parse( m_json["hero_card_count"].ToString());
				for( int i = 0; i < nCardCount; i++ )
				{
					STRUCT_CARDDATA tCard = DGDEFINE.JsonToStructCardDAta(m_json, i);
					if (tCard != null && tCard.nCardUID > 0)
						MainApp.instance.GamePlayer.AddUserCardData (tCard.nCardUID, tCard);
				}

				// Items follow the same skip rule, counted by hero_item_count and keyed by item
				// UID.
				int nItemCount = int.Parse( m_json["hero_item_count"].ToString());
				for (int i = 0; i < nItemCount; i++)
				{
					STRUCT_ITEM tItem = DGDEFINE.JsonToStructItemData (m_json, i);
					if (tItem != null && tItem.nItemUID > 0)
						MainApp.instance.GamePlayer.AddUserItemData (tItem.nItemUID, tItem);
				}
			}
			else
			{
				UnityEngine.Debug.Log ("HeroDailyCheckRewardResponse/ ERROR STAGE DATA NULL ");
			}			
		}
		else
			UnityEngine.Debug.Log("HeroDailyCheckRewardResponse, HandleXml Value Error");
	}	
}
