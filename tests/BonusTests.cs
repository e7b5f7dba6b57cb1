/*
 * Tests of the rewards on the game-over panel of play-scene: the timed chest, the rewarded video,
 * the score share, and ad removal earned by a long combo. Each test starts a round through
 * PlayTest and ends it with GameOver. It then taps panel buttons and checks the gold balance held
 * by IAPController or the values SaveManager reloads from its file. Two tests point Console at a
 * StringWriter so they can check which service lines were printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BonusTests : PlayTest
{
	/// <summary>Plays a short round to its end and waits until the panel's buttons answer.</summary>
	private static void GameOver()
	{
		// The single punch leaves the round with a score of 1, which is the text the share test
		// expects to be posted.
		PunchSafe();
		TimeUp();
		Wait(1.5f);
	}

	private static int Gold { get { return IAPController.Instance.GetGoldBalance(); } }

	[Fact]
	public void AChestAddsGoldOnceEveryThirtyMinutes()
	{
		StartRound();
		GameOver();
		Assert.NotNull(Find("ButtonBonusChest"));
		int before = Gold;
		Tap("ButtonBonusChest");
		// The chest pays one of three fixed amounts, so the test accepts any of them rather than a
		// single number.
		Assert.Contains(Gold - before, new[] { 300, 500, 700 });
		Assert.Null(Find("ButtonBonusChest"));
		// The wait grows with the amount paid; for example, 500 gold gives 2 + 500 / 60 ≈ 10.3 s
		// before the coin text must equal the balance.
		Wait(2 + (Gold - before) / 60f);
		Assert.Equal(Gold.ToString(), Text("TextCoin"));

		Tap("ButtonRetry");
		Wait(0.6f);
		// A second game over inside thirty minutes of opening the chest must not offer it again.
		GameOver();
		Assert.Null(Find("ButtonBonusChest"));

		SaveManager.Load();
		Assert.False(ChestBonusController.HasChestBonus());
		// BonusTicks holds a time in ticks, so moving it thirty minutes earlier is enough to make
		// the chest available again.
		SaveManager.BonusTicks -= TimeSpan.FromMinutes(30).Ticks;
		Assert.True(ChestBonusController.HasChestBonus());
	}

	[Fact]
	public void AWatchedVideoAddsTwoThousandAndTheButtonGoes()
	{
		// Initializing the ads service is what makes a video ready; the next test skips this step
		// and gets no button.
		UnityAdsController.Instance.InitializeUnityAds();
		StartRound();
		GameOver();
		int before = Gold;
		Tap("ButtonBonusVideo");
		Assert.Equal(before + 2000, Gold);
		Assert.Null(Find("ButtonBonusVideo"));
	}

	[Fact]
	public void WithNoVideoReadyThereIsNoButtonAndNoGold()
	{
		StartRound();
		GameOver();
		Assert.Null(Find("ButtonBonusVideo"));
		// Typed as object so that the Equal below fails if the callback never ran and left null,
		// not only if it passed true.
		object watched = null;
		VideoAdsManager.ShowVideo(result => watched = result);
		Assert.Equal(false, watched);
	}

	[Fact]
	public void SharingTheScorePostsItAndAddsTheShareBonus()
	{
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		StartRound();
		GameOver();
		int before = Gold;
		Tap("ButtonFB");
		Assert.Contains("facebook: logged in", printed.ToString());
		Assert.Contains("facebook: posted \"My score: 1\"", printed.ToString());
		Assert.Equal(before + FBController.SHARE_BONUS, Gold);
		Assert.Null(Find("ButtonFB"));
	}

	/// <summary>The round's last punch adds one to the combo.</summary>
	private static void ComboAndGameOver(int combo)
	{
		ComboManager manager = Find("Combo").GetComponent<ComboManager>();
		// The loop calls PopUp combo − 1 times, and the punch inside GameOver adds the last one;
		// for example, 1001 becomes 1000 pop-ups plus 1 punch.
		for (int i = 1; i < combo; i++)
			manager.PopUp();
		GameOver();
	}

	[Fact]
	public void ABestComboOver1000UnlocksAdRemoval()
	{
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		StartRound();
		ComboAndGameOver(1001);
		Assert.True(IAPController.Instance.isUnlockRemoveAds());
		// The notification rests at y 4.5, so a lower y means it has slid down to announce the
		// unlock.
		Assert.True(Find("NotificationMessage").transform.position.y < 4.5f);
		Assert.Contains("audio: play sound-unlock", printed.ToString());
		Assert.DoesNotContain("admob: banner shown", printed.ToString());
		SaveManager.Load();
		Assert.True(SaveManager.isUnlockAds);

		Tap("ButtonMenu");
		Wait(1);
		Assert.Equal("menu", Engine.CurrentScene);
		Assert.DoesNotContain("admob: banner shown", printed.ToString());
		Assert.Equal(-3f, Find("BtnShop").transform.position.y, 3);
		Load("shop");
		Wait(0.1f);
		Assert.Equal("Remove Ads!!!", Text("desc"));
	}

	[Fact]
	public void ABestComboOfExactly1000DoesNotUnlockAdRemoval()
	{
		StartRound();
		ComboAndGameOver(1000);
		Assert.False(IAPController.Instance.isUnlockRemoveAds());
		// At exactly 1000 the notification has not moved from its resting height.
		Assert.Equal(4.5f, Find("NotificationMessage").transform.position.y);
	}
}
