/*
 * Tests of the shop scene: buying and equipping heroes with gold, buying gold packs through
 * StoreBilling, and the list's touch scrolling. StateOf and PriceShown read a hero item's button
 * state and price label. Swipe feeds a whole touch gesture into the engine, one position per
 * frame.
 */
using System.Linq;
using Soomla;
using UnityEngine;
using Xunit;
using State = TODButtonState.ButtonState;

public class ShopTests : GameTest
{
	private static State StateOf(int hero)
	{
		return Find("ShopItem" + hero).GetComponent<TODButtonState>().STATE;
	}

	private static bool PriceShown(int hero)
	{
		return Find("ShopItem" + hero).transform.FindChild("price").GetComponent<MeshRenderer>().enabled;
	}

	private static float ScrollY()
	{
		return Find("ShopContent").transform.position.y;
	}

	// One finger at x 1.5 (off the items), one y a frame: down at the first, moved (or held where the y
	// repeats), lifted at the last.
	private static void Swipe(params float[] ys)
	{
		for (int i = 0; i < ys.Length; i++) {
			// The first y is Began and the last is Ended; in between, a y equal to the one before
			// is Stationary and any other y is Moved.
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == ys.Length - 1 ? TouchPhase.Ended : ys[i] == ys[i - 1] ? TouchPhase.Stationary : TouchPhase.Moved;
			Engine.QueueTouches(new Touch { phase = phase, position = Camera.main.WorldToScreenPoint(new Vector3(1.5f, ys[i], 0)) });
		}
		Engine.RunInput();
	}

	[Fact]
	public void BuyingAndEquippingAHeroIsSavedAndPlayedNextRound()
	{
		IAPController.Instance.EarnGold(20000);
		Load("shop");
		Assert.Equal("20000", Text("shop-coin"));
		Assert.Equal("45000", Find("ShopItem3").transform.FindChild("price").GetComponent<TextMesh>().text);
		// With 20000 gold, heroes 1 and 2 can be bought but hero 3, priced at 45000, cannot.
		Assert.Equal(new[] { State.Equip, State.Buy, State.Buy, State.CanNotBuy }, new[] { StateOf(0), StateOf(1), StateOf(2), StateOf(3) });

		Tap("ShopItem1");
		Wait(0.1f);
		// Hero 1 costs 5000, and the first tap buys it, leaving it owned but not equipped.
		Assert.Equal("15000", Text("shop-coin"));
		Assert.Equal(State.Active, StateOf(1));
		Assert.False(PriceShown(1));
		// A second tap on an owned hero equips it and leaves hero 0 owned but not equipped.
		Tap("ShopItem1");
		Assert.Equal(new[] { State.Active, State.Equip }, new[] { StateOf(0), StateOf(1) });

		// Started again: the store file and the save file say what is owned and equipped.
		IAPController.Instance.InitIAPController();
		// Clearing the selection means only the saved file can restore hero 1 as equipped.
		SaveManager.selectedCharacter = 0;
		Load("shop");
		Assert.Equal(new[] { State.Active, State.Equip }, new[] { StateOf(0), StateOf(1) });
		Assert.False(PriceShown(1));

		Tap("exit-shop-button");
		Wait(1.5f);
		Assert.Equal("menu", Engine.CurrentScene);
		Load("play-scene");
		// Hero 1 is the SailorMond prefab, and the next round plays with it.
		Assert.NotNull(Find("SailorMond(Clone)"));
	}

	[Theory]
	[InlineData(4999, State.CanNotBuy, 4999)]
	[InlineData(5000, State.Active, 0)]
	public void AHeroIsBoughtOnlyWithEnoughGold(int gold, State after, int left)
	{
		IAPController.Instance.EarnGold(gold);
		Load("shop");
		Tap("ShopItem1");
		Assert.Equal(after, StateOf(1));
		Assert.Equal(left, IAPController.Instance.GetGoldBalance());
		Assert.Equal(after == State.Active, IAPController.Instance.IsHadSailormond());
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 150000)]
	public void APackAddsGoldOnlyWhenTheMarketPays(bool pays, int gold)
	{
		Load("shop");
		// Scrolls the list up by five units so the packs come within reach of a tap.
		Swipe(-3.5f, 1.5f, 1.5f);
		StoreBilling.Pays = pays;
		Tap("ShopItemPack2");
		Wait(0.1f);
		Assert.Equal(gold.ToString(), Text("shop-coin"));
		// The paid pack's 150000 gold makes item 4 affordable.
		Assert.Equal(pays ? State.Buy : State.CanNotBuy, StateOf(4));
	}

	[Theory]
	[InlineData(0.05f, 4.1f)]
	[InlineData(0.5f, 15.866667f)]
	[InlineData(-0.5f, 0f)]
	public void AFlickSlidesOnAfterTheLiftAndStopsWithinTheRange(float step, float stop)
	{
		Load("shop");
		Swipe(-3, -3 + step, -3 + 2 * step);
		Wait(6);
		Assert.Equal(stop, ScrollY(), 1);
		Wait(1);
		Assert.Equal(stop, ScrollY(), 1);
	}

	[Fact]
	public void AFingerHeldStillHoldsTheList()
	{
		Load("shop");
		// Thirty stationary frames at −2.5 after starting at −3 leave the list moved by 0.5, with
		// no coasting after the lift.
		Swipe(new[] { -3f }.Concat(Enumerable.Repeat(-2.5f, 30)).ToArray());
		Wait(1);
		Assert.Equal(0.5f, ScrollY(), 3);
	}
}
