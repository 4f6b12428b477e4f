// Stands in for the game's server: its in-memory accounts and what the answers show of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>Ids that must match the game tables (src/Resources/Database), in one place.</summary>
	public static class Ids
	{
		public const string VERSION = "0.015";
		public static readonly int[] START_HEROES = { 1101, 1102, 1103, 1201 };
		public static readonly int[] START_ITEMS = { 9001, 10, 9101, 20, 9201, 10, 9102, 5, 2101, 1, SWEEP_ITEM, 10 };
		public static readonly int[] BASE_EQUIP = { 2101, 2102, 2103, 2104, 2105, 2106 };
		public static readonly int[] EVENTS = { 1, 2, 15, 16 };
		public const int EVENT_VIP = 1, EVENT_LEVELUP = 2, EVENT_STAMINA = 15, EVENT_SWEEP = 16;
		public const int SWEEP_ITEM = 97;	// sweep tickets are the item of this id (DGDEFINE.GOODS_TYPE_STAGE_SWEEP)
		public const int TUTORIAL_DONE = (1 << 29) - 1;	// tutorial steps 0-28 as bits
		public const int FRIEND_LIMIT = 30, NICKNAME_PRICE = 100, STAMINA_EVENT_VALUE = 30, SWEEP_EVENT_COUNT = 5;
	}

	/// <summary>Error numbers that the client's Response.Handle turns into its popups.</summary>
	public static class Err
	{
		public const int COUPON_INVALID = -13801, COUPON_USED = -13802, COUPON_EXPIRED = -13804;
		public const int LOGIN_PASSWORD = -14001, NO_ACCOUNT = -14002, ID_TAKEN = -13401, NICK_TAKEN = -14801;
		public const int FRIEND_FULL = -2055, KAKAO_INVITED = -531, KAKAO_DAILY = -532;
		public const int REFUSED = -501;	// no popup: the client checks prices and limits itself first
	}

	public class Card
	{
		public int nUid, nOwner, nHeroID, nGrade, nCompose;
		public int[] nItemID = new int[6];
	}

	public class Item
	{
		public int nUid, nItemID, nCount;
	}

	public class Stage
	{
		public int nStageID, nScenarioID, nClearCount, nClearGrade, nRefill;
	}

	public class Message
	{
		public int nUid, nType, nValue, nCount, nCreate;
		public string strSender = "", strText = "", strDes = "";
	}

	public class League
	{
		public int nRanking, nTop, nRemain = 5, nBuyCount, nRegister, nLastRanking, nLastRankingMax, nRewardFlag, nRewardDate;
		public int[] nDeck = new int[9];
	}

	public class LeagueLog
	{
		public int nAttack, nDefense, nWin, nDate;
	}

	public class KakaoFriend
	{
		public string strUUID, strNickname;
		public bool bRegistered;
		public int nInviteCount, nGiveTime;
	}

	public class Account
	{
		public int nUid, nLevel = 1, nExp, nStamina = 30, nGold, nRuby, nFriendShip, nVip, nVipExp, nStartSet, nFormationIndex = 1, nInventory = 30;
		public int nChallengeClear, nChallengeDate, nDailyID = 1, nDailyCheck, nDailyNext, nTutorial, nShopFirst, nReadyFriend, nReview, nShareKakao;
		public int nKakaoGiveFlag, nKakaoInviteFlag, nBuyStamina, nBuyBox, nStageClears, nRegister, nLogin;
		public string strGoogleID = "", strGoogleNick = "", strNick = "", strImageURL = "http://images.example/user_image/sns_default_image.png";
		public string strSession = "", strDevice = "", strPushID = "", strMail = "", strPassword = "";
		public int[] nHeroUID = new int[3];
		public Dictionary<int, int[]> dicFormation = NewFormations(), dicLeagueFormation = NewFormations();
		public SortedDictionary<int, Card> dicCard = new SortedDictionary<int, Card>();
		public SortedDictionary<int, Item> dicItem = new SortedDictionary<int, Item>();
		public SortedDictionary<int, Stage> dicStage = new SortedDictionary<int, Stage>();
		public List<Message> listMessage = new List<Message>();
		public List<int> listFriend = new List<int>(), listRequest = new List<int>();
		public Dictionary<int, int> dicAttend = new Dictionary<int, int>(), dicSendRuby = new Dictionary<int, int>();
		public Dictionary<int, int> dicQuestValue = new Dictionary<int, int>(), dicQuestReward = new Dictionary<int, int>();
		public int nMainQuestID = 1, nMainQuestValue, nMainQuestTutorial;
		public Dictionary<int, int> dicEventGrade = new Dictionary<int, int>(), dicEventNext = new Dictionary<int, int>();
		public HashSet<string> setCoupon = new HashSet<string>();
		public List<KakaoFriend> listKakao = new List<KakaoFriend>();
		public League tLeague;

		static Dictionary<int, int[]> NewFormations()
		{
			var dic = new Dictionary<int, int[]>();
			for (int i = 1; i <= 9; i++) dic[i] = Enumerable.Repeat(-1, 12).ToArray();
			return dic;
		}
	}

	/// <summary>The stand-in's whole state; one lock guards it.</summary>
	public class ServerState
	{
		public readonly Dictionary<int, Account> dicAccount = new Dictionary<int, Account>();
		public readonly List<LeagueLog> listLeagueLog = new List<LeagueLog>();
		/// <summary>Coupon code -> reward (type, value, count ...); codes in setExpired answer expired.</summary>
		public readonly Dictionary<string, int[]> dicCoupon = new Dictionary<string, int[]> { { "STANDIN-COUPON-1", new[] { 54, 100, 0, 50, 5000, 0 } }, { "STANDIN-COUPON-2", new[] { 2, 9102, 3 } } };
		public readonly HashSet<string> setExpired = new HashSet<string> { "STANDIN-OLD-COUPON" };
		public int nNow = 1700000000;
		int m_nNextUid = 1000001, m_nNextObj = 1, m_nPick;
		public Account Start;

		/// <summary>nLevel: the start account's level (the --level setting); its exp comes from the level table.</summary>
		public ServerState(int nLevel)
		{
			Start = NewAccount("standin-player-1", "StandInPlayer", "standin.player@example.com");
			Account a = Start;
			a.strNick = "StandInPlayer"; a.strMail = "google"; a.strPassword = a.strGoogleID; a.nStartSet = 101;
			a.nLevel = nLevel; a.nExp = Tables.Find("level", "level", nLevel).N("need_exp"); a.nStamina = 50; a.nRuby = 500; a.nGold = 10000; a.nFriendShip = 100; a.nVip = 1; a.nTutorial = Ids.TUTORIAL_DONE;
			for (int i = 0; i < Ids.START_HEROES.Length; i++) AddCard(a, Ids.START_HEROES[i]);
			int[] cards = a.dicCard.Keys.ToArray();
			for (int i = 0; i < 3; i++) { a.nHeroUID[i] = cards[i]; a.dicFormation[1][i] = cards[i]; }
			for (int i = 0; i < Ids.START_ITEMS.Length; i += 2) AddItem(a, Ids.START_ITEMS[i], Ids.START_ITEMS[i + 1]);
			a.dicStage[10101] = new Stage { nStageID = 10101, nScenarioID = 101, nClearCount = 1, nClearGrade = 3 };
			AddMessage(a, "StandInAdmin", "Welcome gift", "Ruby for a good start.", 54, 100, 0);
			AddMessage(a, "StandInAdmin", "Gold pack", "Gold for your heroes.", 50, 5000, 0);
			AddMessage(a, "StandInAdmin", "Soul stones", "Materials for enhancing.", 2, 9102, 3);
			a.dicQuestValue[1] = 3; a.dicQuestValue[2] = 1; a.dicQuestValue[101] = 2;
			a.nMainQuestValue = 1;
			string[] names = { "Alder", "Brisa", "Corin", "Dalia" };
			for (int i = 0; i < names.Length; i++)
			{
				Account o = NewAccount("standin-npc-" + (i + 1), names[i], names[i].ToLower() + "@example.com");
				o.strNick = names[i]; o.nStartSet = 101; o.nLevel = 4 + i * 3; o.nChallengeClear = i + 1; o.nChallengeDate = nNow;
				for (int k = 0; k < 3; k++) { int nCard = AddCard(o, Ids.START_HEROES[(i + k) % Ids.START_HEROES.Length]).nUid; o.nHeroUID[k] = nCard; o.dicFormation[1][k] = nCard; }
				if (i < 3) { o.tLeague = new League { nRanking = i + 1, nTop = i + 1, nRegister = nNow }; Array.Copy(o.nHeroUID, o.tLeague.nDeck, 3); }
				if (i < 2) { a.listFriend.Add(o.nUid); o.listFriend.Add(a.nUid); }
				if (i == 2) a.listRequest.Add(o.nUid);
			}
			string[] kakao = { "Kakao Mina", "Kakao Joon", "Kakao Hana", "Kakao Seo" };
			for (int i = 0; i < kakao.Length; i++) a.listKakao.Add(new KakaoFriend { strUUID = "standin-kakao-uuid-" + (i + 1), strNickname = kakao[i], bRegistered = i < 2 });
		}

		public Account NewAccount(string strGoogleID, string strGoogleNick, string strMail)
		{
			Account a = new Account { nUid = m_nNextUid++, strGoogleID = strGoogleID, strGoogleNick = strGoogleNick, strMail = strMail, nRegister = nNow, nLogin = nNow };
			a.strSession = "standin-session-" + a.nUid;
			a.strNick = "player_" + a.nUid;	// provisional: the lobby asks a name for one with an underscore
			dicAccount[a.nUid] = a;
			return a;
		}

		public Account Find(int nUid) => dicAccount.TryGetValue(nUid, out Account a) ? a : null;

		public Account FindByGoogleID(string str) => dicAccount.Values.FirstOrDefault(a => a.strGoogleID == str);

		public Card AddCard(Account a, int nHeroID)
		{
			Card c = new Card { nUid = m_nNextObj++, nOwner = a.nUid, nHeroID = nHeroID, nItemID = (int[])Ids.BASE_EQUIP.Clone() };
			a.dicCard[c.nUid] = c;
			return c;
		}

		public Item AddItem(Account a, int nItemID, int nCount)
		{
			Item it = a.dicItem.Values.FirstOrDefault(x => x.nItemID == nItemID);
			if (it == null) { it = new Item { nUid = m_nNextObj++, nItemID = nItemID }; a.dicItem[it.nUid] = it; }
			it.nCount += nCount;
			return it;
		}

		/// <summary>Takes nCount of an item kind; false (nothing taken) when the account has fewer.</summary>
		public bool TakeItem(Account a, int nItemID, int nCount, List<Item> changed)
		{
			if (nCount <= 0) return true;
			Item it = a.dicItem.Values.FirstOrDefault(x => x.nItemID == nItemID);
			if (it == null || it.nCount < nCount) return false;
			it.nCount -= nCount;
			if (it.nCount == 0) a.dicItem.Remove(it.nUid);
			changed.Add(it);
			return true;
		}

		public Message AddMessage(Account a, string strSender, string strText, string strDes, int nType, int nValue, int nCount)
		{
			Message m = new Message { nUid = m_nNextObj++, strSender = strSender, strText = strText, strDes = strDes, nType = nType, nValue = nValue, nCount = nCount, nCreate = nNow };
			a.listMessage.Add(m);
			return m;
		}

		/// <summary>The next hero of a grade (or any) in table order, in turn, so runs repeat.</summary>
		public int PickHero(int nGrade)
		{
			var rows = Tables.Rows("hero").Where(r => nGrade <= 0 || r.N("grade") == nGrade).ToList();
			if (rows.Count == 0) rows = Tables.Rows("hero");
			return rows.Count == 0 ? Ids.START_HEROES[0] : rows[m_nPick++ % rows.Count].N("hero_id");
		}

		public int Gold(Account a, int nType) => nType == 54 ? a.nRuby : nType == 50 ? a.nGold : nType == 52 ? a.nFriendShip : nType == 53 ? a.nStamina : 0;

		/// <summary>Spends nValue of a goods type; false (nothing spent) when the account has less.</summary>
		public bool Spend(Account a, int nType, int nValue)
		{
			if (nValue <= 0) return true;
			if (Gold(a, nType) < nValue) return false;
			if (nType == 54) a.nRuby -= nValue; else if (nType == 50) a.nGold -= nValue; else if (nType == 52) a.nFriendShip -= nValue; else if (nType == 53) a.nStamina -= nValue;
			return true;
		}

		public void AddExp(Account a, int nExp)
		{
			a.nExp += nExp;
			foreach (var r in Tables.Rows("level")) if (r.N("level") > a.nLevel && a.nExp >= r.N("need_exp")) a.nLevel = r.N("level");
		}

		#region JSON of the answers
		public static J Ok() => new J().Set("issuccess", "true").Set("error", 0);

		public static J Fail(int nError) => new J().Set("issuccess", "false").Set("error", nError);

		public J User(Account a)
		{
			return new J().Set("user_uid", a.nUid).Set("google_id", Crypto.Encrypt(a.strGoogleID, Crypto.USER_KEY)).Set("google_nickname", a.strGoogleNick)
				.Set("game_nickname", a.strNick).Set("google_imageurl", Crypto.Encrypt(Uri.EscapeDataString(a.strImageURL), Crypto.USER_KEY))
				.Set("session_id", a.strSession).Set("device_id", a.strDevice).Set("user_pushid", a.strPushID).Set("login_date", a.nLogin)
				.Set("logout_date", a.nLogin).Set("register_date", a.nRegister).Set("formation_index", a.nFormationIndex).Set("start_hero_set_id", a.nStartSet)
				.Set("user_hero_uid_1", a.nHeroUID[0]).Set("user_hero_uid_2", a.nHeroUID[1]).Set("user_hero_uid_3", a.nHeroUID[2]).Set("user_exp", a.nExp)
				.Set("user_level", a.nLevel).Set("user_stamina", a.nStamina).Set("last_stamina_charge_time", nNow).Set("user_gold", a.nGold)
				.Set("user_friendship", a.nFriendShip).Set("user_ruby", a.nRuby).Set("vip_level", a.nVip).Set("vip_exp", a.nVipExp)
				.Set("next_vip_get_item_time", nNow + 86400).Set("daily_buy_addbox_count", a.nBuyBox).Set("daily_buy_stamina_count", a.nBuyStamina)
				.Set("next_buy_item_reset_time", nNow + 86400).Set("hero_inventory", a.nInventory).Set("challenge_clear_number", a.nChallengeClear)
				.Set("league_ranking", a.tLeague == null ? 0 : a.tLeague.nRanking).Set("daily_id", a.nDailyID).Set("daily_check_count", a.nDailyCheck)
				.Set("daily_next_reset_time", a.nDailyNext).Set("tutorial_flag", a.nTutorial).Set("shop_first_buy", a.nShopFirst)
				.Set("ready_friend_user_uid", a.nReadyFriend).Set("user_mail", a.strMail).Set("review_flag", a.nReview)
				.Set("daily_stage_clear_count", a.nStageClears).Set("next_review_popup", 5).Set("share_kakaoimage", a.nShareKakao)
				.Set("kakao_give_reward_flag", a.nKakaoGiveFlag).Set("kakao_invite_reward_flag", a.nKakaoInviteFlag).Set("kakao_reward_reset_time", nNow + 86400);
		}

		/// <summary>An entry of "hero_user_data_list": plain (not encrypted) ids.</summary>
		public J UserListEntry(Account a)
		{
			return new J().Set("user_uid", a.nUid).Set("google_id", a.strGoogleID).Set("google_nickname", a.strGoogleNick).Set("game_nickname", a.strNick)
				.Set("google_imageurl", Uri.EscapeDataString(a.strImageURL)).Set("session_id", "").Set("device_id", "").Set("user_pushid", "")
				.Set("login_date", a.nLogin).Set("logout_date", a.nLogin).Set("register_date", a.nRegister).Set("formation_index", a.nFormationIndex)
				.Set("start_hero_set_id", a.nStartSet).Set("user_hero_uid_1", a.nHeroUID[0]).Set("user_hero_uid_2", a.nHeroUID[1]).Set("user_hero_uid_3", a.nHeroUID[2])
				.Set("user_level", a.nLevel).Set("challenge_clear_number", a.nChallengeClear).Set("league_ranking", a.tLeague == null ? 0 : a.tLeague.nRanking)
				.Set("share_kakaoimage", a.nShareKakao);
		}

		/// <summary>Users with the cards of their three lobby heroes, as the friend lists read them.</summary>
		public J Users(J j, IEnumerable<Account> users)
		{
			var list = users.ToList();
			var cards = list.SelectMany(u => u.nHeroUID.Where(n => u.dicCard.ContainsKey(n)).Select(n => CardJson(u.dicCard[n]))).ToList();
			return j.Set("hero_user_count", list.Count).Set("hero_user_data_list", list.Select(UserListEntry).ToList()).Set("card_count", cards.Count).Set("hero_card_data", cards);
		}

		public static J CardJson(Card c)
		{
			J j = new J().Set("user_uid", c.nOwner).Set("card_uid", c.nUid).Set("card_share_id", c.nHeroID).Set("card_grade", c.nGrade).Set("card_compose_count", c.nCompose).Set("card_state", 0);
			for (int i = 0; i < 6; i++) j.Set("item_id_" + (i + 1), c.nItemID[i]);
			return j;
		}

		public static J ItemJson(Item it) => new J().Set("item_uid", it.nUid).Set("item_count", it.nCount).Set("item_share_id", it.nItemID);

		public J StageJson(Stage s) => new J().Set("stage_id", s.nStageID).Set("scenario_id", s.nScenarioID).Set("clear_count", s.nClearCount)
			.Set("clear_grade", s.nClearGrade).Set("next_reset_date", nNow + 86400).Set("stage_point_refill_count", s.nRefill);

		public static J FormationJson(Account a, int nIndex, int[] slots)
		{
			J j = new J().Set("user_uid", a.nUid).Set("formation_index", nIndex);
			for (int i = 0; i < 12; i++) j.Set("formation_slot" + (i + 1), slots[i]);
			return j;
		}

		public J MessageJson(Account a, Message m) => new J().Set("message_uid", m.nUid).Set("user_uid", a.nUid).Set("send_user_uid", m.strSender).Set("message", m.strText)
			.Set("message_des", m.strDes).Set("add_goods_type", m.nType).Set("add_goods_value", m.nValue).Set("add_goods_count", m.nCount).Set("create_time", m.nCreate).Set("delete_time", m.nCreate + 7 * 86400);

		public J EventJson(Account a, int nEventID) => new J().Set("user_uid", a.nUid).Set("event_id", nEventID).Set("event_title_text", "event_title_" + nEventID)
			.Set("event_open_date", nNow - 86400).Set("event_close_date", nNow + 30 * 86400).Set("event_allways_flag", 1)
			.Set("reward_grade", a.dicEventGrade.TryGetValue(nEventID, out int n) ? n : 0).Set("next_reward_time", a.dicEventNext.TryGetValue(nEventID, out int t) ? t : 0)
			.Set("event_icon_1", "event_icon_" + nEventID);

		public J LeagueJson(Account a)
		{
			League l = a.tLeague ?? new League();
			return new J().Set("user_uid", a.nUid).Set("league_remain_count", l.nRemain).Set("daily_buy_remain_count", l.nBuyCount).Set("challenge_clear_number", a.nChallengeClear)
				.Set("league_ranking", l.nRanking).Set("league_ranking_top", l.nTop).Set("register_date", l.nRegister).Set("last_league_ranking", l.nLastRanking)
				.Set("last_league_ranking_max", l.nLastRankingMax).Set("last_reward_flag", l.nRewardFlag).Set("last_reward_date", l.nRewardDate);
		}

		public J Deck(J j, Account a)
		{
			var list = new List<J>();
			int[] deck = a.tLeague != null ? a.tLeague.nDeck : a.nHeroUID;
			for (int i = 0; i < deck.Length; i++)
			{
				if (!a.dicCard.TryGetValue(deck[i], out Card c)) continue;
				J d = new J().Set("user_uid", a.nUid).Set("position_index", i + 1).Set("card_uid", c.nUid).Set("card_share_id", c.nHeroID).Set("card_grade", c.nGrade).Set("card_compose_count", c.nCompose);
				for (int k = 0; k < 6; k++) d.Set("item_id_" + (k + 1), c.nItemID[k]);
				list.Add(d);
			}
			return j.Set("deck_data_count", list.Count).Set("deck_data_list", list);
		}

		public J ChallengeJson(Account a, int nRank) => new J().Set("user_uid", a.nUid).Set("clear_number", a.nChallengeClear).Set("challenge_ranking", nRank)
			.Set("user_level", a.nLevel).Set("reg_date", a.nChallengeDate);
		#endregion

		/// <summary>
		/// Gives goods (type, value, count triples) to an account and writes what the reward answers read:
		/// reward_data, the new or changed cards and items, and the user data.
		/// </summary>
		public J Grant(J j, Account a, IEnumerable<int[]> goods)
		{
			var rewards = new List<J>();
			var cards = new List<Card>();
			var items = new List<Item>();
			foreach (int[] g in goods)
			{
				int nType = g[0], nValue = g[1], nCount = g.Length > 2 ? g[2] : 0, nUid = 0;
				if (nType == 0) continue;
				if (nType == 1) { Card c = AddCard(a, nValue > 0 ? nValue : PickHero(0)); nValue = c.nHeroID; nUid = c.nUid; cards.Add(c); }
				else if (nType == 2 || nType == Ids.SWEEP_ITEM) { Item it = nType == 2 ? AddItem(a, nValue, Math.Max(1, nCount)) : AddItem(a, Ids.SWEEP_ITEM, nValue); nUid = it.nUid; items.Add(it); }
				else if (nType == 50) a.nGold += nValue;
				else if (nType == 51) AddExp(a, nValue);
				else if (nType == 52) a.nFriendShip += nValue;
				else if (nType == 53) a.nStamina += nValue;
				else if (nType == 54) a.nRuby += nValue;
				rewards.Add(new J().Set("reward_goods_type", nType).Set("reward_goods_value", nValue).Set("reward_goods_count", nCount).Set("reward_goods_uid", nUid));
			}
			return Lists(j.Set("reward_count", rewards.Count).Set("reward_data", rewards), a, cards, items.Distinct());
		}

		public J Lists(J j, Account a, IEnumerable<Card> cards, IEnumerable<Item> items)
		{
			var c = cards.Select(CardJson).ToList();
			var i = items.Select(ItemJson).ToList();
			return j.Set("hero_user_data", User(a)).Set("card_count", c.Count).Set("hero_card_count", c.Count).Set("hero_card_data", c).Set("hero_item_count", i.Count).Set("hero_item_data", i);
		}

		/// <summary>A table row's goods columns typeN, valueN_1, valueN_2 as triples.</summary>
		public static List<int[]> RowGoods(Dictionary<string, string> row)
		{
			var list = new List<int[]>();
			for (int i = 1; row != null && row.ContainsKey("type" + i); i++) if (row.N("type" + i) != 0) list.Add(new[] { row.N("type" + i), row.N("value" + i + "_1"), row.N("value" + i + "_2") });
			return list;
		}

		public static List<int[]> Triples(int[] p)
		{
			var list = new List<int[]>();
			for (int i = 0; i + 2 < p.Length; i += 3) list.Add(new[] { p[i], p[i + 1], p[i + 2] });
			return list;
		}
	}
}
