/*
 * Tests of how a round ends and what the game-over panel then does: losing by punching a princess,
 * coins turned into gold, Retry and Menu, best score and combo records, and the delay before the
 * buttons answer. PanelY reads the panel's height; the assertions expect 8 while it is hidden
 * above the screen and 0 once it has landed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : PlayTest
{
	private static float PanelY { get { return Find("StateGameOver").transform.position.y; } }

	[Fact]
	public void PunchingAPrincessLosesTheRound()
	{
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		StartRound();
		PunchSafe();
		// Keeps punching safe targets until a princess is standing at the bottom of a stack.
		while (!Bottom().Any(c => c is Princess))
			PunchSafe();
		Character princess = Bottom().First(c => c is Princess);
		// Taps are read by their x to choose a side, so tapping at the princess's x with y 0
		// punches her.
		Tap(princess.transform.position.x, 0);
		Wait(0.05f);
		Assert.Equal(TODState.GameState.GAMEOVER, State());
		Assert.Equal("", Text("Combo"));

		Wait(0.15f);
		Assert.True(princess.transform.localScale.x > 1.5f);
		Assert.NotEqual(0f, princess.transform.eulerAngles.z);
		Assert.Equal(princess.transform.position.x, Find("CrackGlass").transform.position.x);
		Assert.NotEqual(new Vector3(0, 0, -10), Find("Main Camera").transform.position);
		Assert.Contains("audio: play sound-fail", printed.ToString());
		// At 0.2 s after the fatal tap the panel has not started to move; by 1.2 s it is on its
		// way down.
		Assert.Equal(8f, PanelY);
		Wait(1);
		Assert.True(PanelY < 8);
	}

	[Fact]
	public void GameOverCountsTheCoinsIntoGoldAndRetryStartsAFreshRound()
	{
		StartRound();
		PunchSafe();
		PunchSafe();
		// Coins collected during this round, before time runs out.
		int coins = Play.GetTotalMoney();
		Assert.True(coins > 0);
		TimeUp();
		Tap("ButtonRetry");
		Wait(0.3f);
		// The Retry tap made right after time-up comes before the buttons answer, so the panel
		// stays up and shows the score of 2 and the coins turned into gold.
		Assert.Equal(0f, PanelY);
		Assert.Equal("2", Text("TextCurrentScore"));
		Assert.Equal("+" + coins, Text("TextCoinBonus"));
		Assert.Equal(coins, IAPController.Instance.GetGoldBalance());
		// After 2.5 s the coin text has reached the balance and the "+coins" text is hidden.
		Wait(2.5f);
		Assert.Equal(coins.ToString(), Text("TextCoin"));
		Assert.False(Find("TextCoinBonus").GetComponent<MeshRenderer>().enabled);

		Tap("ButtonRetry");
		Wait(0.6f);
		Assert.Equal(TODState.GameState.GAMEPLAY, State());
		Assert.Equal(8f, PanelY);
		Assert.Equal(0, Play._score);
		// A fresh round starts with 14 standing monsters.
		Assert.Equal(14, Engine.Objects().Count(o => o.GetComponent<Character>() is Character c && c.STATE == 0));
		Assert.False(Find("newHighSCore").GetComponent<SpriteRenderer>().enabled);
		// The timer does not drain until the first punch, so one idle second leaves it full.
		float full = TimerController.Instance.CurrentTime;
		Wait(1);
		Assert.Equal(full, TimerController.Instance.CurrentTime);

		PunchSafe();
		TimeUp();
		Wait(1.5f);
		Tap("ButtonMenu");
		Wait(1);
		Assert.Equal("menu", Engine.CurrentScene);
		Assert.Equal(IAPController.Instance.GetGoldBalance().ToString(), Text("TxtGold"));
		// The second round adds its own coins, so the balance ends above the first round's coins.
		Assert.True(IAPController.Instance.GetGoldBalance() > coins);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(5, false)]
	public void ANewBestScoreIsMarkedAndSaved(int savedBest, bool record)
	{
		SaveManager.Load();
		SaveManager.bestScore = savedBest;
		SaveManager.Save();
		StartRound();
		PunchSafe();
		PunchSafe();
		TimeUp();
		Assert.Equal(record, Find("newHighSCore").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(record ? "2" : "5", Text("TextBestScore"));
		// The best combo is always new here because the data folder starts empty, so the 2-hit
		// combo sets the record.
		Assert.True(Find("newHighCombo").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("2", Text("TextBestCombo"));
		SaveManager.Load();
		Assert.Equal(Math.Max(2, savedBest), SaveManager.bestScore);
		Assert.Equal(2, SaveManager.bestCombo);
	}

	[Fact]
	public void TheButtonsWaitSixtyFramesAfterThePanelLands()
	{
		StartRound();
		PunchSafe();
		TimeUp();
		// Steps frame by frame until the panel lands at y 0.
		while (PanelY > 0)
			Engine.Step();
		// 56 frames is still inside the wait, so the Retry tap below is ignored and the state
		// stays GAMEOVER.
		for (int i = 0; i < 56; i++)
			Engine.Step();
		Tap("ButtonRetry");
		Wait(1);
		Assert.Equal(TODState.GameState.GAMEOVER, State());
		Tap("ButtonRetry");
		Wait(0.6f);
		Assert.Equal(TODState.GameState.GAMEPLAY, State());
	}
}
