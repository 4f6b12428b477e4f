using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class HeroStoreTests
{
	readonly ITestOutputHelper m_xOut;

	public HeroStoreTests(ITestOutputHelper xOut)
	{
		m_xOut = xOut;
	}

	static void Lobby(GameRun g)
	{
		Assert.True(g.Until("Red_signin_Long_hover_44dp"), g.Screen);
		g.Tap("Red_signin_Long_hover_44dp");
		Assert.True(g.Until("Skip"), g.Screen);
		g.Tap("Skip");
		g.Frames(60);
		while (g.Find("button_close_normal") != null)
		{
			g.Tap("button_close_normal");
			g.Frames(5);
		}
	}

	[Fact]
	public void Explore()
	{
		using (var g = new GameRun())
		{
			Account a = g.Server.State.Start;
			for (int i = 0; i < 12; i++) g.Server.State.AddCard(a, 1901);
			a.dicCard.Values.First().nItemID[0] = 2101;
			Lobby(g);
			foreach (string l in System.IO.File.ReadAllLines("/tmp/jobe-x/script.txt"))
			{
				string[] p = l.Split(' ', 2);
				if (p[0] == "tap") g.Tap(p[1]);
				else if (p[0] == "xy") { var q = p[1].Split(' '); EngineHost.Tap(float.Parse(q[0]), float.Parse(q[1])); g.Frames(3); }
				else if (p[0] == "frames") g.Frames(int.Parse(p[1]));
				else if (p[0] == "shot") System.IO.File.WriteAllText("/tmp/jobe-x/" + p[1] + ".txt", g.Screen);
			}
			System.IO.File.WriteAllText("/tmp/jobe-x/log.txt", string.Join("\n", g.Log) + "\n----\n" + string.Join("\n", g.Requests));
		}
	}
}
