// Stands in for the game's server: friend and Kakao friend routes.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServerStandIn.ServerState;

namespace GameServerStandIn
{
	public static partial class Routes
	{
		public static void AddSocial(GameServer g)
		{
			ServerState st = g.State;
			Func<Account, IEnumerable<int>, IEnumerable<Account>> accounts = (a, uids) => uids.Select(st.Find).Where(o => o != null).ToList();

			#region hero_friend
			g.Add("hero_friend/user_list", U((r, a) =>
			{
				var attend = a.listFriend.Where(n => a.dicAttend.ContainsKey(n) || a.dicSendRuby.ContainsKey(n)).Select(n => new J().Set("friend_user_uid", n)
					.Set("attend_datetime", a.dicAttend.TryGetValue(n, out int t) ? t : 0).Set("sendruby_datetime", a.dicSendRuby.TryGetValue(n, out int s) ? s : 0)).ToList();
				return st.Users(Ok(), accounts(a, a.listFriend)).Set("battle_attend_count", attend.Count).Set("battle_attend_data", attend);
			}));
			g.Add("hero_friend/confirm_list", U((r, a) => st.Users(Ok(), accounts(a, a.listRequest))));
			g.Add("hero_friend/find_user", U((r, a) =>
			{
				string str = r.S(2).Trim();
				return st.Users(Ok(), st.dicAccount.Values.Where(o => o != a && o.strNick != "" && o.strNick.IndexOf(str, StringComparison.OrdinalIgnoreCase) >= 0).Take(10));
			}));
			g.Add("hero_friend/request_user", U((r, a) =>
			{
				Account o = st.Find(r.N(2));
				if (o == null || o == a) return Fail(Err.REFUSED);
				if (a.listFriend.Count >= Ids.FRIEND_LIMIT) return Fail(Err.FRIEND_FULL);
				if (!a.listFriend.Contains(o.nUid) && !o.listRequest.Contains(a.nUid)) o.listRequest.Add(a.nUid);
				return Ok();
			}));
			g.Add("hero_friend/confirm_user", U((r, a) =>
			{
				Account o = st.Find(r.N(2));
				if (o == null || !a.listRequest.Contains(o.nUid)) return Fail(Err.REFUSED);
				if (r.N(3) == 1)
				{
					if (a.listFriend.Count >= Ids.FRIEND_LIMIT || o.listFriend.Count >= Ids.FRIEND_LIMIT) return Fail(Err.FRIEND_FULL);
					a.listFriend.Add(o.nUid);
					o.listFriend.Add(a.nUid);
				}
				a.listRequest.Remove(o.nUid);
				return Ok().Set("req_user_uid", o.nUid).Set("confirm_flag", r.N(3));
			}));
			g.Add("hero_friend/delete_user", U((r, a) =>
			{
				a.listFriend.Remove(r.N(2));
				st.Find(r.N(2))?.listFriend.Remove(a.nUid);
				return Ok().Set("delete_user_uid", r.N(2));
			}));
			g.Add("hero_friend/register_ready", U((r, a) =>
			{
				a.nReadyFriend = r.N(2);
				a.dicAttend[r.N(2)] = st.nNow;
				return Ok().Set("hero_user_data", st.User(a));
			}));
			g.Add("hero_friend/sendruby", U((r, a) =>
			{
				Account o = st.Find(r.N(2));
				if (o == null || !a.listFriend.Contains(o.nUid)) return Fail(Err.REFUSED);
				a.dicSendRuby[o.nUid] = st.nNow;
				st.AddMessage(o, a.strNick, "A gift from a friend", a.strNick + " sent you ruby.", 54, 1, 0);
				return Ok();
			}));
			#endregion

			#region Kakao friends
			Func<Req, Account, bool, J> kakaoList = (r, a, bRegistered) =>
			{
				var all = a.listKakao.Where(k => k.bRegistered == bRegistered).ToList();
				var page = all.Skip(Math.Max(0, r.N(3) - 1) * 10).Take(10).Select(k => new J().Set("profile_nickname", Crypto.Encrypt(k.strNickname, Crypto.KAKAO_KEY))
					.Set("profile_thumbnail_image", Crypto.Encrypt("", Crypto.KAKAO_KEY)).Set("uuid", Crypto.Encrypt(k.strUUID, Crypto.KAKAO_KEY))
					.Set("allowed_msg", true).Set("app_registered", k.bRegistered).Set("talk_os", "android")).ToList();
				return Ok().Set("kakao_registered_list", new J().Set("total_count", page.Count).Set("elements", page));
			};
			Func<KakaoFriend, J> give = k => new J().Set("friend_uuid", k.strUUID).Set("next_daily_give_count_reset_time", k.nGiveTime + 86400);
			Func<KakaoFriend, J> invite = k => new J().Set("friend_uuid", k.strUUID).Set("next_daily_give_count_reset_time", st.nNow + 86400).Set("invite_count", k.nInviteCount);
			Func<Req, Account, KakaoFriend> kakao = (r, a) => a.listKakao.Find(k => k.strUUID == r.S(3));
			g.Add("hero_friend/kakao_registered_list", U((r, a) => kakaoList(r, a, true)));
			g.Add("hero_friend/kakao_invitable_list", U((r, a) => kakaoList(r, a, false)));
			g.Add("hero_friend/kakao_friend_invite_message_send", U((r, a) =>
			{
				KakaoFriend k = kakao(r, a);
				if (k == null) return Fail(Err.REFUSED);
				if (k.nInviteCount > 0) return Fail(Err.KAKAO_INVITED).Set("kakao_invite_friend_data", invite(k));
				k.nInviteCount++;
				return Ok().Set("kakao_invite_friend_data", invite(k));
			}));
			g.Add("hero_friend/kakao_friend_give_message_send", U((r, a) =>
			{
				KakaoFriend k = kakao(r, a);
				if (k == null) return Fail(Err.REFUSED);
				if (k.nGiveTime > 0 && k.nGiveTime + 86400 > st.nNow) return Fail(Err.KAKAO_DAILY).Set("kakao_give_friend_data", give(k));
				k.nGiveTime = st.nNow;
				return Ok().Set("kakao_give_friend_data", give(k));
			}));
			g.Add("hero_friend/kakao_friend_give_message_get", U((r, a) =>
			{
				var list = a.listKakao.Where(k => k.nGiveTime > 0).Select(give).ToList();
				return Ok().Set("kakao_give_friend_count", list.Count).Set("kakao_give_friend_data", list);
			}));
			g.Add("hero_friend/kakao_friend_invite_message_get", U((r, a) =>
			{
				var list = a.listKakao.Where(k => k.nInviteCount > 0).Select(invite).ToList();
				return Ok().Set("kakao_invite_friend_count", list.Count).Set("kakao_invite_friend_data", list);
			}));
			Func<Account, int, bool, J> kakaoReward = (a, nID, bGive) =>
			{
				var row = Tables.Find("kakao", "id", nID);
				int nBit = 1 << row.N("number"), nFlag = bGive ? a.nKakaoGiveFlag : a.nKakaoInviteFlag;
				if (row == null || (nFlag & nBit) != 0) return Fail(Err.REFUSED);
				if (bGive) a.nKakaoGiveFlag |= nBit; else a.nKakaoInviteFlag |= nBit;
				return st.Grant(Ok(), a, RowGoods(row));
			};
			g.Add("hero_friend/kakao_give_reward", U((r, a) => kakaoReward(a, r.N(2), true)));
			g.Add("hero_friend/kakao_invite_reward", U((r, a) => kakaoReward(a, r.N(2), false)));
			#endregion
		}
	}
}
