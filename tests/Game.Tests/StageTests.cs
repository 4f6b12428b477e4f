using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class StageTests
{
	static GameRun Lobby(Action<GameServerStandIn.Account> xAccount = null, int nLevel = 5)
	{
		// The optional hook edits the account's start data before the run begins, and a null hook
		// is skipped by the ?. call, so callers can preset values such as stamina.
		var g = GameRun.Lobby(st => xAccount?.Invoke(st.Start), nLevel);
		g.Tap("Battle");
		Assert.True(g.Until("sprite_woldmap_scenario"));
		return g;
	}

	static void TapAt(GameRun g, float x, float y, int nFrames = 20)
	{
		// Used for elements with no label to tap; the frames that follow give the UI time to react
		// before the next check.
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	/// <summary>Battle timings follow the wall clock (DGGamePlayer.GetTickTime), so frames run until the result shows.</summary>
	static void Battle(GameRun g, string strEnd)
	{
		// Polls in batches of five frames until strEnd appears or 120 seconds pass; the 10 ms
		// sleeps let wall-clock battle timers advance between batches.
		var sw = Stopwatch.StartNew();
		while (!g.Screen.Contains(strEnd) && sw.Elapsed.TotalSeconds < 120)
		{
			g.Frames(5);
			Thread.Sleep(10);
		}
		// Extra frames let the result screen settle, and the assert then fails with the current
		// screen if the loop timed out.
		g.Frames(10);
		Assert.Contains(strEnd, g.Screen);
	}

	static void StartWithFriend(GameRun g)
	{
		g.Tap("Start");
		Assert.True(g.Until("Friend Team"));
		// Picks a friend slot by position; Play only appears after that choice.
		TapAt(g, 1530, 760);
		Assert.True(g.Until("Play"));
		g.Tap("Play");
	}

	[Fact]
	public void Scenario_PlayStageReadResultThenSweep()
	{
		using (var g = Lobby())
		{
			g.Tap("sprite_woldmap_scenario");
			Assert.True(g.Until("Green Plains"));
			g.Tap("scenario_101");
			Assert.True(g.Until("Green Plains\" 10"));
			TapAt(g, 512, 606);
			Assert.True(g.Until("Old Bridge"));
			Assert.Contains("\"3/3\"", g.Screen);
			StartWithFriend(g);
			Battle(g, "\"Retry\"");
			// The result is expected to show exactly three star sprites whose lines end in 84 84.
			Assert.Equal(3, g.Screen.Split('\n').Count(s => s.StartsWith("sprite \"sprite_star\" ") && s.EndsWith(" 84 84")));
			foreach (string str in new[] { "\"+25\"", "\"120\"", "\"Iron ...\"", "\"Next\"" })
			{
				Assert.Contains(str, g.Screen);
			}
			// The stage_clear call must be logged with this exact path suffix and an ok reply.
			Assert.Contains(g.Requests, s => s.Contains("hero_stage/stage_clear ") && s.Contains("/10102/3/1000002/0 -> ok"));
			g.Tap("Back");
			Assert.True(g.Until("\"10,120\""));
			Assert.Contains("\"45/38\"", g.Screen);
			// After returning, six star sprite lines are expected on the stage view.
			Assert.Equal(6, g.Screen.Split('\n').Count(s => s.StartsWith("sprite \"sprite_star\" ")));
			TapAt(g, 495, 606);
			Assert.True(g.Until("Sweep Tickets"));
			Assert.Contains("\"10/1\"", g.Screen);
			Assert.Contains("\"2/3\"", g.Screen);
			g.Tap("Sweep");
			Assert.True(g.Until("Sweep Again"));
			foreach (string str in new[] { "\"Sweep Result\"", "\"+25\"", "\"+120\"", "\"9\"", "\"40\"" })
			{
				Assert.Contains(str, g.Screen);
			}
			Assert.Contains(g.Requests, s => s.Contains("/10102/3/0/1 -> ok"));
			// Past the stage's reset time the result shows the full limit of entries again.
			g.Server.State.nNow -= 2 * 86400;
			g.Tap("Sweep Again");
			// The failure message is the whole screen, which makes a mismatch in positioned text
			// easier to read.
			Assert.True(g.Until("text \"8\" 1290 355"), g.Screen);
			Assert.Contains("text \"3\" 730 355", g.Screen);
			Assert.Empty(g.Errors);
			g.Frames(10);
		}
	}

	[Fact]
	public void StageReady_TooLittleStaminaOpensStaminaShopAndSendsNoStageRequest()
	{
		// Stamina is set to 2 before the run starts, so Start cannot enter the stage.
		using (var g = Lobby(a => a.nStamina = 2))
		{
			g.Tap("sprite_woldmap_scenario");
			Assert.True(g.Until("Green Plains"));
			g.Tap("scenario_101");
			Assert.True(g.Until("Green Plains\" 10"));
			TapAt(g, 512, 606);
			Assert.True(g.Until("Old Bridge"));
			// Snapshot of the request count, so later checks cover only requests sent after Start.
			int n = g.Requests.Count;
			g.Tap("Start");
			Assert.True(g.Until("Buy Stamina"));
			g.Frames(10);
			Assert.DoesNotContain("Friend Team", g.Screen);
			// An unchanged count shows that Start sent no request while the shop opened.
			Assert.Equal(n, g.Requests.Count);
			g.Tap("Buy");
			Assert.True(g.Until("\"40/38\""));
			Assert.Contains(g.Requests.Skip(n), s => s.Contains("stamina"));
			Assert.DoesNotContain(g.Requests.Skip(n), s => s.Contains("stage_clear") || s.Contains("hero_battle/"));
			Assert.Empty(g.Errors);
			g.Frames(10);
		}
	}

	[Fact]
	public void Advent_LockedBelowLevel20ThenListAndPlayToResult()
	{
		using (var g = Lobby())
		{
			// At level 5 the disabled advent sprite must send no advent request and open no raid
			// list.
			g.Tap("sprite_woldmap_advent_disable");
			g.Frames(20);
			Assert.DoesNotContain(g.Requests, s => s.Contains("hero_advent/"));
			Assert.Null(g.Find("Dana Raid"));
			g.Frames(10);
		}
		using (var g = Lobby(null, 20))
		{
			g.Tap("sprite_woldmap_dungeon");
			g.Frames(30);
			g.Tap("button_back_normal");
			Assert.True(g.Until("sprite_woldmap_advent"));
			g.Tap("sprite_woldmap_advent");
			Assert.True(g.Until("Dana Raid"));
			Assert.Contains(g.Requests, s => s.Contains("hero_advent/advent_list") && s.Contains("-> ok"));
			g.Tap("Play");
			Assert.True(g.Until("Start"));
			StartWithFriend(g);
			Battle(g, "sprite_result_success");
			Assert.Contains(g.Requests, s => s.Contains("hero_stage/stage_clear ") && s.Contains("-> ok"));
			Assert.Empty(g.Errors);
			g.Frames(10);
		}
	}

	[Fact]
	public void Dungeon_StartLevelSettingOpensDungeonAndPlaysStageToResult()
	{
		using (var g = Lobby(null, 20))
		{
			g.Tap("sprite_woldmap_dungeon");
			Assert.True(g.Until("Stone Dungeon"));
			g.Tap("Play");
			Assert.True(g.Until("Start"));
			StartWithFriend(g);
			Battle(g, "sprite_result_success");
			Assert.Contains(g.Requests, s => s.Contains("hero_stage/stage_clear ") && s.Contains("/5002/3/1000002/0 -> ok"));
			g.Tap("Back");
			Assert.True(g.Until("\"10,300\""));
			Assert.Contains("\"42/68\"", g.Screen);
			Assert.Empty(g.Errors);
			g.Frames(10);
		}
	}

	[Fact]
	public void Challenge_FloorRankingAndPlayFloorRaisesCleared()
	{
		using (var g = Lobby(null, 10))
		{
			g.Tap("sprite_woldmap_challenge");
			Assert.True(g.Until("Tower 4F"));
			Assert.Contains("\"1층\"", g.Screen);
			// Tapping the disabled left arrow must not send another ranking_list request, so the
			// count is compared before and after.
			int n = g.Requests.Count(s => s.Contains("hero_challenge/ranking_list"));
			g.Tap("button_challenge_list_left_disable");
			g.Frames(10);
			Assert.Equal(n, g.Requests.Count(s => s.Contains("hero_challenge/ranking_list")));
			g.Tap("button_orange_2_normal");
			Assert.True(g.Until("Start"));
			StartWithFriend(g);
			Battle(g, "sprite_result_success");
			Assert.Contains("\"Tower Floor 1\"", g.Screen);
			// The win must raise the server's challenge clear count to 1.
			Assert.Equal(1, g.Server.State.Start.nChallengeClear);
			g.Tap("Back");
			Assert.True(g.Until("\"2층\""));
			Assert.Empty(g.Errors);
			g.Frames(10);
		}
	}
}
