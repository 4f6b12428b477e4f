/*
 * Quest, event and coupon tests run from a lobby GameRun. TakeReward taps a row, waits for the Get
 * popup and dismisses it with a centre tap. UseCoupon types a code into the last input field and
 * waits for the expected answer. The totals read after each step, such as 510, 640 or 25,000, show
 * the rewards arriving.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestEventTests
{
	static GameRun Lobby() => GameRun.Lobby();

	static void TapAt(GameRun g, float x, float y, int nFrames = 20)
	{
		EngineHost.Tap(x, y);
		g.Frames(nFrames);
	}

	static void TakeReward(GameRun g, string strRow)
	{
		g.Tap(strRow);
		Assert.True(g.Until("Get"), g.Screen);
		TapAt(g, 960, 500);
	}

	static void UseCoupon(GameRun g, string strCode, string strAnswer)
	{
		string[] a = g.Screen.Split('\n').Last(s => s.StartsWith("field ")).Split(' ');
		TapAt(g, float.Parse(a[a.Length - 4]) + 5, float.Parse(a[a.Length - 3]) + 5, 2);
		// Forty backspaces clear any earlier code, so a second entry starts from an empty field.
		EngineHost.Type(new string('\b', 40) + strCode);
		g.Frames(3);
		g.Tap("Use");
		Assert.True(g.Until(strAnswer), g.Screen);
		TapAt(g, 960, 500);
	}

	[Fact]
	public void Quests_TakeDailyRewardThenMainQuestRewardAndShortcut()
	{
		using (var g = Lobby())
		{
			g.Tap("Quests");
			Assert.True(g.Until("Clear 3 stages today"));
			Assert.Null(g.Find("Battle"));
			// 1/2 and the active sprite mark the daily quest as claimable; after claiming, the
			// finish sprite replaces it.
			Assert.NotNull(g.Find("1/2"));
			Assert.NotNull(g.Find("sprite_quest_active"));
			TakeReward(g, "Clear 3 stages today");
			Assert.NotNull(g.Find("sprite_event_finish"));
			Assert.Null(g.Find("sprite_quest_active"));
			TapAt(g, 528, 683);
			Assert.True(g.Until("Clear 2 Green Plains stages"));
			Assert.NotNull(g.Find("Own 5 heroes"));
			g.Tap("button_close_normal");
			// The total reads 510 after the daily reward and 530 after the story claim.
			Assert.True(g.Until("\"510\""));

			g.Tap("Story");
			Assert.True(g.Until("Stage 1(1/1)"));
			TakeReward(g, "Claim");
			Assert.True(g.Until("\"530\""));
			g.Tap("Story");
			Assert.True(g.Until("Enhance(0/1)"));
			g.Tap("Go");
			Assert.True(g.Until("Decompose"));
			// Go must open the enhance screen without a second main quest reward request.
			Assert.Single(g.Requests, s => s.Contains("hero_main_quest_reward"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Quests_DailyPastItsResetTimeShowsFresh()
	{
		using (var g = Lobby())
		{
			// Server time moved back two days; the quests must then show 0/3 and 0/2 and nothing
			// claimable.
			g.Server.State.nNow -= 2 * 86400;
			g.Tap("Quests");
			Assert.True(g.Until("0/3"));
			Assert.NotNull(g.Find("0/2"));
			Assert.Null(g.Find("1/2"));
			Assert.Null(g.Find("sprite_quest_active"));
		}
	}

	[Fact]
	public void Events_PagesRewardsSweepAndCoupon()
	{
		using (var g = Lobby())
		{
			g.Tap("Event");
			Assert.True(g.Until("VIP 레벨 부족"));
			TakeReward(g, "VIP 1");
			g.Tap("Level-Up Reward");
			Assert.True(g.Until("Level too low"));
			TakeReward(g, "Lv 5");
			Assert.NotNull(g.Find("sprite_event_finish"));
			g.Tap("Stamina Day");
			Assert.True(g.Until("Stamina event: extra stamina today."));
			g.Tap("Sweep Day");
			Assert.True(g.Until("Stamina bought(0/1)"));
			TakeReward(g, "Claim");
			Assert.True(g.Until("Stamina bought(1/1)"));
			Assert.NotNull(g.Find("Claimed"));
			g.Tap("button_close_normal");
			// After the event rewards the totals read 540 and 20,000; the coupon then raises them
			// to 640 and 25,000.
			Assert.True(g.Until("\"540\""));
			Assert.NotNull(g.Find("20,000"));

			TapAt(g, 1823, 1033);
			g.Tap("Coupon");
			Assert.True(g.Until("Enter a coupon code."));
			UseCoupon(g, "STANDIN-COUPON-1", "Get");
			Assert.True(g.Until("\"640\""));
			Assert.NotNull(g.Find("25,000"));
			// Entering the same code again must show the already-used answer.
			UseCoupon(g, "STANDIN-COUPON-1", "This coupon was already used.");
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Coupon_UnknownAndExpiredCodesAnswerTheirPopups()
	{
		using (var g = Lobby())
		{
			TapAt(g, 1823, 1033);
			g.Tap("Coupon");
			Assert.True(g.Until("Enter a coupon code."));
			UseCoupon(g, "NO-SUCH-CODE", "This coupon code is not valid.");
			UseCoupon(g, "STANDIN-OLD-COUPON", "This coupon has expired.");
			// Failed codes leave 500 on screen.
			Assert.NotNull(g.Find("500"));
			Assert.Empty(g.Errors);
		}
	}
}
