/*
 * Two end-to-end tests start the game at the splash scene, advance time with Wait, and read
 * captured console output. The first checks that boot shows one of three tips, logs service setup,
 * has a video ready, reaches the menu, and that buying Sailormond after earning 5000 gold leaves a
 * zero balance. The second seeds a best score of 42 and 300 gold. It then checks, for each menu
 * button, that an early tap does nothing and a later tap opens the expected scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootShowsATipSetsUpTheServicesAndLoadsTheMenu()
	{
		StringWriter printed = new StringWriter();
		// Output is redirected before loading so the service log lines can be searched afterwards.
		Console.SetOut(printed);
		Load("splash");
		Wait(9.5f);
		Assert.Contains(Text("Tips"), new[] { TipsController.TIP_1, TipsController.TIP_2, TipsController.TIP_3 });
		Assert.Contains("facebook: initialised", printed.ToString());
		Assert.Contains("admob: banner created at bottom", printed.ToString());
		Assert.True(UnityAdsController.Instance.HasVideo());
		Wait(2);
		Assert.Equal("menu", Engine.CurrentScene);
		IAPController.Instance.EarnGold(5000);
		IAPController.Instance.BuySailormond();
		Assert.True(IAPController.Instance.IsHadSailormond());
		Assert.Equal(0, IAPController.Instance.GetGoldBalance());
	}

	[Theory]
	[InlineData("BtnPlay", "play-scene")]
	[InlineData("BtnSetting", "setting")]
	[InlineData("BtnInfo", "about")]
	[InlineData("BtnShop", "shop")]
	[InlineData("BtnMoreGold", "shop")]
	public void TheMenuShowsBestScoreAndGoldAndItsButtonsWaitForTheIntro(string button, string scene)
	{
		SaveManager.Load();
		SaveManager.bestScore = 42;
		SaveManager.Save();
		IAPController.Instance.EarnGold(300);
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Load("splash");
		// 11.5 seconds matches the 9.5 plus 2 that the first test needed to reach the menu.
		Wait(11.5f);
		Assert.Equal("menu", Engine.CurrentScene);
		Assert.Equal("42", Text("TxtBestScore"));
		Assert.Equal("300", Text("TxtGold"));
		Assert.True(Find("AmbientController").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("admob: banner shown", printed.ToString());
		Tap(button);
		Wait(1.5f);
		// The first tap lands during the menu intro, so the scene must not change yet.
		Assert.Equal("menu", Engine.CurrentScene);
		Wait(2.5f);
		// A finger that slides off the button before it lifts leaves it unpressed.
		Program.Drag(Find(button).transform.position, new Vector3(0, -3.6f, 0));
		Wait(0.1f);
		// A sprite named after the button is taken as its unpressed look.
		Assert.Equal(button, Find(button).GetComponent<SpriteRenderer>().sprite.name);
		Tap(button);
		Wait(1.5f);
		Assert.Equal(scene, Engine.CurrentScene);
	}
}
