/*
 * Lobby tests that drive a GameRun through login, opening popups and tutorial talk boxes, then
 * check the goods bar, menu screens, stamina purchase, daily check-in and mail. The local Lobby
 * helper can edit server state, then signs in, skips the welcome screen, clears a talk box through
 * Guide and closes up to six popups. Assertions compare screen text, element rectangles and the
 * request log; three of the four tests end by requiring an empty error list.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// Logs in with the start account and closes the start popups and the lobby tutorial.
	static GameRun Lobby(Action<GameServerStandIn.ServerState> fnSetup = null)
	{
		var g = new GameRun();
		// Setup runs right after construction, before the sign-in button is awaited or tapped.
		fnSetup?.Invoke(g.Server.State);
		Assert.True(g.Until("Red_signin_Long_hover_44dp"));
		g.Tap("Red_signin_Long_hover_44dp");
		Assert.True(g.Until("Skip"));
		g.Tap("Skip");
		Guide(g);
		Assert.True(g.Until("News"));
		// Capped at six closes so a popup that keeps reappearing cannot stall the test; the frames
		// on each side let one popup go and the next show.
		for (int i = 0; i < 6 && g.Find("button_close_normal") != null; i++)
		{
			g.Frames(10);
			g.Tap("button_close_normal");
			g.Frames(10);
		}
		return g;
	}

	// Taps through a tutorial talk box if one shows.
	static void Guide(GameRun g)
	{
		// The second argument bounds the wait; when no talk box shows, the helper does nothing.
		if (g.Until("Guide", 60))
		{
			g.Frames(10);
			// A tap on an empty spot moves the talk box on.
			EngineHost.Tap(900, 200);
			g.Frames(30);
		}
	}

	/// <summary>
	/// Lines containing "Be kind" (the chat welcome text) are dropped so the lobby comparison below
	/// does not depend on them.
	/// </summary>
	static string[] Texts(GameRun g) => g.Screen.Split('\n').Where(s => s.StartsWith("text ") && !s.Contains("Be kind")).ToArray();

	/// <summary>
	/// Matches the route anywhere in a log entry.
	/// </summary>
	static int Count(GameRun g, string strRoute) => g.Requests.Count(s => s.Contains(strRoute));

	[Fact]
	public void Lobby_GoodsBar_Buttons_And_StaminaPurchase()
	{
		using (var g = Lobby())
		{
			// The stamina text starts at 50/38; buying below turns it into 88/38, and 500 drops to
			// 490.
			Assert.True(g.Until("50/38"));
			foreach (string str in new[] { "StandInPlayer", "5", "500", "10,000", "100" })
			{
				Assert.NotNull(g.Find(str));
			}
			string[] arrLobby = Texts(g);
			foreach (string str in new[] { "Battle", "Heroes", "Formation", "Store", "League", "Quests", "Daily", "Event", "Friends", "Notice", "button_lobby_etc_normal" })
			{
				g.Tap(str);
				g.Frames(30);
				Guide(g);
				// A screen closes with either a back or a close button; whichever is present is
				// tapped and must be gone afterwards.
				string strBack = g.Find("button_back_normal") != null ? "button_back_normal" : "button_close_normal";
				g.Tap(strBack);
				g.Frames(60);
				Assert.Null(g.Find(strBack));
				// The lobby's text lines must equal the snapshot taken before any menu opened,
				// with lines containing 리그 left out of both sides.
				Assert.Equal(arrLobby.Where(s => !s.Contains("리그")), Texts(g).Where(s => !s.Contains("리그")));
			}
			g.Tap("button_lobby_stamina_normal");
			Assert.True(g.Until("Buy Stamina"));
			g.Tap("Buy");
			Assert.True(g.Until("88/38"), g.Screen);
			Assert.NotNull(g.Find("490"));
			g.Frames(10);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void StaminaPurchase_WithoutRuby_TakesNeedRubyBranch()
	{
		// With ruby at 5 the purchase is refused: stamina stays 50/38 and no buy request is sent.
		using (var g = Lobby(st => st.Start.nRuby = 5))
		{
			g.Tap("button_lobby_stamina_normal");
			Assert.True(g.Until("Buy Stamina"));
			g.Tap("Buy");
			Assert.True(g.Until("Not Enough Ruby"));
			Assert.NotNull(g.Find("50/38"));
			Assert.Equal(0, Count(g, "user_stamina_buy"));
		}
	}

	[Fact]
	public void Daily_TakeTodaysReward()
	{
		using (var g = Lobby())
		{
			g.Tap("Daily");
			g.Frames(30);
			Guide(g);
			Assert.NotNull(g.Find("Check in every day to collect a reward."));
			// Value throws if no active cell is found; its rect, expected at x 300, gives the tap
			// point.
			Rect r = g.Find("sprite_daily_active").Value;
			Assert.Equal(300, r.x);
			// Counts 28 cells in the active or normal state.
			Assert.Equal(28, g.Screen.Split('\n').Count(s => s.Contains("\"sprite_daily_active\"") || s.Contains("\"button_daily_normal\"")));
			EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
			Assert.True(g.Until("Get"));
			Assert.NotNull(g.Find("1000"));
			EngineHost.Tap(960, 540);
			g.Frames(30);
			Assert.Null(g.Find("Get"));
			Assert.NotNull(g.Find("sprite_daily_dasable"));
			// A second tap on the claimed cell must neither open Get nor send a second reward
			// request.
			EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
			g.Frames(30);
			Assert.Equal(1, Count(g, "user_daily_check_reward"));
			Assert.Null(g.Find("Get"));
			g.Tap("button_close_normal");
			// 10,000 gold plus the 1000 reward gives 11,000.
			Assert.True(g.Until("11,000"));
			g.Frames(10);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Mailbox_ReadAndTakeReward()
	{
		// Adds one more message to the start account before login.
		using (var g = Lobby(st => st.AddMessage(st.Start, "StandInAdmin", "Maintenance", "Servers rest at dawn.", -1, 0, 0)))
		{
			Assert.True(g.Until("Notice"));
			// The badge at this rect reads 4 before any mail is taken and 3 after one reward is
			// claimed.
			Assert.Equal(new Rect(128, 850, 17, 34), g.Find("4"));
			g.Tap("Notice");
			Assert.True(g.Until("Gold pack"));
			g.Tap("Welcome gift");
			Assert.True(g.Until("Ruby for a good start."));
			g.Tap("Close");
			Assert.Null(g.Find("board_massege_letter"));
			g.Tap("Gold pack");
			Assert.True(g.Until("Gold for your heroes."));
			// This tap must not claim the reward: no message_reward request yet, and the list is
			// unchanged.
			EngineHost.Tap(1296, 735);
			g.Frames(30);
			Assert.Equal(0, Count(g, "message_reward"));
			Assert.NotNull(g.Find("Welcome gift"));
			g.Tap("Confirm");
			Assert.True(g.Until("Get"));
			Assert.NotNull(g.Find("5000"));
			EngineHost.Tap(960, 540);
			g.Frames(30);
			Assert.Null(g.Find("Gold pack"));
			Assert.NotNull(g.Find("Welcome gift"));
			g.Tap("Maintenance");
			Assert.True(g.Until("Servers rest at dawn."));
			g.Tap("Confirm");
			g.Frames(30);
			Assert.Null(g.Find("board_massege_letter"));
			Assert.NotNull(g.Find("Maintenance"));
			// Only the gold pack claim counts as a reward request; confirming Maintenance adds
			// none.
			Assert.Equal(1, Count(g, "message_reward"));
			g.Tap("button_close_normal");
			// 10,000 gold plus the 5000 from the gold pack gives 15,000.
			Assert.True(g.Until("15,000"));
			Assert.Equal(new Rect(128, 850, 17, 34), g.Find("3"));
			g.Frames(10);
			Assert.Empty(g.Errors);
		}
	}
}
