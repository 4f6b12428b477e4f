using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using GameServerStandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the game from its own start (MainApp on the engine stand-in) against a fresh server stand-in.</summary>
public sealed class GameRun : IDisposable
{
	public readonly GameServer Server;
	public readonly List<string> Log = new List<string>();
	public readonly List<string> Requests = new List<string>();
	static readonly Regex s_xItem = new Regex("^(\\w+) \"(.*)\" (-?[\\d.]+) (-?[\\d.]+) (-?[\\d.]+) (-?[\\d.]+)$");

	public GameRun(string strDataDir = null, int nLevel = 5)
	{
		Server = GameServer.Start(0, nLevel);
		Server.Log = s => { lock (Requests) Requests.Add(s); };
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
		DataDir = strDataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", DataDir);
		Start();
	}

	public string DataDir { get; }

	public void Start()
	{
		EngineHost.Reset();
		((System.Collections.IList)typeof(GLHttpRequest).GetField("s_pendingRequests", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		EngineHost.Log = s => Log.Add(s);
		new GameObject("MainApp").AddComponent<MainApp>();
		EngineHost.Frame();
	}

	/// <summary>A run signed in to the lobby: the server's setup, the login button, "Skip" where the first-login
	/// popup asks, and the lobby's opening popups closed; nLevel is the server's start level setting.</summary>
	public static GameRun Lobby(Action<ServerState> fnSetup = null, int nLevel = 5)
	{
		GameRun g = new GameRun(null, nLevel);
		g.Server.State.Start.nTutorial = 0x7FFFFFFF;
		fnSetup?.Invoke(g.Server.State);
		Xunit.Assert.True(g.Until("Red_signin_Long_hover_44dp"), g.Screen);
		g.Tap("Red_signin_Long_hover_44dp");
		for (int i = 0; i < 300 && g.Find("Skip") == null && g.Find("Battle") == null; i++)
		{
			g.Frames(1);
		}
		if (g.Find("Skip") != null)
		{
			g.Tap("Skip");
		}
		Xunit.Assert.True(g.Until("Battle"), g.Screen);
		g.Frames(30);
		g.CloseNotices();
		return g;
	}

	public void CloseNotices()
	{
		for (int i = 0; i < 5 && Find("button_close_normal") != null; i++)
		{
			Tap("button_close_normal");
			Frames(10);
		}
	}

	public string Screen => EngineHost.Screen();

	public IEnumerable<string> Errors => Log.Where(s => s.StartsWith("[error]"));

	public void Frames(int n) => EngineHost.Frames(n);

	/// <summary>Runs frames until the screen holds the text; true when it does.</summary>
	public bool Until(string strText, int nMaxFrames = 300)
	{
		for (int i = 0; i < nMaxFrames; i++)
		{
			if (Screen.Contains(strText))
			{
				return true;
			}
			EngineHost.Frame();
		}
		return Screen.Contains(strText);
	}

	/// <summary>Taps the centre of the top-most screen item whose text is exactly strText.</summary>
	public void Tap(string strText)
	{
		Rect r = Find(strText) ?? throw new InvalidOperationException("not on screen: " + strText + "\n" + Screen);
		EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
		EngineHost.Frames(3);
	}

	public Rect? Find(string strText)
	{
		Rect? r = null;
		foreach (string strLine in Screen.Split('\n'))
		{
			Match m = s_xItem.Match(strLine.TrimEnd('\r'));
			if (m.Success && m.Groups[2].Value == strText)
			{
				float[] f = Enumerable.Range(3, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
				r = new Rect(f[0], f[1], f[2], f[3]);
			}
		}
		return r;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Server.Dispose();
	}
}
