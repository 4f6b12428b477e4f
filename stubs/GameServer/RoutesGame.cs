// Stands in for the game's server: card, item, stage, formation, advent, battle, challenge and league routes.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServerStandIn.ServerState;

namespace GameServerStandIn
{
	public static partial class Routes
	{
		static int HeroGrade(int nHeroID) => Math.Max(1, Tables.Find("hero", "hero_id", nHeroID).N("grade"));

		static Dictionary<string, string> StageRow(int nStageID) => Tables.Find("stage", "stage_id", nStageID) ?? Tables.Find("advent", "stage_id", nStageID) ?? Tables.Find("challenge", "stage_id", nStageID);

		static List<int> UidList(string str) => str.Split(';').Select(s => int.TryParse(s, out int n) ? n : 0).Where(n => n != 0).ToList();

		/// <summary>Takes (item id, count) pairs if the account holds them all; the changed items go to changed.</summary>
		static bool TakeAll(ServerState st, Account a, List<int[]> need, List<Item> changed)
		{
			foreach (int[] p in need) if (p[1] > 0 && a.dicItem.Values.Where(x => x.nItemID == p[0]).Sum(x => x.nCount) < p[1]) return false;
			foreach (int[] p in need) st.TakeItem(a, p[0], p[1], changed);
			return true;
		}

		static void RemoveCard(Account a, int nUid)
		{
			a.dicCard.Remove(nUid);
			foreach (int[] f in a.dicFormation.Values.Concat(a.dicLeagueFormation.Values)) for (int i = 0; i < f.Length; i++) if (f[i] == nUid) f[i] = -1;
			for (int i = 0; i < 3; i++) if (a.nHeroUID[i] == nUid) a.nHeroUID[i] = 0;
		}

		/// <summary>The soul stones a decomposed card gives (hero_enhance: soul_stone_id, decomposeN).</summary>
		static Item Decompose(ServerState st, Account a, Card c)
		{
			var row = Tables.Find("hero_enhance", "grade", HeroGrade(c.nHeroID));
			RemoveCard(a, c.nUid);
			return st.AddItem(a, row.N("soul_stone_id"), Math.Max(1, row.N("decompose" + c.nGrade)));
		}

		static J Formation(ServerState st, Account a, Dictionary<int, int[]> dic, int nIndex, int nSlot, int nCard)
		{
			if (!dic.TryGetValue(nIndex, out int[] f) || nSlot < 1 || nSlot > 12) return Fail(Err.REFUSED);
			int nOther = Array.IndexOf(f, nCard);
			if (nCard > 0 && nOther >= 0) f[nOther] = f[nSlot - 1];
			f[nSlot - 1] = nCard > 0 ? nCard : -1;
			var cards = a.dicCard.TryGetValue(nCard, out Card c) ? new List<J> { CardJson(c) } : new List<J>();
			return Ok().Set("hero_formation_data", FormationJson(a, nIndex, f)).Set("card_count", cards.Count).Set("hero_card_data", cards);
		}

		static J FormationReset(Account a, Dictionary<int, int[]> dic, int nIndex)
		{
			if (!dic.TryGetValue(nIndex, out int[] f)) return Fail(Err.REFUSED);
			Array.Fill(f, -1);
			return Ok().Set("hero_formation_data", FormationJson(a, nIndex, f));
		}

		static J FormationList(Account a, Dictionary<int, int[]> dic) => Ok().Set("formation_count", dic.Count).Set("hero_formation_data", dic.Select(kv => FormationJson(a, kv.Key, kv.Value)).ToList());

		public static void AddGame(GameServer g)
		{
			ServerState st = g.State;

			#region hero_card and hero_item
			g.Add("hero_card/user_card_list_get", U((r, a) => Ok().Set("card_count", a.dicCard.Count).Set("hero_card_data", a.dicCard.Values.Select(CardJson).ToList())));
			g.Add("hero_card/random_card_buy", U((r, a) => Ok().Set("hero_card_data", CardJson(st.AddCard(a, st.PickHero(0)))).Set("hero_user_data", st.User(a))));
			g.Add("hero_card/enhance", U((r, a) =>
			{
				if (!a.dicCard.TryGetValue(r.N(2), out Card c) || c.nGrade >= 5) return Fail(Err.REFUSED);
				int nGrade = HeroGrade(c.nHeroID), nElement = Tables.Find("hero", "hero_id", c.nHeroID).N("element");
				var en = Tables.Find("hero_enhance", "grade", nGrade);
				var stone = Tables.Find("enhance_elementalstone", x => x.N("grade") == nGrade && x.N("element") == nElement && x.N("enhance_level") == c.nGrade);
				var need = new List<int[]> { new[] { en.N("soul_stone_id"), en.N("stone" + c.nGrade) } };
				for (int i = 1; i <= 3; i++) need.Add(new[] { stone.N("stone" + i), stone.N("count" + i) });
				var changed = new List<Item>();
				if (st.Gold(a, 50) < en.N("gold" + c.nGrade) || !TakeAll(st, a, need, changed)) return Fail(Err.REFUSED);
				st.Spend(a, 50, en.N("gold" + c.nGrade));
				c.nGrade++;
				var left = changed.Where(x => x.nCount > 0).Distinct().ToList();
				return st.Lists(Ok(), a, new[] { c }, left).Set("material_item_uid_list", string.Join(";", changed.Where(x => x.nCount == 0).Select(x => x.nUid).Distinct()));
			}));
			g.Add("hero_card/compose", U((r, a) =>
			{
				if (!a.dicCard.TryGetValue(r.N(2), out Card c) || !a.dicCard.ContainsKey(r.N(3)) || r.N(2) == r.N(3)) return Fail(Err.REFUSED);
				if (!st.Spend(a, 50, Tables.Find("hero_enhance", "grade", HeroGrade(c.nHeroID)).N("compose_gold"))) return Fail(Err.REFUSED);
				RemoveCard(a, r.N(3));
				c.nCompose++;
				return st.Lists(Ok(), a, new[] { c }, new Item[0]).Set("material_card_uid", r.N(3));
			}));
			g.Add("hero_card/decompose", U((r, a) => a.dicCard.TryGetValue(r.N(2), out Card c)
				? Ok().Set("decompose_card_uid", c.nUid).Set("hero_item_data", ItemJson(Decompose(st, a, c))).Set("hero_user_data", st.User(a)) : Fail(Err.REFUSED)));
			g.Add("hero_card/batch_decompose", U((r, a) =>
			{
				var cards = UidList(r.S(2)).Where(a.dicCard.ContainsKey).Select(n => a.dicCard[n]).ToList();
				var items = cards.Select(c => Decompose(st, a, c)).Distinct().ToList();
				return st.Lists(Ok(), a, new Card[0], items).Set("decompose_card_uid_list", string.Join(";", cards.Select(c => c.nUid)));
			}));
			g.Add("hero_card/mix", U((r, a) =>
			{
				var cards = UidList(r.S(2)).Where(a.dicCard.ContainsKey).Select(n => a.dicCard[n]).ToList();
				if (cards.Count == 0) return Fail(Err.REFUSED);
				int nGrade = Math.Min(5, cards.Max(c => HeroGrade(c.nHeroID)) + 1);
				foreach (Card c in cards) RemoveCard(a, c.nUid);
				return st.Grant(Ok().Set("mix_card_uid_list", string.Join(";", cards.Select(c => c.nUid))), a, new[] { new[] { 1, st.PickHero(nGrade), 0 } });
			}));
			g.Add("hero_card/upgrade_equipitem", U((r, a) =>
			{
				int nSlot = r.N(3) - 1;
				var row = Tables.Find("item", "item_id", r.N(4));
				if (!a.dicCard.TryGetValue(r.N(2), out Card c) || nSlot < 0 || nSlot > 5 || row.N("upgrade_item") == 0) return Fail(Err.REFUSED);
				var changed = new List<Item>();
				if (st.Gold(a, 50) < row.N("upgrade_gold") || !TakeAll(st, a, new List<int[]> { new[] { row.N("material_id"), row.N("material_count") } }, changed)) return Fail(Err.REFUSED);
				st.Spend(a, 50, row.N("upgrade_gold"));
				c.nItemID[nSlot] = row.N("upgrade_item");
				var left = changed.Where(x => x.nCount > 0).ToList();
				return st.Lists(Ok(), a, new[] { c }, left).Set("material_item_uid", changed.Count > 0 ? changed[0].nUid : 0);
			}));
			g.Add("hero_item/hero_item_list_get", U((r, a) => Ok().Set("hero_item_count", a.dicItem.Count).Set("hero_item_data", a.dicItem.Values.Select(ItemJson).ToList())));
			g.Add("hero_item/hero_item_sell", U((r, a) =>
			{
				if (!a.dicItem.TryGetValue(r.N(2), out Item it) || r.N(3) < 1 || r.N(3) > it.nCount) return Fail(Err.REFUSED);
				it.nCount -= r.N(3);
				if (it.nCount == 0) a.dicItem.Remove(it.nUid);
				a.nGold += Tables.Find("item", "item_id", it.nItemID).N("price") * r.N(3);
				return Ok().Set("hero_user_data", st.User(a));
			}));
			#endregion

			#region hero_stage, hero_advent, hero_battle
			g.Add("hero_stage/stage_get", U((r, a) =>
			{
				var list = a.dicStage.Values.Where(s => s.nScenarioID == r.N(2)).Select(st.StageJson).ToList();
				return Ok().Set("stage_count", list.Count).Set("stage_data", list);
			}));
			g.Add("hero_stage/stage_scenario_get", U((r, a) =>
			{
				var list = a.dicStage.Values.GroupBy(s => s.nScenarioID).Select(x => new J().Set("clear_grade", x.Sum(s => s.nClearGrade)).Set("stage_scenario", x.Key)).ToList();
				return Ok().Set("stage_star_count", list.Count).Set("stage_star_data", list);
			}));
			g.Add("hero_stage/stage_clear", U((r, a) =>
			{
				int nStageID = r.N(2), nStar = r.N(3);
				var row = StageRow(nStageID);
				if (row == null || !st.Spend(a, 53, row.N("stamina"))) return Fail(Err.REFUSED);
				if (!a.dicStage.TryGetValue(nStageID, out Stage s)) a.dicStage[nStageID] = s = new Stage { nStageID = nStageID, nScenarioID = row.N("scenario_id") };
				var used = new List<Item>();
				if (r.N(5) == 1) st.TakeItem(a, Ids.SWEEP_ITEM, Math.Min(new[] { 0, 5, 2, 1 }[Math.Clamp(s.nClearGrade, 0, 3)], a.dicItem.Values.Where(x => x.nItemID == Ids.SWEEP_ITEM).Sum(x => x.nCount)), used);
				s.nClearCount++;
				s.nClearGrade = Math.Max(s.nClearGrade, nStar);
				if (s.nScenarioID == 1000 && row.N("stage_number") > a.nChallengeClear) { a.nChallengeClear = row.N("stage_number"); a.nChallengeDate = st.nNow; }
				a.nStageClears++;
				a.nMainQuestValue++;
				int nFriend = r.N(4) > 0 ? 10 : 0;
				st.AddExp(a, row.N("reward_exp"));
				a.nGold += row.N("reward_gold");
				a.nFriendShip += nFriend;
				var drop = Tables.Find("item_drop", "drop_id", row.N("drop_id"));
				J j = st.Grant(Ok(), a, drop == null ? new int[0][] : new[] { new[] { drop.N("type"), drop.N("id"), 1 } });
				var heroes = ((List<J>)j["reward_data"]).Where(x => (int)x["reward_goods_type"] == 1).Select(x => new J().Set("hero_share_id", x["reward_goods_value"])).ToList();
				var items = ((List<J>)j["reward_data"]).Where(x => (int)x["reward_goods_type"] == 2).Select(x => new J().Set("item_share_id", x["reward_goods_value"])).ToList();
				return j.Set("stage_data", st.StageJson(s)).Set("clear_data", new J().Set("stage_id", nStageID).Set("add_exp", row.N("reward_exp")).Set("add_silver", row.N("reward_gold"))
					.Set("current_clear_grade", nStar).Set("best_clear_grade", s.nClearGrade).Set("add_friendship", nFriend)
					.Set("drop_hero_count", heroes.Count).Set("reward_hero", heroes).Set("drop_item_count", items.Count).Set("reward_item", items));
			}));
			g.Add("hero_stage/stage_point_charge", U((r, a) =>
			{
				var row = StageRow(r.N(2));
				if (row == null) return Fail(Err.REFUSED);
				if (!a.dicStage.TryGetValue(r.N(2), out Stage s)) a.dicStage[r.N(2)] = s = new Stage { nStageID = r.N(2), nScenarioID = row.N("scenario_id") };
				int nPrice = Price(st, s.nRefill + 1).N("stage_point_price");
				if (!st.Spend(a, 54, nPrice)) return Fail(Err.REFUSED);
				s.nRefill++;
				s.nClearCount = 0;
				return Ok().Set("use_goods_type", 54).Set("use_goods_value", nPrice).Set("charge_point_value", row.N("limit")).Set("stage_data", st.StageJson(s)).Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_advent/advent_list", U((r, a) =>
			{
				int nLeft = 86400 - st.nNow % 86400;
				var list = Tables.Rows("advent").Select(x => new J().Set("advent_id", x.N("stage_id")).Set("advent_open_day", 0).Set("advent_open_time", 0)
					.Set("advent_close_day", 6).Set("advent_close_time", 24).Set("remain_hour", nLeft / 3600).Set("remain_minute", nLeft % 3600 / 60)).ToList();
				return Ok().Set("advent_count", list.Count).Set("advent_data", list);
			}));
			g.Add("hero_battle/friend_list", U((r, a) => st.Users(Ok(), a.listFriend.Select(st.Find).Where(o => o != null)
				.Concat(st.dicAccount.Values.Where(o => o != a && !a.listFriend.Contains(o.nUid) && o.nStartSet != 0)).Take(10))));
			#endregion

			#region hero_formation
			g.Add("hero_formation/user_formation_list_get", U((r, a) => FormationList(a, a.dicFormation)));
			g.Add("hero_formation/user_formation_set", U((r, a) => Formation(st, a, a.dicFormation, r.N(2), r.N(3), r.N(4))));
			g.Add("hero_formation/user_formation_reset", U((r, a) => FormationReset(a, a.dicFormation, r.N(2))));
			g.Add("hero_formation/user_league_formation_list_get", U((r, a) => FormationList(a, a.dicLeagueFormation)));
			g.Add("hero_formation/user_league_formation_set", U((r, a) => Formation(st, a, a.dicLeagueFormation, r.N(2), r.N(3), r.N(4))));
			g.Add("hero_formation/user_league_formation_reset", U((r, a) => FormationReset(a, a.dicLeagueFormation, r.N(2))));
			#endregion

			#region hero_challenge
			Func<List<Account>> ranking = () => st.dicAccount.Values.Where(o => o.nChallengeClear > 0 || o == st.Start).OrderByDescending(o => o.nChallengeClear).ThenBy(o => o.nChallengeDate).ThenBy(o => o.nUid).ToList();
			g.Add("hero_challenge/challenge_get", U((r, a) => Ok().Set("challenge_data", st.ChallengeJson(a, ranking().IndexOf(a) + 1))));
			g.Add("hero_challenge/ranking_list", U((r, a) =>
			{
				var all = ranking();
				var page = all.Skip(Math.Max(0, r.N(2) - 1) * 10).Take(10).Select(o => st.ChallengeJson(o, all.IndexOf(o) + 1)).ToList();
				return Ok().Set("page_index", r.N(2)).Set("total_ranking_count", all.Count).Set("challenge_data_count", page.Count).Set("challenge_data_list", page);
			}));
			g.Add("hero_challenge/challenge_add_quest_value", U((r, a) => Ok()));
			#endregion

			#region hero_league
			Func<List<Account>> league = () => st.dicAccount.Values.Where(o => o.tLeague != null).OrderBy(o => o.tLeague.nRanking).ToList();
			Func<J, IEnumerable<Account>, J> leagueList = (j, users) => { var l = users.Select(st.LeagueJson).ToList(); return j.Set("league_data_count", l.Count).Set("league_data_list", l); };
			Action<Account, string> setDeck = (a, str) => { var p = str.Split(';'); for (int i = 0; i < 9 && i < p.Length; i++) a.tLeague.nDeck[i] = int.TryParse(p[i], out int n) ? n : 0; };
			g.Add("hero_league/league_get", U((r, a) => st.Deck(Ok().Set("is_register", a.tLeague == null ? 0 : 1).Set("ranking_max", league().Count).Set("league_data", st.LeagueJson(a)), a)));
			g.Add("hero_league/league_register", U((r, a) =>
			{
				if (a.tLeague == null) a.tLeague = new League { nRanking = league().Count + 1, nRegister = st.nNow, nRewardDate = st.nNow + 7 * 86400 };
				a.tLeague.nTop = a.tLeague.nRanking;
				setDeck(a, r.S(2));
				return Ok().Set("league_data", st.LeagueJson(a));
			}));
			g.Add("hero_league/battle_list", U((r, a) => leagueList(Ok(), league().Where(o => o != a).Take(5))));
			g.Add("hero_league/battle_list_top", U((r, a) => leagueList(Ok(), league().Take(10))));
			g.Add("hero_league/deck_list", U((r, a) => st.Find(r.N(2)) is Account o ? st.Deck(Ok(), o) : Fail(Err.REFUSED)));
			g.Add("hero_league/battle_end", U((r, a) =>
			{
				Account o = st.Find(r.N(2));
				if (a.tLeague == null || o == null) return Fail(Err.REFUSED);
				a.tLeague.nRemain = Math.Max(0, a.tLeague.nRemain - 1);
				if (r.N(3) == 1 && o.tLeague != null && o.tLeague.nRanking < a.tLeague.nRanking) (a.tLeague.nRanking, o.tLeague.nRanking) = (o.tLeague.nRanking, a.tLeague.nRanking);
				a.tLeague.nTop = Math.Min(a.tLeague.nTop, a.tLeague.nRanking);
				setDeck(a, r.S(4));
				st.listLeagueLog.Add(new LeagueLog { nAttack = a.nUid, nDefense = o.nUid, nWin = r.N(3), nDate = st.nNow });
				return st.Grant(Ok().Set("battle_user_uid", o.nUid).Set("win_flag", r.N(3)).Set("league_data", st.LeagueJson(a)), a, new int[0][]);
			}));
			Func<J, IEnumerable<LeagueLog>, J> logs = (j, list) =>
			{
				var l = list.Reverse().Take(20).Select(x => new J().Set("attack_user_uid", x.nAttack).Set("defense_user_uid", x.nDefense).Set("win_flag", x.nWin).Set("register_date", x.nDate)
					.Set("win_count", st.listLeagueLog.Count(y => y.nAttack == x.nAttack && y.nWin == 1)).Set("lose_count", st.listLeagueLog.Count(y => y.nAttack == x.nAttack && y.nWin != 1))
					.Set("attack_google_nickname", st.Find(x.nAttack)?.strNick ?? "").Set("defense_google_nickname", st.Find(x.nDefense)?.strNick ?? "")).ToList();
				return j.Set("battle_log_data_count", l.Count).Set("battle_log_data_list", l);
			};
			g.Add("hero_league/battle_log_list", U((r, a) => logs(Ok(), st.listLeagueLog.Where(x => x.nAttack == a.nUid || x.nDefense == a.nUid))));
			g.Add("hero_league/battle_log_list_top", U((r, a) => logs(Ok(), st.listLeagueLog.Where(x => x.nWin == 1))));
			g.Add("hero_league/buy_point", U((r, a) =>
			{
				if (a.tLeague == null || !st.Spend(a, 54, Price(st, a.tLeague.nBuyCount + 1).N("league_point_price"))) return Fail(Err.REFUSED);
				a.tLeague.nBuyCount++;
				a.tLeague.nRemain += 3;
				return Ok().Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_league/rank_reward", U((r, a) =>
			{
				League l = a.tLeague;
				if (l == null || l.nRewardFlag == 1) return Fail(Err.REFUSED);
				int nRank = l.nLastRanking, nRate = l.nLastRankingMax == 0 ? 100 : nRank * 100 / l.nLastRankingMax;
				l.nRewardFlag = 1;
				return st.Grant(Ok(), a, RowGoods(Tables.Find("leaguerank", x => x.N("range_type") == 1 ? x.N("min") <= nRank && nRank <= x.N("max") : x.N("min") <= nRate && nRate <= x.N("max")) ?? Tables.Rows("leaguerank")[0]));
			}));
			#endregion
		}
	}
}
