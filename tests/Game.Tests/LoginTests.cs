/*
 * Tests of startup loading, version checks, sign-in, new-account terms, nickname change and play
 * games sign-out, all driven through a GameRun. SignIn lets a test change the run before the
 * sign-in button is awaited and tapped, and Lobby goes through the shared lobby entry. Checks read
 * screen text, the request log, the run's output log and the server's accounts. One test moves a
 * table file aside and puts it back in a finally block, so later tests still find it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class LoginTests
{
	static GameRun SignIn(Action<GameRun> xBefore = null)
	{
		var g = new GameRun();
		xBefore?.Invoke(g);
		Assert.True(g.Until("Red_signin_Long_hover_44dp"));
		g.Tap("Red_signin_Long_hover_44dp");
		return g;
	}

	static GameRun Lobby() => GameRun.Lobby();

	static void TapAt(GameRun g, float x, float y, int nFrames = 10)
	{
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	static void TypeInto(GameRun g, string strText)
	{
		// Takes the last input-field line of the screen dump and uses its fourth- and
		// third-from-last tokens as x and y; tapping 5 past them lands inside the field before
		// typing.
		string[] a = g.Screen.Split('\n').Last(s => s.StartsWith("field ")).Split(' ');
		TapAt(g, float.Parse(a[a.Length - 4]) + 5, float.Parse(a[a.Length - 3]) + 5, 2);
		EngineHost.Type(strText);
		g.Frames(3);
	}

	[Fact]
	public void Startup_ShowsLoaderTipsThenLoginScreen()
	{
		using (var g = new GameRun())
		{
			var listSeen = new List<string>();
			// Collects one screen dump per frame for at most 20 frames, stopping once the sign-in
			// button shows; each loading tip must appear in one of them.
			for (int i = 0; i < 20 && g.Find("Red_signin_Long_hover_44dp") == null; i++)
			{
				listSeen.Add(g.Screen);
				g.Frames(1);
			}
			foreach (string str in new[] { "Loading texts...", "Loading game tables...", "Loading images...", "Preparing sounds...", "Almost ready..." })
			{
				Assert.Contains(listSeen, s => s.Contains("\"" + str + "\""));
			}
			g.Frames(3);
			Assert.NotNull(g.Find("BG_title"));
			Assert.NotNull(g.Find("sprite_title_1"));
			// Once the title shows, no loading text may remain.
			Assert.DoesNotContain("Loading", g.Screen);
			Assert.Contains(g.Requests, s => s.Contains("hero_authentication/version_code"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Startup_MissingTableIsLoggedAndLoginStillOpens()
	{
		string strFile = Path.Combine(AppContext.BaseDirectory, "Resources", "Database", "calnetra_daily.txt");
		// The file is moved, not deleted, and the finally block moves it back even when an
		// assertion fails.
		File.Move(strFile, strFile + ".off");
		try
		{
			using (var g = new GameRun())
			{
				Assert.True(g.Until("Red_signin_Long_hover_44dp"));
				Assert.Contains(g.Errors, s => s.Contains("File Load Failed") && s.Contains("calnetra_daily"));
				// A missing table may only cause load-failure errors; any other error means the
				// gap broke something further on.
				Assert.True(g.Errors.All(s => s.Contains("File Load Failed")), string.Join("\n", g.Errors));
			}
		}
		finally
		{
			File.Move(strFile + ".off", strFile);
		}
	}

	[Theory]
	[InlineData("0.016", "Update")]
	[InlineData("0", "No new notices.")]
	public void VersionCheck_OtherVersionOpensItsPopup(string strVersion, string strText)
	{
		using (var g = new GameRun())
		{
			// Replaces the server's version route so it answers with the given version; each case
			// expects its own popup, and OK must both open a URL and quit.
			g.Server.Add("hero_authentication/version_code", r => ServerState.Ok().Set("version_code", strVersion));
			Assert.True(g.Until(strText));
			g.Tap("OK");
			Assert.Contains(g.Log, s => s.StartsWith("[OpenURL]"));
			Assert.Contains("[Quit]", g.Log);
		}
	}

	[Fact]
	public void GoogleLogin_OpensLobbyWithAccountValues()
	{
		using (var g = SignIn())
		{
			Assert.True(g.Until("Welcome"));
			Assert.Contains("[play games] signed in StandInPlayer", g.Log);
			Assert.Contains("Lv.5  VIP 1", g.Screen);
			g.Tap("Skip");
			Assert.True(g.Until("Battle"));
			foreach (string str in new[] { "StandInPlayer", "5", "50/38", "500", "10,000" })
			{
				Assert.NotNull(g.Find(str));
			}
			// The login request must succeed for account 1000001.
			Assert.Contains(g.Requests, s => s.Contains("hero_authentication/login") && s.Contains("ok user=1000001"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void GoogleLogin_UnknownAccountShowsNoAccountPopup()
	{
		// With the start account's id changed, the login finds no account: the popup shows, the
		// sign-in button stays and the lobby never opens.
		using (var g = SignIn(x => x.Server.State.Start.strGoogleID = "someone-else"))
		{
			Assert.True(g.Until("This account does not exist."));
			Assert.NotNull(g.Find("Red_signin_Long_hover_44dp"));
			Assert.Null(g.Find("Battle"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void NewAccount_TermsThenTutorial()
	{
		using (var g = SignIn())
		{
			Assert.True(g.Until("Start"));
			g.Tap("Start");
			Assert.True(g.Until("New Account"));
			g.Tap("New Account");
			Assert.True(g.Until("Agree to All"));
			g.Tap("Agree to All");
			Assert.NotNull(g.Find("Terms of Service"));
			// The first Agree to All tap leaves the terms shown; ticking both boxes and tapping it
			// again moves on to the tutorial.
			TapAt(g, 154, 394);
			TapAt(g, 1074, 394);
			g.Tap("Agree to All");
			Assert.True(g.Until("board_tutorial_talkbox"));
			Assert.NotNull(g.Find("Guide"));
			// Single throws unless exactly one account has this id; its start set is still 0 at
			// this point.
			Account a = g.Server.State.dicAccount.Values.Single(x => x.strGoogleID == "standin-player-1");
			Assert.Equal(0, a.nStartSet);
			Assert.Null(g.Find("Terms of Service"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Nickname_TakenNameShowsPopupOtherNameIsSet()
	{
		using (var g = Lobby())
		{
			// This corner tap opens the menu holding Nickname, Log Out and Coupon.
			TapAt(g, 1823, 1033);
			g.Tap("Nickname");
			TypeInto(g, "Alder");
			g.Tap("Change");
			g.Tap("Change");
			Assert.True(g.Until("This nickname is already in use."));
			// A taken name leaves the server's nick unchanged.
			Assert.Equal("StandInPlayer", g.Server.State.Start.strNick);
			TapAt(g, 960, 540, 30);
			// Typing 2 after the kept text gives Alder2.
			TypeInto(g, "2");
			g.Tap("Change");
			g.Tap("Change");
			Assert.True(g.Until("\"Alder2\""));
			Assert.NotNull(g.Find("400"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void PlayGames_AchievementOnQuestRewardThenSignOut()
	{
		using (var g = Lobby())
		{
			g.Tap("Story");
			Assert.True(g.Until("Claim"));
			g.Tap("Claim");
			// Claiming the story reward reports the achievement at 100 to play games.
			Assert.Contains("[play games] achievement achievement_1 = 100", g.Log);
			Assert.True(g.Until("520"));
			TapAt(g, 960, 540);
			g.Tap("Quests");
			g.Tap("button_mission_googleicon_normal");
			Assert.Contains("[play games]   achievement_1 100", g.Log);
			g.Tap("button_close_normal");
			TapAt(g, 1823, 1033);
			g.Tap("Log Out");
			g.Tap("Log Out");
			Assert.Contains("[play games] signed out", g.Log);
			Assert.Contains("[Quit]", g.Log);
			// After logging out, Social.localUser reports not authenticated.
			Assert.False(Social.localUser.authenticated);
			// The log size is saved so the check below only looks at lines written after sign-out,
			// where the achievement button must log nothing.
			int n = g.Log.Count;
			g.Tap("button_close_normal");
			g.Tap("Quests");
			g.Tap("button_mission_googleicon_normal");
			Assert.DoesNotContain(g.Log.Skip(n), s => s.StartsWith("[play games]"));
			Assert.Empty(g.Errors);
			// Start runs the game again; signing in once more gives a second sign-in line.
			g.Start();
			Assert.True(g.Until("Red_signin_Long_hover_44dp"));
			Assert.False(Social.localUser.authenticated);
			g.Tap("Red_signin_Long_hover_44dp");
			Assert.True(g.Until("Battle"));
			Assert.Equal(2, g.Log.Count(s => s == "[play games] signed in StandInPlayer"));
		}
	}
}
