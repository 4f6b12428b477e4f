/*
 * UI tests for the league screen and the formation editor, each starting from a logged-in lobby
 * that the local Lobby helper builds, with an optional edit to the start account first. Each test
 * acts through named taps, raw screen taps, drags and frame steps on a GameRun. It then checks the
 * screen dump, the request log and, in places, the server's account state. One test writes to
 * server state mid-run and reopens the screen to see the new value, and every test ends by
 * asserting that no errors were recorded.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class LeagueFormationTests
{
	/// <summary>
	/// The callback gets the start account from the server state before login, so a test can set
	/// values such as ruby; the null-conditional call leaves the account untouched when no callback
	/// is given.
	/// </summary>
	static GameRun Lobby(System.Action<Account> xBefore = null) => GameRun.Lobby(st => xBefore?.Invoke(st.Start));

	/// <summary>
	/// Taps a raw screen point, then steps nFrames frames (30 unless given) so the response has
	/// rendered before the next assertion reads the screen.
	/// </summary>
	static void TapAt(GameRun g, float x, float y, int nFrames = 30)
	{
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	/// <summary>
	/// Wrapping the route in "] " and a trailing space means a route only matches whole, not as the
	/// prefix of a longer route in the same log line.
	/// </summary>
	static int Count(GameRun g, string strRoute) => g.Requests.Count(s => s.Contains("] " + strRoute + " "));

	/// <summary>
	/// The trailing space in the pattern stops x or y from matching a longer number, for example 70
	/// matching 700.
	/// </summary>
	static bool Grid(GameRun g, int nHero, int x, int y) => g.Screen.Contains($"sprite \"thumb_hero_{nHero}\" {x} {y} ");

	[Fact]
	public void League_RegisterFightRankRewardBuyPoints()
	{
		using (var g = Lobby())
		{
			g.Tap("League");
			Assert.True(g.Until("Corin"), g.Screen);
			// The register call must carry the path segment 1;2;3 followed by six zeros.
			Assert.Contains(g.Requests, s => s.Contains("hero_league/league_register") && s.Contains("/1;2;3;0;0;0;0;0;0;"));
			Assert.Contains("4Grade", g.Screen);
			Assert.Contains("5/10", g.Screen);

			g.Tap("Challenge");
			Assert.True(g.Until("League Arena"), g.Screen);
			g.Tap("Play");
			// The battle follows real time, so this loop steps frames and sleeps until the result
			// screen shows, giving up after 90 seconds; the assertions after it then fail with the
			// screen as their message.
			var xWatch = Stopwatch.StartNew();
			while (!g.Screen.Contains("Last Season") && xWatch.Elapsed.TotalSeconds < 90)
			{
				g.Frames(10);
				Thread.Sleep(20);
			}
			Assert.Contains("This Season", g.Screen);
			// Exactly one battle end request is allowed, so the frame stepping above must not
			// report the battle twice.
			Assert.Equal(1, Count(g, "hero_league/battle_end"));
			g.Tap("Back");
			Assert.True(g.Until("Corin님에게 도전하여"), g.Screen);
			// The challenge count drops from 5/10 to 4/10 after one fight.
			Assert.Contains("4/10", g.Screen);
			g.Frames(30);

			g.Tap("Top Ranking");
			Assert.True(g.Until("StandInPlayer"), g.Screen);
			g.Tap("button_close_normal");

			Assert.Contains("Rank Reward ( 0Grade / 0 )", g.Screen);
			g.Tap("Claim");
			Assert.True(g.Until("No reward yet"), g.Screen);
			Assert.Contains("text \"520\"", g.Screen);
			Assert.Contains("text \"12,000\"", g.Screen);
			g.Frames(30);
			g.Tap("Get");
			TapAt(g, 962, 847);
			// The buy dialog shows price 20, 3 points and 0 of 6 purchases used.
			Assert.Contains(@"Price: 20\nLeague points: 3\nPurchases today: 0/6", g.Screen);
			g.Tap("Buy");
			// Buying adds 3 points to 4/10 to give 7/10, and the shown 520 drops by the price of
			// 20 to 500.
			Assert.True(g.Until("7/10"), g.Screen);
			Assert.Contains("text \"500\"", g.Screen);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void League_BuyPoints_TooLittleRubyOrNoneLeftOpensNoticeOnly()
	{
		// With ruby set to 10, below the price of 20, Buy must stop at the notice.
		using (var g = Lobby(a => a.nRuby = 10))
		{
			g.Tap("League");
			Assert.True(g.Until("Corin"), g.Screen);
			TapAt(g, 962, 847);
			g.Tap("Buy");
			Assert.Contains("Not enough ruby.", g.Screen);
			g.Tap("Close");
			// Setting the server's purchase count to 6, the cap shown in the dialog, then
			// reopening the league screen checks the sold-out branch.
			g.Server.State.Start.tLeague.nBuyCount = 6;
			g.Tap("button_back_normal");
			g.Tap("League");
			Assert.True(g.Until("Corin"), g.Screen);
			TapAt(g, 962, 847);
			Assert.Contains("No more league point purchases today.", g.Screen);
			// Neither refused purchase may send a buy request.
			Assert.Equal(0, Count(g, "hero_league/buy_point"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Formation_SetDragSwitchReopenReset()
	{
		using (var g = Lobby())
		{
			g.Tap("Formation");
			Assert.True(g.Until("1 / 3"), g.Screen);
			Assert.Contains("2개 적용중", g.Screen);
			// Selects a grid slot and then a hero from the list before tapping the swap button.
			TapAt(g, 500, 505, 10);
			TapAt(g, 1790, 595, 10);
			g.Tap("교체");
			Assert.True(g.Until("Trio Team"), g.Screen);
			Assert.True(Grid(g, 1201, 430, 450));
			// Drags the hero at the second-row slot up to the first row; the grid checks then
			// expect 1101 to sit at 70,450 and no longer at 430,680.
			EngineHost.Drag(500, 735, 140, 505);
			g.Frames(60);
			Assert.True(Grid(g, 1101, 70, 450));
			Assert.False(Grid(g, 1101, 430, 680));
			// After this tap the pager reads 2 / 3 and the applied count 0; reopening shows page 1
			// again with all three placements kept.
			TapAt(g, 512, 902);
			Assert.Contains("2 / 3", g.Screen);
			Assert.Contains("0개 적용중", g.Screen);
			g.Tap("button_back_normal");
			g.Tap("Formation");
			Assert.True(g.Until("1 / 3"), g.Screen);
			Assert.True(Grid(g, 1201, 430, 450) && Grid(g, 1101, 70, 450) && Grid(g, 1102, 250, 680));
			Assert.Contains("3개 적용중", g.Screen);
			Assert.Contains("text \"4805\"", g.Screen);
			// The reset tap clears the applied count and 1102's placement and sends exactly one
			// reset request.
			TapAt(g, 546, 104);
			Assert.Contains("0개 적용중", g.Screen);
			Assert.False(Grid(g, 1102, 250, 680));
			Assert.Equal(1, Count(g, "hero_formation/user_formation_reset"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Formation_OffGridDropAndEmptyResetSendNothing_LeagueFormationUsedInBattle()
	{
		using (var g = Lobby())
		{
			g.Tap("Formation");
			Assert.True(g.Until("1 / 3"), g.Screen);
			// A drop at 800,735, off the grid, leaves hero 1101 in its slot.
			EngineHost.Drag(500, 735, 800, 735);
			g.Frames(30);
			Assert.True(Grid(g, 1101, 430, 680));
			TapAt(g, 370, 944);
			// The pager reads 1 / 1 on this page; a reset here, with nothing changed, must send
			// neither a set request nor a league reset request.
			Assert.Contains("1 / 1", g.Screen);
			TapAt(g, 546, 104);
			Assert.Equal(0, Count(g, "hero_formation/user_formation_set") + Count(g, "hero_formation/user_league_formation_reset"));
			TapAt(g, 140, 275, 10);
			TapAt(g, 1790, 595, 10);
			g.Tap("교체");
			g.Frames(30);
			Assert.True(Grid(g, 1201, 70, 220));
			g.Tap("button_back_normal");
			g.Tap("League");
			Assert.True(g.Until("Corin"), g.Screen);
			g.Tap("Challenge");
			// Challenging before a league formation is saved shows this prompt; the tap below
			// leads to a 1/1 view that lists Hero Eli.
			Assert.True(g.Until("Set a league formation first."), g.Screen);
			TapAt(g, 497, 1000);
			Assert.Contains("1/1", g.Screen);
			Assert.Contains("Hero Eli", g.Screen);
			Assert.Empty(g.Errors);
		}
	}
}
