/*
 * Tests of play inside a round and of the helpers it uses. They cover the timer and how fast it
 * drains, scoring and combo tiers, effects that depend on the chosen hero, the ThrowFunc2D arc,
 * the mini boss, the High Orc's armour, and money bonuses. Most tests start a round through
 * PlayTest with a hero index and then drive it with taps, direct calls on Play, TimerController
 * and ComboManager, or monsters placed with Spawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : PlayTest
{
	[Fact]
	public void TapsPunchKillScoreAndTheRoundEndsWhenTimeIsUp()
	{
		StartRound();
		Transform bar = Find("TimerBar").transform;
		float full = bar.localScale.y;
		Wait(1);
		// The bar stays full until the first punch starts the timer.
		Assert.Equal(full, bar.localScale.y);

		PunchSafe();
		PunchSafe();
		PunchSafe();
		Assert.Equal("3", Text("Combo"));
		Assert.Equal(3, Play._score);
		// The stacks refill after each kill, so 14 monsters are still standing after three
		// punches.
		Assert.Equal(14, Engine.Objects().Count(o => o.GetComponent<Character>() is Character c && c.STATE == 0));
		Assert.True(bar.localScale.y < full);

		// Seventy idle seconds empty the timer and end the round, and the panel shows the final
		// score.
		Wait(70);
		Assert.Equal(TODState.GameState.GAMEOVER, State());
		Assert.Equal("3", Text("TextCurrentScore"));
	}

	[Fact]
	public void TheEquippedHeroPlaysTheRound()
	{
		// Hero index 5 is the TODHero prefab, placed at (0, −2.6, −1).
		StartRound(5);
		Assert.Equal("TODHero(Clone)", Play.player.name);
		Assert.Equal(Player.PlayerType.TODHero, Play.PlayerController.PlayerTypeId);
		Assert.Equal(new Vector3(0, -2.6f, -1), Play.player.transform.position);
	}

	[Fact]
	public void ComboEffectsFollowTheHerosTiers()
	{
		StartRound(5);
		// For hero 5 a combo of 140 turns the effect to one of three angles, 90 turns it to 320°,
		// and 89 leaves it unrotated.
		Assert.Contains(Play.PlayerController.GetComboEffect(140, true).transform.eulerAngles.z, new[] { 30f, 20f, 10f });
		Assert.Equal(320f, Play.PlayerController.GetComboEffect(90, false).transform.eulerAngles.z, 3);
		Assert.Equal(0f, Play.PlayerController.GetComboEffect(89, true).transform.eulerAngles.z);

		StartRound(4);
		GameObject slash = Play.PlayerController.GetComboEffect(50, false);
		Assert.Equal(-10f, slash.transform.Find("Zedi-Slash-Line-Eff-2").GetComponent<ParticleSystem>().startRotation);

		StartRound(0);
		// For hero 0 the effect's colour depends on the combo: white at 189, blue at 240, and
		// green at 900.
		Assert.Equal(Color.white, Play.PlayerController.GetComboEffect(189, true).GetComponent<ParticleSystem>().startColor);
		Assert.Equal(new Color(0, 0, 1), Play.PlayerController.GetComboEffect(240, true).GetComponent<ParticleSystem>().startColor);
		Assert.Equal(new Color(0.10f, 0.80f, 0.20f), Play.PlayerController.GetComboEffect(900, true).GetComponent<ParticleSystem>().startColor);
	}

	[Fact]
	public void AThrowFollowsAnArcAndEndsOnceWhenItsRuleHolds()
	{
		ThrowFunc2D thrown = new ThrowFunc2D();
		int ends = 0;
		// The end rule fires once y drops below −1, and the callback counts how many times it
		// fires.
		thrown.SetEvent(() => thrown.GetLastPos().y < -1, () => ends++);
		// Starting at x 1 with speed 0.5 and angle 180°, the first frame moves to x 0.5 with y
		// still 0; the second frame lowers y by exactly GRAVITY.
		thrown.Throw(1, 0, 0.5f, 180);
		thrown.UpdateFrame();
		Assert.Equal(0.5f, thrown.GetLastPos().x, 4);
		Assert.Equal(0f, thrown.GetLastPos().y, 4);
		thrown.UpdateFrame();
		Assert.Equal(-ThrowFunc2D.GRAVITY, thrown.GetLastPos().y, 4);

		// A straight-up throw from the origin peaks between 2.5 and 3.5, stays at x 0, and fires
		// the end event once even though y keeps falling for more frames.
		thrown.Throw(0, 0, 0.5f, 90);
		float top = 0;
		for (int i = 0; i < 100; i++) {
			thrown.UpdateFrame();
			top = System.Math.Max(top, thrown.GetLastPos().y);
		}
		Assert.InRange(top, 2.5f, 3.5f);
		Assert.Equal(0f, thrown.GetLastPos().x, 3);
		Assert.Equal(1, ends);
	}

	[Fact]
	public void TheComboNamesItsTiersAndBreaksAfterItsDelay()
	{
		StartRound(4);
		ComboManager combo = Find("Combo").GetComponent<ComboManager>();
		TextMesh text = combo.GetComponent<TextMesh>();
		// The text colour changes at combos 50, 90 and one more tier below 140, with each tier
		// ending just before the next starts; for example, 49 still shows the green of 20.
		for (int i = 1; i <= 140; i++) {
			combo.PopUp();
			if (i == 20)
				Assert.Equal(new Color(0, 0.5764f, 0.392f), text.color);
			if (i == 49)
				Assert.Equal(new Color(0, 0.5764f, 0.392f), text.color);
			if (i == 50)
				Assert.Equal(new Color(0, 0.26667f, 1), text.color);
			if (i == 90)
				Assert.Equal(new Color(1, 0, 1), text.color);
		}
		Assert.Equal(new Color(1, 0, 0), text.color);
		Assert.Equal("combo-holocaust", combo.transform.Find("ComboName").GetComponent<SpriteRenderer>().sprite.name);

		// Zedi's bonus of 50% stretches the 0.5 s window to 0.75 s.
		Wait(0.7f);
		// At 0.7 s the combo is still shown; by 0.8 s it has broken, been recorded as best, and
		// spawned its break effect.
		Assert.Equal("140", text.text);
		Wait(0.1f);
		Assert.Equal("", text.text);
		Assert.Equal(140, combo.GetBestCombo());
		Assert.NotNull(Find("Combo-Break-Eff(Clone)"));
	}

	[Theory]
	[InlineData(150, 12)]
	[InlineData(151, 15)]
	[InlineData(401, 20)]
	public void TheTimerDrainsFasterPastScores150And400(int score, int seconds)
	{
		StartRound();
		TimerController timer = TimerController.Instance;
		timer.UpdateLimitTime(score);
		timer.StartTimer();
		float before = timer.CurrentTime;
		Wait(1.2f);
		Assert.Equal(before - seconds, timer.CurrentTime, 3);
	}

	[Fact]
	public void AddedTimeIsClampedToTheBar()
	{
		StartRound();
		TimerController timer = TimerController.Instance;
		timer.addTime(1000);
		// Added time is capped at MaxTime and taken time stops at 0; a dying Farmer costs 20.
		Assert.Equal(timer.MaxTime, timer.CurrentTime);
		Spawn<Farmer>(EnemyGenerate.Instance.Farmer).Die();
		Assert.Equal(timer.MaxTime - 20, timer.CurrentTime);
		timer.addTime(-1000);
		Assert.Equal(0, timer.CurrentTime);
	}

	[Fact]
	public void AtScore100AMiniBossComesThenFourteenRowsOfMoney()
	{
		StartRound();
		// Setting the score to 100 makes the next punch bring the mini boss.
		Play._score = 100;
		PunchSafe();
		MiniBoss boss = Engine.Objects().Select(o => o.GetComponent<MiniBoss>()).Single(b => b != null);
		// Clears the other monsters until only the boss stands at the bottom.
		while (Bottom().Any(c => !(c is MiniBoss)))
			PunchSafe();
		// Nineteen taps at x −1 leave the boss standing, and one more at x 1 kills it.
		for (int i = 0; i < 19; i++) {
			Tap(-1, 0);
			Wait(0.1f);
			Assert.Equal(0, boss.STATE);
		}
		Tap(1, 0);
		Wait(0.3f);
		Assert.True(boss.isDied());
		// Seven rows stood under the boss; the eight rows added since are all money.
		Character[] standing = Engine.Objects().Select(o => o.GetComponent<Character>()).Where(c => c != null && c.STATE == 0).ToArray();
		Assert.Equal(16, standing.Length);
		Assert.All(standing, c => Assert.IsType<MoneyPack>(c));
	}

	[Fact]
	public void AHighOrcLosesItsArmourOnTheFirstHitAndDiesOnTheSecond()
	{
		StartRound();
		HighOrc orc = Spawn<HighOrc>(EnemyGenerate.Instance.HighOrc);
		Wait(0.05f);
		orc.Hit(1);
		Assert.False(orc.isDied());
		// The first hit detaches the armour, and within 0.2 s it has moved away from the orc's x.
		Assert.Null(orc.ArmorObject.transform.parent);
		Wait(0.2f);
		Assert.NotEqual(orc.transform.position.x, orc.ArmorObject.transform.position.x);
		orc.Hit(2);
		Assert.True(orc.isDied());
		Wait(3);
		// The detached armour is destroyed within three seconds of the kill.
		Assert.True(orc.ArmorObject == null);
	}

	[Theory]
	[InlineData(0, 5)]
	[InlineData(1, 7)]
	public void MoneyForAKillRoundsTheHerosBonusUp(int hero, int total)
	{
		StartRound(hero);
		// Hero 0 adds amounts unchanged (1 + 4 = 5), while hero 1 turns the same two amounts into
		// 7, so each amount is raised by the bonus and rounded up.
		Play.AddMoney(1);
		Play.AddMoney(4);
		Assert.Equal(total, Play.GetTotalMoney());
	}
}
