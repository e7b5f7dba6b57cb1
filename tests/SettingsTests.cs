/*
 * Tests of the setting scene's switches and of SaveManager's data file. The switch tests tap
 * buttons, then read sprites, audio sources or the reloaded save. The file tests write data.txt
 * directly or through Save, then check what Load gives back, including from shorter or older line
 * layouts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	private static string DataFile => Application.persistentDataPath + "/data.txt";

	private static string SpriteOf(string name)
	{
		return Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void MusicSwitchInSettingsDecidesWhetherTheMenuPlaysMusic(int taps, bool playing)
	{
		Load("setting");
		// Music starts on, so one tap turns it off and a second tap turns it back on.
		for (int i = 0; i < taps; i++)
			Tap("BtnMusic");
		Tap("BtnBack");
		Wait(1.5f);
		Assert.Equal("menu", Engine.CurrentScene);
		Assert.Equal(playing, Find("AmbientController").GetComponent<AudioSource>().isPlaying);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void SoundSwitchDecidesWhetherButtonsPlayASound(int taps, bool playing)
	{
		Load("setting");
		for (int i = 0; i < taps; i++)
			Tap("BtnSound");
		Wait(1);
		Tap("BtnBack");
		// When sound is off the tap plays nothing, and the SoundManager has no AudioSource.
		Assert.Equal(playing, Find("SoundManager").GetComponent<AudioSource>() != null);
	}

	[Fact]
	public void SavedOffSwitchesShowOffAndOneTapTurnsThemOn()
	{
		SaveManager.Load();
		SaveManager.isMusicEnable = false;
		SaveManager.isSoundEnable = false;
		SaveManager.Save();
		Load("setting");
		// A saved off state shows the sprite with suffix 2; one tap turns it on and shows suffix
		// 0.
		Assert.Equal("BtnMusic-state-2", SpriteOf("BtnMusic"));
		Tap("BtnMusic");
		Tap("BtnSound");
		Assert.Equal("BtnMusic-state-0", SpriteOf("BtnMusic"));
		SaveManager.Load();
		Assert.True(SaveManager.isMusicEnable);
		Assert.True(SaveManager.isSoundEnable);
	}

	[Fact]
	public void LoginButtonLogsInAndOutAndSwapsItsImage()
	{
		Load("setting");
		Assert.Equal("facebook-login", SpriteOf("BtnLogin"));
		Tap("BtnLogin");
		Assert.True(FBController.Instance.isFBLogin());
		Assert.Equal("facebook-logout", SpriteOf("BtnLogin"));
		Tap("BtnLogin");
		Assert.False(FBController.Instance.isFBLogin());
		Assert.Equal("facebook-login", SpriteOf("BtnLogin"));
	}

	[Fact]
	public void LoadWithoutAFileWritesFifteenLinesOfDefaults()
	{
		// Setting coin to 5 beforehand shows that Load without a file resets it to the default
		// instead of keeping the value in memory.
		SaveManager.coin = 5;
		SaveManager.Load();
		Assert.Equal(15, File.ReadAllLines(DataFile).Length);
		Assert.Equal(0, SaveManager.coin);
		// By default only the first of the six heroes is owned.
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, SaveManager._characterState);
	}

	[Fact]
	public void SaveThenLoadGivesBackTheSameValues()
	{
		SaveManager.Load();
		SaveManager.bestScore = 120;
		SaveManager.bestCombo = 45;
		SaveManager.coin = 3000;
		SaveManager.selectedCharacter = 2;
		SaveManager.isUnlockAds = true;
		SaveManager._characterState[2] = 1;
		SaveManager.isMusicEnable = false;
		SaveManager.isSoundEnable = false;
		SaveManager.BonusTicks = 123456789;
		SaveManager.Save();
		// Resetting to defaults before Load ensures the values checked below come from the file,
		// not from memory.
		SaveManager.DataDefault();
		SaveManager.Load();
		Assert.Equal(new object[] { 120, 45, 3000, 2, true, false, false, 123456789L },
			new object[] { SaveManager.bestScore, SaveManager.bestCombo, SaveManager.coin, SaveManager.selectedCharacter,
				SaveManager.isUnlockAds, SaveManager.isMusicEnable, SaveManager.isSoundEnable, SaveManager.BonusTicks });
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0 }, SaveManager._characterState);
	}

	[Theory]
	[InlineData(14, "True", true, 0L)]
	[InlineData(15, "", false, 999L)]
	public void OlderFilesLoad(int lines, string adsLine, bool ads, long ticks)
	{
		string[] file = { "0", "10", "5", "100", "1", adsLine, "1", "1", "0", "0", "0", "0", "False", "True", "999" };
		// A 14-line file has no ticks line, so BonusTicks becomes 0; an empty ads line reads as
		// false.
		File.WriteAllLines(DataFile, file.Take(lines));
		SaveManager.isUnlockAds = !ads;
		SaveManager.BonusTicks = 42;
		SaveManager.Load();
		Assert.Equal(ads, SaveManager.isUnlockAds);
		Assert.Equal(ticks, SaveManager.BonusTicks);
		Assert.Equal(100, SaveManager.coin);
		Assert.False(SaveManager.isMusicEnable);
	}
}
