/*
 * Tutorial and settings tests. Wait steps frames with short sleeps until a text shows or the
 * seconds run out, because tutorial typing and battles follow wall-clock time; Lobby sets the
 * start account's tutorial bits before login. The new-account test answers whichever tutorial
 * screen is showing until the lobby notice appears, then restarts the run to check that the
 * tutorial does not return. The settings test reads check states through Checks and the saved
 * config file, then restarts to see them kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class SettingsTutorialTests
{
	const string WELCOME = "Welcome, commander. Heroes are waiting for you.";

	static void TapAt(GameRun g, float x, float y, int nFrames = 10)
	{
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	/// <summary>Tutorial typing and battles follow the wall clock (DGGamePlayer.GetTickTime): frames run until the text shows.</summary>
	static bool Wait(GameRun g, string strText, double fSeconds = 20)
	{
		var sw = Stopwatch.StartNew();
		while (!g.Screen.Contains(strText) && sw.Elapsed.TotalSeconds < fSeconds)
		{
			g.Frames(3);
			Thread.Sleep(5);
		}
		// The screen is checked once more so a text that shows on the last frames still counts.
		return g.Screen.Contains(strText);
	}

	static GameRun Lobby(int nTutorial) => GameRun.Lobby(st => st.Start.nTutorial = nTutorial);

	[Fact]
	public void Tutorial_NewAccountTypesStepsSavesFirstNicknameAndDoesNotReturn()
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
			TapAt(g, 154, 394);
			TapAt(g, 1074, 394);
			g.Tap("Agree to All");
			var listTyped = new List<string>();
			var sw = Stopwatch.StartNew();
			// Lines starting text "Wel are gathered every frame; at least one must be a partial
			// welcome, which shows the text is typed out over time.
			while (!g.Screen.Contains(WELCOME) && sw.Elapsed.TotalSeconds < 10)
			{
				listTyped.AddRange(g.Screen.Split('\n').Where(s => s.StartsWith("text \"Wel")));
				g.Frames(1);
				Thread.Sleep(2);
			}
			Assert.Contains(listTyped, s => !s.Contains(WELCOME));
			Assert.NotNull(g.Find("Guide"));
			sw.Restart();
			bool bCancelled = false;
			// Reacts to the current screen until the Do not show today notice appears, for at most
			// 120 seconds. The nickname prompt is tested before the bare Choose button, and the
			// first Choose is cancelled once to check that cancelling sends no start_set request.
			while (g.Find("Do not show today") == null && sw.Elapsed.TotalSeconds < 120)
			{
				if (g.Find("Guide") != null)
				{
					// The sleep lets the wall-clock typing move on before the tap.
					Thread.Sleep(350);
					TapAt(g, 960, 700, 3);
				}
				else if (g.Find("Choose your nickname.") != null)
				{
					Assert.Contains("text \"player_", g.Screen);
					TapAt(g, 600, 500, 2);
					EngineHost.Type("Tutor1");
					g.Frames(3);
					g.Tap("Confirm");
				}
				else if (g.Find("Choose") != null && !bCancelled)
				{
					g.Tap("Cancel");
					bCancelled = true;
					Assert.Null(g.Find("Choose"));
					Assert.DoesNotContain(g.Requests, s => s.Contains("hero_user/start_set"));
				}
				else if (g.Find("Choose") != null)
				{
					g.Tap("Choose");
				}
				else if (g.Find("Choose Your Start Heroes") != null && g.Find("Hero Summoned") == null)
				{
					TapAt(g, 510, 700);
				}
				else if (g.Find("Hero Summoned") != null)
				{
					// The summon result waits over a second of wall time before the two taps.
					Thread.Sleep(1100);
					g.Frames(2);
					TapAt(g, 674, 150, 3);
					TapAt(g, 960, 150, 3);
				}
				g.Frames(3);
				Thread.Sleep(5);
			}
			Assert.True(bCancelled);
			Assert.NotNull(g.Find("Battle"));
			Assert.NotNull(g.Find("Hero Ash"));
			Assert.NotNull(g.Find("Tutor1"));
			Assert.Null(g.Find("Guide"));
			Account a = g.Server.State.Start;
			// Start set 101, tutorial bit 2 set, exactly one tutorial_update with path ending 1,
			// and a nickname change with path ending /99/Tutor1.
			Assert.Equal(101, a.nStartSet);
			Assert.NotEqual(0, a.nTutorial & 2);
			Assert.Single(g.Requests, s => s.Contains("hero_user/tutorial_update") && s.Contains("/1 -> ok"));
			Assert.Contains(g.Requests, s => s.Contains("hero_user/nickname_change") && s.Contains("/99/Tutor1 -> ok"));
			Assert.Empty(g.Errors);
			// After a restart and sign-in there is no guide, no hero choice and no nickname
			// prompt, the name is kept, and still only one tutorial_update has been sent.
			g.Start();
			Assert.True(g.Until("Red_signin_Long_hover_44dp"));
			g.Tap("Red_signin_Long_hover_44dp");
			Assert.True(g.Until("Battle"));
			g.Frames(30);
			Assert.Null(g.Find("Guide"));
			Assert.Null(g.Find("Choose Your Start Heroes"));
			Assert.NotNull(g.Find("Tutor1"));
			Assert.Null(g.Find("Choose your nickname."));
			Assert.Single(g.Requests, s => s.Contains("hero_user/tutorial_update"));
			Assert.Empty(g.Errors);
		}
	}

	/// <summary>
	/// With every done bit except bit 2, opening Heroes shows the guide; clearing it sends update 2
	/// and makes the account's bits equal TUTORIAL_DONE. With all bits done, no guide opens.
	/// </summary>
	[Theory]
	[InlineData(Ids.TUTORIAL_DONE & ~(1 << 2), true)]
	[InlineData(Ids.TUTORIAL_DONE, false)]
	public void Tutorial_ScreenHookOpensOnlyForUnclearedStep(int nTutorial, bool bOpens)
	{
		using (var g = Lobby(nTutorial))
		{
			g.Tap("Heroes");
			g.Frames(20);
			Assert.Equal(bOpens, g.Find("Guide") != null);
			if (bOpens)
			{
				Assert.True(Wait(g, "Guide"));
				Thread.Sleep(350);
				TapAt(g, 960, 700, 20);
				Assert.Null(g.Find("Guide"));
				Assert.Contains(g.Requests, s => s.Contains("hero_user/tutorial_update") && s.Contains("/2 -> ok"));
				Assert.Equal(Ids.TUTORIAL_DONE, g.Server.State.Start.nTutorial);
			}
			Assert.Empty(g.Errors);
		}
	}
	/// <summary>
	/// For each sprite named button_check_, takes the three letters after that 13-character prefix,
	/// such as act or dis, and joins them in screen order.
	/// </summary>
	static string Checks(GameRun g) => string.Join(",", g.Screen.Split('\n').Where(s => s.StartsWith("sprite \"button_check_")).Select(s => s.Split('"')[1].Substring(13, 3)));

	[Fact]
	public void Settings_SoundAndVibrateOffSurviveRestart()
	{
		using (var g = Lobby(Ids.TUTORIAL_DONE))
		{
			g.CloseNotices();
			TapAt(g, 1823, 1033);
			Assert.NotNull(g.Find("Vibration"));
			// Three pairs at start, with the first box of each active.
			Assert.Equal("act,dis,act,dis,act,dis", Checks(g));
			TapAt(g, 1192, 562, 5);
			TapAt(g, 1192, 432, 5);
			TapAt(g, 1192, 432, 5);
			// After these taps the second and third pairs are flipped, and config.txt records
			// sound=0 and vibrate=0.
			Assert.Equal("act,dis,dis,act,dis,act", Checks(g));
			string strConfig = System.IO.File.ReadAllText(System.IO.Path.Combine(g.DataDir, "config.txt"));
			Assert.Contains("sound=0", strConfig);
			Assert.Contains("vibrate=0", strConfig);
			Assert.Contains("language=0", strConfig);
			Assert.Empty(g.Errors);
			g.Start();
			Assert.True(g.Until("Red_signin_Long_hover_44dp"));
			g.Tap("Red_signin_Long_hover_44dp");
			Assert.True(g.Until("Battle"));
			g.Frames(30);
			Assert.Null(g.Find("Skip"));
			g.CloseNotices();
			TapAt(g, 1823, 1033);
			// The same states read back after the restart.
			Assert.Equal("act,dis,dis,act,dis,act", Checks(g));
			Assert.Empty(g.Errors);
		}
	}
}
