// Stands in for the game's server: authentication, user, shop, event, coupon, message, quest, chatting, push and log routes.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServerStandIn.ServerState;

namespace GameServerStandIn
{
	public static partial class Routes
	{
		/// <summary>A route that needs the account named by the request's user uid.</summary>
		static Func<Req, J> U(Func<Req, Account, J> fn) => r => r.U == null ? Fail(Err.NO_ACCOUNT) : fn(r, r.U);

		static Dictionary<string, string> Price(ServerState st, int nTimes) => Tables.Find("simpleshop", "daily_value", Math.Max(1, nTimes)) ?? Tables.Rows("simpleshop").LastOrDefault();

		public static void AddUser(GameServer g)
		{
			ServerState st = g.State;
			Func<Account, J> login = a => Ok().Set("hero_user_data", st.User(a)).Set("server_time", st.nNow);

			#region hero_authentication
			g.Add("hero_authentication/version_code", r => Ok().Set("version_code", Ids.VERSION));
			g.Add("hero_authentication/login", r =>
			{
				string[] p = r.args.Select(s => Crypto.Decrypt(s, Crypto.LOGIN_KEY)).ToArray();
				Account a = st.FindByGoogleID(r.args.Length > 0 ? p[0] : "");
				if (a == null) return Fail(Err.NO_ACCOUNT);
				if (a.strPassword != "" && r.S(5) != "" && p[5] != a.strPassword) return Fail(Err.LOGIN_PASSWORD);
				if (p.Length > 1 && p[1] != "") a.strGoogleNick = p[1];
				if (p.Length > 2 && p[2] != "") a.strImageURL = p[2];
				if (p.Length > 3) a.strDevice = p[3];
				a.nLogin = st.nNow;
				return login(a);
			});
			g.Add("hero_authentication/temp_login", r =>
			{
				Account a = st.FindByGoogleID(r.S(0)) ?? st.NewAccount(r.S(0), r.S(0), "guest");
				a.strDevice = r.S(1);
				return login(a);
			});
			g.Add("hero_authentication/join", r =>
			{
				if (r.S(0) == "" || st.FindByGoogleID(r.S(0)) != null) return Fail(Err.ID_TAKEN);
				Account a = st.NewAccount(r.S(0), r.S(1), r.S(4));
				a.strImageURL = Uri.UnescapeDataString(r.S(2));
				a.strDevice = r.S(3);
				a.strPassword = r.S(5);
				return Ok();
			});
			g.Add("hero_user/change_account", r =>
			{
				Account old = st.Find(r.N(1)) ?? st.FindByGoogleID(r.S(2));
				if (old != null) st.dicAccount.Remove(old.nUid);
				Account a = st.NewAccount(r.S(2), r.S(3), old?.strMail ?? "google");
				a.strImageURL = r.S(4);
				a.strDevice = r.S(5);
				a.strPassword = old?.strPassword ?? "";
				if (old == st.Start) st.Start = a;
				return login(a);
			});
			#endregion

			#region hero_user
			g.Add("hero_user/start_set", U((r, a) =>
			{
				var heroes = Tables.Rows("hero").Where(h => h.N("scenario_id") == r.N(2) && h.N("grade") <= 2).Select(h => h.N("hero_id")).ToList();
				if (heroes.Count == 0) heroes = Ids.START_HEROES.Take(2).ToList();
				var cards = heroes.Select(h => st.AddCard(a, h)).ToList();
				a.nStartSet = r.N(2);
				for (int i = 0; i < cards.Count && i < 3; i++) { a.nHeroUID[i] = cards[i].nUid; a.dicFormation[1][i] = cards[i].nUid; }
				return st.Lists(Ok(), a, cards, new Item[0]).Set("hero_formation_data", FormationJson(a, 1, a.dicFormation[1]));
			}));
			g.Add("hero_user/hero_set", U((r, a) =>
			{
				int nSlot = r.N(2) - 1, nCard = r.N(3);
				if (nSlot < 0 || nSlot > 2) return Fail(Err.REFUSED);
				int nOther = Array.IndexOf(a.nHeroUID, nCard);
				if (nOther >= 0) a.nHeroUID[nOther] = a.nHeroUID[nSlot];
				a.nHeroUID[nSlot] = nCard;
				return Ok().Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_user/nickname_change", U((r, a) =>
			{
				string strNick = r.S(3).Trim();
				if (strNick == "" || st.dicAccount.Values.Any(o => o != a && string.Equals(o.strNick, strNick, StringComparison.OrdinalIgnoreCase))) return Fail(Err.NICK_TAKEN);
				if (r.N(2) != 99 && !st.Spend(a, 54, Ids.NICKNAME_PRICE)) return Fail(Err.REFUSED);
				a.strNick = strNick;
				return Ok().Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_user/tutorial_update", U((r, a) => { a.nTutorial |= 1 << r.N(2); return Ok().Set("hero_user_data", st.User(a)); }));
			g.Add("hero_user/review_update", U((r, a) => { a.nReview = r.N(2); return Ok().Set("hero_user_data", st.User(a)); }));
			g.Add("hero_user/pushid_set", U((r, a) => { a.strPushID = r.S(2); return Ok().Set("hero_user_data", st.User(a)); }));
			g.Add("hero_user/share_kakaoimage_set", U((r, a) => { a.nShareKakao = r.N(2); return Ok().Set("hero_user_data", st.User(a)); }));
			g.Add("hero_user/start_package_get", U((r, a) => Ok().Set("package_count", 0).Set("package_list", new List<J>())));
			g.Add("hero_user/other_info", U((r, a) => st.Find(r.N(2)) is Account o ? Ok().Set("hero_user_data", st.User(o)) : Fail(Err.REFUSED)));
			g.Add("hero_user/other_view_info", U((r, a) =>
			{
				Account o = st.Find(r.N(2));
				if (o == null) return Fail(Err.REFUSED);
				int nHero = o.dicCard.TryGetValue(o.nHeroUID[0], out Card c) ? c.nHeroID : 0;
				return Ok().Set("hero_user_view_data", new J().Set("user_uid", o.nUid).Set("game_nickname", o.strNick)
					.Set("google_imageurl", Uri.EscapeDataString(o.strImageURL)).Set("share_kakaoimage", o.nShareKakao).Set("card_share_id", nHero));
			}));
			g.Add("hero_user/chatting_message", U((r, a) => st.Grant(Ok().Set("mix_card_uid_list", ""), a, new int[0][])));
			g.Add("hero_user/insert_log", r => Ok());
			g.Add("hero_user/user_stamina_buy", U((r, a) =>
			{
				int nPrice = Price(st, a.nBuyStamina + 1).N("stamina_price"), nValue = Math.Max(1, Tables.Find("level", "level", a.nLevel).N("max_stamina"));
				if (!st.Spend(a, 54, nPrice)) return Fail(Err.REFUSED);
				a.nBuyStamina++;
				a.nStamina += nValue;
				return Ok().Set("use_goods_type", 54).Set("use_goods_value", nPrice).Set("buy_stamina_value", nValue).Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_user/user_Inventory_buy", U((r, a) =>
			{
				int nPrice = Price(st, a.nInventory / 3 + 1).N("add_box_price");
				if (!st.Spend(a, 54, nPrice)) return Fail(Err.REFUSED);
				a.nBuyBox++;
				a.nInventory += 3;
				return Ok().Set("use_goods_type", 54).Set("use_goods_value", nPrice).Set("buy_inventory_value", a.nInventory).Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_user/user_daily_check_reward", U((r, a) =>
			{
				var row = Tables.Find("daily", x => x.N("daily_id") == a.nDailyID && x.N("number") == a.nDailyCheck + 1);
				if (a.nDailyNext > st.nNow || row == null) return Fail(Err.REFUSED);
				a.nDailyCheck++;
				a.nDailyNext = st.nNow + 86400;
				return st.Grant(Ok(), a, new[] { new[] { row.N("goods_type"), row.N("value1"), row.N("value2") } });
			}));
			#endregion

			#region hero_shop
			g.Add("hero_shop/shop_product_buy", U((r, a) =>
			{
				var row = Tables.Find("shop", "shop_id", r.N(2));
				int nCount = Math.Max(1, r.N(3)), nPriceType = row.N("price_type"), nPrice = row.N("price") * nCount, nType = row.N("goods_type");
				if (row == null || nPriceType == 55 || !st.Spend(a, nPriceType, nPrice)) return Fail(Err.REFUSED);
				var goods = new List<int[]>();
				if (nType == 1) for (int i = 0; i < Math.Max(1, row.N("goods_value2")) * nCount; i++) goods.Add(new[] { 1, row.N("goods_value1"), 0 });
				else if (nType == 2) goods.Add(new[] { 2, row.N("goods_value1"), row.N("goods_value2") * nCount });
				else goods.Add(new[] { nType, row.N("goods_value1") * nCount, 0 });
				J j = st.Grant(Ok(), a, goods);
				var list = ((List<J>)j["reward_data"]).Select(x => new J().Set("buy_goods_type", x["reward_goods_type"]).Set("buy_goods_value", x["reward_goods_value"])
					.Set("price_goods_type", nPriceType).Set("price_goods_value", nPrice)).ToList();
				return j.Set("shop_data", new J().Set("buy_count", list.Count).Set("buy_product_list", list));
			}));
			g.Add("hero_shop/buy_google_product", U((r, a) =>
			{
				var row = Tables.Find("shop", x => x.TryGetValue("product_id", out string p) && p != "0" && r.S(2).Contains(p));
				if (row == null) return Fail(Err.REFUSED);
				st.Grant(Ok(), a, new[] { new[] { row.N("goods_type"), row.N("goods_value1"), row.N("goods_value2") } });
				a.nShopFirst |= 1 << row.N("first_flag");
				return Ok().Set("buy_product_type", row.N("goods_type")).Set("buy_product_value", row.N("goods_value1")).Set("kakao_result", 0).Set("hero_user_data", st.User(a));
			}));
			#endregion

			#region hero_event and coupon
			Func<Account, J> events = a => Ok().Set("event_count", Ids.EVENTS.Length).Set("event_data", Ids.EVENTS.Select(n => st.EventJson(a, n)).ToList());
			Func<Account, int, int, List<int[]>, J> claim = (a, nEvent, nBit, goods) =>
			{
				int nMask = a.dicEventGrade.TryGetValue(nEvent, out int m) ? m : 0;
				if ((nMask & (1 << nBit)) != 0) return Fail(Err.REFUSED);
				a.dicEventGrade[nEvent] = nMask | (1 << nBit);
				return st.Grant(Ok(), a, goods).Set("event_data", st.EventJson(a, nEvent));
			};
			g.Add("hero_event/event_list_get", U((r, a) => events(a)));
			g.Add("hero_event/event_level_reward", U((r, a) =>
			{
				var row = Tables.Find("event_lvup", "index", r.N(2));
				return row == null || a.nLevel < row.N("level") ? Fail(Err.REFUSED) : claim(a, Ids.EVENT_LEVELUP, r.N(2), RowGoods(row));
			}));
			g.Add("hero_event/event_vip_reward", U((r, a) =>
			{
				var row = Tables.Find("event_vip", "vip_grade", r.N(2));
				if (!a.dicEventNext.TryGetValue(Ids.EVENT_VIP, out int t) || t <= st.nNow) { a.dicEventGrade[Ids.EVENT_VIP] = 0; a.dicEventNext[Ids.EVENT_VIP] = st.nNow + 86400; }
				return row == null || a.nVip < r.N(2) ? Fail(Err.REFUSED) : claim(a, Ids.EVENT_VIP, r.N(2), RowGoods(row));
			}));
			g.Add("hero_event/event_sweep_get", U((r, a) =>
			{
				if (a.dicEventNext.TryGetValue(Ids.EVENT_SWEEP, out int t) && t > st.nNow) return Fail(Err.REFUSED);
				a.dicEventNext[Ids.EVENT_SWEEP] = st.nNow + 86400;
				a.dicEventGrade[Ids.EVENT_SWEEP] = 1;
				return st.Grant(Ok(), a, new[] { new[] { 97, Ids.SWEEP_EVENT_COUNT, 0 } }).Set("event_data", st.EventJson(a, Ids.EVENT_SWEEP));
			}));
			g.Add("hero_event/event_stamina_buy", U((r, a) =>
			{
				int n = a.dicEventGrade.TryGetValue(Ids.EVENT_STAMINA, out int m) ? m : 0;
				if (n >= 2) return Fail(Err.REFUSED);
				a.dicEventGrade[Ids.EVENT_STAMINA] = n + 1;
				a.nStamina += Ids.STAMINA_EVENT_VALUE;
				return events(a).Set("use_goods_type", 0).Set("use_goods_value", 0).Set("buy_stamina_value", Ids.STAMINA_EVENT_VALUE).Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_event/coupon_reward", U((r, a) =>
			{
				string strCode = r.S(2).Trim().ToUpperInvariant();
				if (st.setExpired.Contains(strCode)) return Fail(Err.COUPON_EXPIRED);
				if (!st.dicCoupon.TryGetValue(strCode, out int[] goods)) return Fail(Err.COUPON_INVALID);
				if (!a.setCoupon.Add(strCode)) return Fail(Err.COUPON_USED);
				return st.Grant(Ok(), a, Triples(goods));
			}));
			g.Add("hero_event/startpackage_check", U((r, a) => Ok().Set("check_value", a.setCoupon.Contains("package:" + r.S(2)) ? 1 : 0)));
			g.Add("hero_event/startpackage_reward", U((r, a) => a.setCoupon.Add("package:" + r.S(2)) ? st.Grant(Ok(), a, new int[0][]) : Fail(Err.COUPON_USED)));
			#endregion

			#region hero_message
			g.Add("hero_message/message_count_get", U((r, a) => Ok().Set("message_count", a.listMessage.Count)));
			g.Add("hero_message/message_list_get", U((r, a) => Ok().Set("message_count", a.listMessage.Count).Set("message_data", a.listMessage.Select(m => st.MessageJson(a, m)).ToList())));
			g.Add("hero_message/message_reward", U((r, a) =>
			{
				Message m = a.listMessage.Find(x => x.nUid == r.N(2));
				if (m == null) return Fail(Err.REFUSED);
				a.listMessage.Remove(m);
				return st.Grant(Ok().Set("message_data", st.MessageJson(a, m)), a, new[] { new[] { m.nType, m.nValue, m.nCount } });
			}));
			#endregion

			#region hero_quest and hero_main_quest
			Func<Account, int, J> quest = (a, nID) =>
			{
				var rows = Tables.Rows("quest").Where(x => x.N("quest_id") == nID).ToList();
				int nValue = a.dicQuestValue.TryGetValue(nID, out int v) ? v : 0;
				return new J().Set("quest_id", nID).Set("daily_falg", rows.Count > 0 && rows[0].N("type") == 1 ? 1 : 0)
					.Set("quest_clear_grade", rows.Where(x => nValue >= x.N("value")).Select(x => x.N("number")).DefaultIfEmpty(0).Max())
					.Set("quest_get_reward", a.dicQuestReward.TryGetValue(nID, out int n) ? n : 0).Set("quest_value", nValue).Set("next_reset_time", st.nNow + 86400);
			};
			Func<Account, J> mainQuest = a => new J().Set("quest_id", a.nMainQuestID).Set("quest_value", a.nMainQuestValue)
				.Set("clear_flag", a.nMainQuestValue >= Math.Max(1, Tables.Find("mainquest", "id", a.nMainQuestID).N("value")) ? 1 : 0).Set("tutorial_view_flag", a.nMainQuestTutorial);
			g.Add("hero_quest/hero_quest_list_get", U((r, a) =>
			{
				var list = Tables.Rows("quest").Select(x => x.N("quest_id")).Distinct().Select(n => quest(a, n)).ToList();
				return Ok().Set("quest_count", list.Count).Set("quest_data", list);
			}));
			g.Add("hero_quest/hero_quest_reward", U((r, a) =>
			{
				int nID = r.N(2), nGrade = r.N(3);
				var row = Tables.Find("quest", x => x.N("quest_id") == nID && x.N("number") == nGrade);
				int nDone = a.dicQuestReward.TryGetValue(nID, out int d) ? d : 0;
				if (row == null || nGrade <= nDone || (a.dicQuestValue.TryGetValue(nID, out int v) ? v : 0) < row.N("value")) return Fail(Err.REFUSED);
				a.dicQuestReward[nID] = nGrade;
				return st.Grant(Ok(), a, new[] { new[] { row.N("reward_type"), row.N("reward_value"), 0 } }).Set("quest_data", quest(a, nID))
					.Set("reward_type", row.N("reward_type")).Set("reward_value", row.N("reward_value"));
			}));
			g.Add("hero_main_quest/hero_main_quest_get", U((r, a) => Ok().Set("main_quest_data", mainQuest(a)).Set("hero_user_data", st.User(a))
				.Set("message_count", a.listMessage.Count).Set("friend_confirm_count", a.listRequest.Count).Set("event_flag", 1)
				.Set("daily_quest_count", Tables.Rows("quest").Count(x => (a.dicQuestValue.TryGetValue(x.N("quest_id"), out int v) ? v : 0) >= x.N("value")
					&& (a.dicQuestReward.TryGetValue(x.N("quest_id"), out int n) ? n : 0) < x.N("number")))));
			g.Add("hero_main_quest/hero_main_quest_reward", U((r, a) =>
			{
				var row = Tables.Find("mainquest", "id", a.nMainQuestID);
				if (row == null || (int)mainQuest(a)["clear_flag"] == 0) return Fail(Err.REFUSED);
				int nOld = a.nMainQuestID;
				if (Tables.Find("mainquest", "id", nOld + 1) != null) { a.nMainQuestID++; a.nMainQuestValue = 0; a.nMainQuestTutorial = 0; }
				else a.nMainQuestValue = 0;
				J j = st.Grant(Ok(), a, new[] { new[] { row.N("reward_type"), row.N("reward_value"), row.N("reward_count") } });
				return j.Set("old_quest_id", nOld).Set("main_quest_data", mainQuest(a));
			}));
			g.Add("hero_main_quest/hero_main_quest_tutorial_view", U((r, a) => { a.nMainQuestTutorial = 1; return Ok().Set("main_quest_data", mainQuest(a)); }));
			#endregion
		}
	}
}
