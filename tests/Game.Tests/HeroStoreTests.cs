/*
 * Scripted journeys through the hero, store and inventory screens, driven mostly by raw tap
 * coordinates and checked through substrings of the screen listing and counts of routes in the
 * test server's request log. The Lobby helper seeds the start account before sign-in, and Has puts
 * the whole listing in its failure message.
 */
using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class HeroStoreTests
{
	/// <summary>
	/// Runs xSetup first, then adds nSlimes copies of card 1901 and sets item slot 0 of the first
	/// card that dicCard enumerates to 2101, which HeroJob later finds in storage as item_2101.
	/// </summary>
	static GameRun Lobby(int nSlimes = 0, Action<Account> xSetup = null) => GameRun.Lobby(st =>
	{
		xSetup?.Invoke(st.Start);
		for (int i = 0; i < nSlimes; i++) st.AddCard(st.Start, 1901);
		st.Start.dicCard.Values.First().nItemID[0] = 2101;
	});

	static void Xy(GameRun g, float x, float y, int n = 3)
	{
		EngineHost.Tap(x, y);
		g.Frames(n);
	}

	static void Has(GameRun g, string str) => Assert.True(g.Screen.Contains(str), str + "\n" + g.Screen);

	static int Sent(GameRun g, string strRoute) => g.Requests.Count(s => s.Contains(strRoute));

	[Fact]
	public void HeroJob()
	{
		using (var g = Lobby(13))
		{
			g.Tap("Heroes");
			g.Frames(30);
			g.Tap("button_add_normal");
			g.Tap("Buy");
			g.Frames(30);
			Has(g, "17/33");
			Xy(g, 960, 540, 10);
			Xy(g, 870, 620, 30);
			Xy(g, 1770, 100, 30);
			Xy(g, 1022, 172, 30);
			Has(g, "16/33");
			Xy(g, 870, 620, 30);
			Xy(g, 1765, 640, 20);
			Xy(g, 1449, 778, 30);
			Has(g, "text \"+1\"");
			Has(g, "9,000");
			g.Tap("button_back_normal");
			g.Frames(30);
			Xy(g, 170, 832, 20);
			Assert.DoesNotContain("Slime", g.Screen);
			Has(g, "thumb_hero_1101");
			Xy(g, 170, 832, 20);
			Has(g, "Slime");
			Xy(g, 510, 620, 30);
			Has(g, "Hero Info");
			Xy(g, 1770, 100, 30);
			Assert.Equal(1, Sent(g, "hero_card/decompose"));
			Xy(g, 1770, 220, 30);
			Xy(g, 987, 172, 60);
			Has(g, "sprite_star");
			Has(g, "text \"+90\"");
			Has(g, "8,500");
			Xy(g, 1455, 852, 30);
			Has(g, "item_2201");
			Has(g, "8,000");
			g.Tap("button_back_normal");
			g.Frames(30);
			g.Tap("button_character_disassemble_normal");
			g.Frames(30);
			Xy(g, 330, 795);
			Xy(g, 510, 795, 5);
			Xy(g, 1694, 130, 30);
			// The last batch_decompose request must end with exactly two numeric uids, one for
			// each slot tapped just before it.
			Assert.Matches("decompose_card_uid_list=\\d+;\\d+$", g.Requests.Last(s => s.Contains("batch_decompose")));
			g.Tap("button_back_normal");
			g.Frames(30);
			g.Tap("button_character_storage_normal");
			g.Frames(30);
			Rect r = g.Find("item_2101").Value;
			// The tap point follows where item_2101 is listed, offset by (-16, -33) from its x and
			// y, rather than sitting at a fixed spot.
			Xy(g, r.x - 16, r.y - 33, 30);
			g.Tap("x1");
			g.Frames(30);
			g.Tap("Sell");
			g.Frames(30);
			Has(g, "8,050");
			Xy(g, 960, 540, 10);
			g.Tap("button_back_normal");
			g.Frames(30);
			g.Tap("button_character_mix_normal");
			g.Frames(30);
			// Five taps along the row at y 795 (x 330 to 1050 in steps of 180), then four along
			// the row at y 565 (x 150 to 690).
			foreach (int n in Enumerable.Range(0, 9))
			{
				Xy(g, n < 5 ? 330 + 180 * n : 150 + 180 * (n - 5), n < 5 ? 795 : 565);
			}
			Has(g, "text \"9\" 1590");
			Xy(g, 1678, 119, 60);
			Assert.True(g.Until("Hero Summoned"), g.Screen);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void StoreJob()
	{
		using (var g = Lobby())
		{
			g.Tap("Store");
			g.Frames(30);
			Xy(g, 1080, 535, 20);
			Xy(g, 660, 535, 20);
			Assert.DoesNotContain("Buy", g.Screen);
			Xy(g, 240, 535, 30);
			g.Tap("Buy");
			// Waits in real time, 50 ms a frame for up to 100 frames, for OK to appear; if it
			// never does, Tap throws with the screen in its message.
			for (int i = 0; i < 100 && g.Find("OK") == null; i++)
			{
				System.Threading.Thread.Sleep(50);
				g.Frames(1);
			}
			g.Tap("OK");
			g.Frames(30);
			Has(g, "text \"200\" 9");
			g.Tap("Goods");
			g.Frames(20);
			Xy(g, 240, 535, 30);
			g.Tap("Buy");
			g.Frames(60);
			Has(g, "20,000");
			Has(g, "text \"150\" 9");
			Assert.Equal(2, Sent(g, "hero_shop/shop_product_buy"));
			Xy(g, 960, 540, 10);
			Xy(g, 1080, 535, 20);
			g.Tap("Buy");
			g.Frames(60);
			Has(g, "text \"5\" 1010 510");
			Xy(g, 960, 540, 10);
			Xy(g, 680, 880, 20);
			Xy(g, 240, 535, 30);
			g.Tap("Buy");
			g.Frames(60);
			Assert.Equal(0, Sent(g, "hero_shop/buy_google_product"));
			Assert.DoesNotContain("Buy", g.Screen);
			Has(g, "text \"150\" 9");
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void InventoryExpandRefusals()
	{
		// Two cases: 100 ruby with inventory 30 must show Not Enough Ruby after Buy, while
		// inventory 63 must refuse without Buy being tapped; neither may send user_Inventory_buy.
		foreach (var t in new[] { Tuple.Create(100, 30, "Not Enough Ruby"), Tuple.Create(500, 63, "The inventory cannot be expanded any further.") })
		{
			using (var g = Lobby(0, a => { a.nRuby = t.Item1; a.nInventory = t.Item2; }))
			{
				g.Tap("Heroes");
				g.Frames(30);
				g.Tap("button_add_normal");
				if (t.Item2 == 30)
				{
					g.Tap("Buy");
				}
				Has(g, t.Item3);
				Assert.Equal(0, Sent(g, "user_Inventory_buy"));
				Assert.Empty(g.Errors);
			}
		}
	}
}
