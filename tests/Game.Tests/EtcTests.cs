/*
 * Plays the game end to end through GameRun, tapping items by their listed text or by raw screen
 * coordinates, then checking the screen listing, the log, the test server's request log and its
 * account state. Login repeats the sign-in path of GameRun.Lobby but leaves the opening notices
 * open, so the notice-board test can inspect News before CloseNotices runs. Two tests call Start
 * to run the game again against the same server and check what carries over.
 */
using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class EtcTests
{
	/// <summary>
	/// EngineHost.Tap queues a Began and an Ended touch that are taken one per frame, so nFrames
	/// must be at least 2 for the tap to finish.
	/// </summary>
	static void TapAt(GameRun g, float x, float y, int nFrames = 20)
	{
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	static void Login(GameRun g)
	{
		Assert.True(g.Until("Red_signin_Long_hover_44dp"));
		g.Tap("Red_signin_Long_hover_44dp");
		// Polls one frame at a time for either the first-login Skip prompt or the lobby's Battle
		// button, for at most 300 frames; whichever shows decides whether Skip is tapped.
		for (int i = 0; i < 300 && g.Find("Skip") == null && g.Find("Battle") == null; i++)
		{
			g.Frames(1);
		}
		if (g.Find("Skip") != null)
		{
			g.Tap("Skip");
		}
		Assert.True(g.Until("Battle"));
		g.Frames(30);
	}

	[Fact]
	public void Etc_NoticeBoardBannerThenSweepReviewLaterSendsFlag()
	{
		using (var g = new GameRun())
		{
			Account a = g.Server.State.Start;
			a.nTutorial = 0x7FFFFFFF;
			a.nStageClears = 10;
			foreach (int n in new[] { 10101, 10102 })
			{
				a.dicStage[n] = new Stage { nStageID = n, nScenarioID = 101, nClearCount = 1, nClearGrade = 3 };
			}
			Login(g);
			Assert.NotNull(g.Find("News"));
			Assert.Equal(4, g.Screen.Split('\n').Count(s => s.StartsWith("sprite \"sprite_notice_baner_")));
			TapAt(g, 1000, 700);
			Assert.Contains("[OpenURL] http://community.example/board?menu=7&type=list", g.Log);
			TapAt(g, 180, 130, 10);
			TapAt(g, 1830, 1000);
			Assert.Null(g.Find("News"));
			g.CloseNotices();
			g.Tap("Battle");
			Assert.True(g.Until("sprite_woldmap_scenario"));
			g.Tap("sprite_woldmap_scenario");
			Assert.True(g.Until("Green Plains"));
			g.Tap("scenario_101");
			g.Frames(30);
			TapAt(g, 495, 606);
			g.Tap("Sweep");
			Assert.True(g.Until("Sweep Again"));
			Assert.Null(g.Find("Later"));
			g.Tap("Sweep Again");
			Assert.True(g.Until("Enjoying the game? Please leave a review."));
			g.Tap("Later");
			g.Frames(20);
			Assert.Null(g.Find("Later"));
			// Assert.Single fails if review_update was sent twice or not at all, so tapping Later
			// must send it exactly once.
			Assert.Single(g.Requests, s => s.Contains("hero_user/review_update") && s.EndsWith("/2 -> ok user=1000001 lv5 stamina40 ruby500 gold10240"));
			Assert.Equal(2, a.nReview);
			Assert.Empty(g.Errors);
			// Start resets the engine and builds a new MainApp against the same server and data
			// folder; after this second login News must no longer show.
			g.Start();
			Login(g);
			Assert.Null(g.Find("News"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Store_SweepTicketsCountOnTheStageScreenAfterTheNextStart()
	{
		using (var g = GameRun.Lobby(st => st.Start.dicStage[10102] = new Stage { nStageID = 10102, nScenarioID = 101, nClearCount = 1, nClearGrade = 3 }))
		{
			g.Tap("Store");
			g.Frames(30);
			g.Tap("Goods");
			TapAt(g, 240, 135);
			g.Tap("Buy");
			Assert.True(g.Until("goods_type_97"), g.Screen);
			g.Start();
			Login(g);
			g.CloseNotices();
			g.Tap("Battle");
			Assert.True(g.Until("sprite_woldmap_scenario"));
			g.Tap("sprite_woldmap_scenario");
			Assert.True(g.Until("Green Plains"));
			g.Tap("scenario_101");
			g.Frames(30);
			TapAt(g, 495, 606);
			Assert.True(g.Until("Sweep Tickets"));
			Assert.Contains("\"15/1\"", g.Screen);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Friends_PickedBattleFriendWaitsTheVipCoolTime()
	{
		using (var g = GameRun.Lobby())
		{
			g.Tap("Friends");
			Assert.True(g.Until("Send Ruby"));
			g.Tap("Select");
			g.Frames(30);
			// Accepts 01:00:00 or any 00:59:ss, since the timer may tick down while the frames
			// run.
			Assert.Matches("\"(01:00:00|00:59:\\d\\d)\"", g.Screen);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Terms_AgreeWithOneBoxTickedDoesNothing()
	{
		using (var g = new GameRun())
		{
			Assert.True(g.Until("Red_signin_Long_hover_44dp"));
			g.Tap("Red_signin_Long_hover_44dp");
			Assert.True(g.Until("Start"));
			g.Tap("Start");
			Assert.True(g.Until("New Account"));
			g.Tap("New Account");
			Assert.True(g.Until("Agree to All"));
			Assert.Contains(g.Requests, s => s.Contains("hero_user/change_account"));
			TapAt(g, 154, 394);
			g.Tap("Agree to All");
			g.Frames(20);
			Assert.NotNull(g.Find("Agree to All"));
			TapAt(g, 1074, 394);
			g.Tap("Agree to All");
			g.Frames(20);
			Assert.Null(g.Find("Agree to All"));
			Assert.Empty(g.Errors);
		}
	}
}
