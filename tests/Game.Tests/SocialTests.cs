/*
 * Friend, chat and messenger-friend tests run from a lobby GameRun. TypeInto finds the last empty
 * input field in the screen dump and taps its centre. Node searches a transform tree depth-first
 * for a component, and OpenKakaoTabs uses it with reflection to make two hidden UIFriendMain
 * buttons visible so the messenger boards can be reached. Tests check screen text, the request log
 * and server state, and they feed push messages in through GCM.DeliverMessage.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>Logs in past the first-user popup and closes the lobby's opening popups; tutorials are marked done.</summary>
	static GameRun Lobby() => GameRun.Lobby();

	static void TapAt(GameRun g, float x, float y, int nFrames = 30)
	{
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	static void TypeInto(GameRun g, string strText)
	{
		// Tokens 2 to 5 of the field line are parsed as x, y, width and height with invariant
		// culture, so a locale that uses comma decimals does not change the parse.
		string[] a = g.Screen.Split('\n').Last(s => s.StartsWith("field \"\"")).Split(' ');
		Rect r = new Rect(float.Parse(a[2], CultureInfo.InvariantCulture), float.Parse(a[3], CultureInfo.InvariantCulture), float.Parse(a[4], CultureInfo.InvariantCulture), float.Parse(a[5], CultureInfo.InvariantCulture));
		TapAt(g, r.x + r.width / 2, r.y + r.height / 2, 2);
		EngineHost.Type(strText);
		g.Frames(3);
	}

	/// <summary>
	/// Returns the component on t itself, or else the first match found by recursing into the
	/// children in order; returns null when the whole subtree has none.
	/// </summary>
	static T Node<T>(Transform t) where T : Component
	{
		T x = t.GetComponent<T>();
		for (int i = 0; x == null && i < t.childCount; i++)
		{
			x = Node<T>(t.GetChild(i));
		}
		return x;
	}

	[Fact]
	public void Friends_FindRequestConfirmSendRubyDelete()
	{
		using (var g = Lobby())
		{
			g.Tap("Friends");
			Assert.True(g.Until("Alder"));
			// Two friends at start; accepting Corin's request makes 3 / 30, and deleting Alder
			// brings it back to 2 / 30.
			Assert.Contains("\"2 / 30\"", g.Screen);
			Assert.Contains("text \"Tower 1F\" 460 854", g.Screen);
			g.Tap("Find Friends");
			TypeInto(g, "Dalia");
			g.Tap("Find");
			Assert.True(g.Until("Dalia"));
			TapAt(g, 1530, 810);
			Assert.True(g.Until("Requested"));
			g.Tap("Requests");
			Assert.True(g.Until("Corin"));
			TapAt(g, 1530, 810, 40);
			Assert.True(g.Until("\"3 / 30\""));
			g.Tap("My Friends");
			g.Frames(20);
			TapAt(g, 1530, 756, 40);
			// Sending ruby shows a timer starting 23:59:5 on the row and puts a message from
			// StandInPlayer in account 1000002's list.
			Assert.True(g.Until("23:59:5"));
			Assert.Contains(g.Server.State.Find(1000002).listMessage, m => m.strSender == "StandInPlayer");
			TapAt(g, 270, 720, 40);
			Assert.True(g.Until("\"2 / 30\""));
			Assert.DoesNotContain("\"Alder\"", g.Screen);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Friends_RequestPastLimit_ShowsFriendFullNotice()
	{
		using (var g = Lobby())
		{
			// Filling the list to FRIEND_LIMIT makes the request come back with -2055 and the
			// full-list notice, and the row is not marked Requested.
			for (int i = 0; i < Ids.FRIEND_LIMIT; i++)
			{
				g.Server.State.Start.listFriend.Add(900000 + i);
			}
			g.Tap("Friends");
			g.Frames(30);
			g.Tap("Find Friends");
			TypeInto(g, "Dalia");
			g.Tap("Find");
			Assert.True(g.Until("Dalia"));
			TapAt(g, 1530, 810);
			Assert.True(g.Until("The friend list is full."));
			Assert.Contains(g.Requests, s => s.Contains("request_user") && s.Contains("-2055"));
			Assert.DoesNotContain("Requested", g.Screen);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Chatting_SendShowsThroughPush_OtherPushOpensPopup()
	{
		using (var g = Lobby())
		{
			Assert.Equal("standin-gcm-registration-0001", g.Server.State.Start.strPushID);
			TapAt(g, 960, 930);
			Assert.True(g.Until("sprite_login_text_box"));
			TypeInto(g, "Hello there");
			g.Tap("button_lobby_chatting_send_active");
			g.Frames(5);
			Assert.Contains(g.Requests, s => s.Contains("hero_user/chatting_message") && s.Contains("Hello there -> ok"));
			// The input field is empty again after sending.
			Assert.Contains("field \"\"", g.Screen);
			// Chat text arrives URL-encoded in the push, so %20 shows as a space and %21 as !.
			GCM.DeliverMessage("hero_user/chatting_message;StandInPlayer;Hello%20there");
			g.Frames(3);
			Assert.Contains("Welcome! Be kind in chat.\\n[StandInPlayer] : Hello there\"", g.Screen);
			g.Tap("button_close_normal");
			GCM.DeliverMessage("hero_user/chatting_message;Alder;Hi%21");
			Assert.True(g.Until("[Alder] : Hi!"));
			// A push of another kind is shown in a popup as its raw text.
			GCM.DeliverMessage("event/notice;Maintenance tonight");
			Assert.True(g.Until("event/notice;Maintenance tonight"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Chatting_EmptyOrSingleSpace_IsNotSent()
	{
		using (var g = Lobby())
		{
			TapAt(g, 960, 930);
			Assert.True(g.Until("sprite_login_text_box"));
			Assert.NotNull(g.Find("button_lobby_chatting_send_disable"));
			// Neither tapping the disabled send button nor sending the typed input may produce a
			// chat request.
			g.Tap("button_lobby_chatting_send_disable");
			TypeInto(g, "/");
			g.Tap("button_lobby_chatting_send_active");
			g.Frames(5);
			Assert.DoesNotContain(g.Requests, s => s.Contains("chatting_message"));
			Assert.Empty(g.Errors);
		}
	}

	static void OpenKakaoTabs(GameRun g)
	{
		g.Tap("Friends");
		Assert.True(g.Until("Alder"));
		// The buttons are private instance fields; if one is renamed, GetField returns null and
		// the call on it throws, which fails the test.
		UIFriendMain x = Node<UIFriendMain>(((Component)MainApp.instance.scene).transform);
		foreach (string str in new[] { "m_btnkakaoFriend", "m_btnKakaoFriendInvitable" })
		{
			((GLUIButton)typeof(UIFriendMain).GetField(str, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x)).visible = true;
		}
		g.Frames(2);
	}

	/// <summary>The code hides both Messenger tabs (UIFriendMain.OnAwake); the test shows them to reach the boards.</summary>
	[Fact]
	public void Kakao_ListsGiveInviteAndRewards()
	{
		using (var g = Lobby())
		{
			OpenKakaoTabs(g);
			g.Tap("Messenger Friends");
			Assert.True(g.Until("Kakao Mina"));
			Assert.Contains("\"Kakao Joon\"", g.Screen);
			TapAt(g, 1566, 753, 20);
			g.Tap("Send Ruby");
			Assert.True(g.Until("Kakao Mina The gift message was sent."));
			g.Tap("OK");
			TapAt(g, 889, 645, 20);
			Assert.True(g.Until("Get"));
			TapAt(g, 960, 540, 20);
			g.Tap("Invite Friends");
			Assert.True(g.Until("Kakao Hana"));
			TapAt(g, 1566, 753, 20);
			Assert.True(g.Until("Kakao Hana Send an invitation?"));
			g.Tap("Invite");
			Assert.True(g.Until("OK"));
			g.Tap("OK");
			TapAt(g, 889, 645, 20);
			TapAt(g, 960, 540, 20);
			Assert.True(g.Until("Claimed"));
			g.Tap("button_close_normal");
			g.Frames(30);
			// The totals read 510 and 120 after the give and invite rewards.
			Assert.Contains("text \"510\" 965 1018", g.Screen);
			Assert.Contains("text \"120\" 1661 1018", g.Screen);
			// The route name is the last path segment of each log entry's second token. Routes
			// ending in _get or _list are dropped, leaving the four actions in the order they were
			// taken.
			Assert.Equal(new[] { "kakao_friend_give_message_send", "kakao_give_reward", "kakao_friend_invite_message_send", "kakao_invite_reward" },
				g.Requests.Select(s => s.Split(' ')[1].Split('/').Last()).Where(s => s.StartsWith("kakao_") && !s.EndsWith("_get") && !s.EndsWith("_list")));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Kakao_InviteAlreadyInvited_ShowsErrorPopup()
	{
		using (var g = Lobby())
		{
			// Marking the third messenger friend as already invited makes Invite show the error
			// popup instead of Invitation Sent.
			g.Server.State.Start.listKakao[2].nInviteCount = 1;
			OpenKakaoTabs(g);
			g.Tap("Invite Friends");
			Assert.True(g.Until("Kakao Hana"));
			TapAt(g, 1566, 753, 20);
			g.Tap("Invite");
			Assert.True(g.Until("초대 메시지를 이미 보낸 상대 입니다."));
			Assert.DoesNotContain("Invitation Sent", g.Screen);
			Assert.Empty(g.Errors);
		}
	}
}
