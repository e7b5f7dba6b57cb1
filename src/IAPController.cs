using Soomla;

/// <summary>
/// The game's bridge to the store: gold is the MONEY currency, the heroes and ad removal are goods
/// whose balance says whether they are owned. Gold packs are bought on the market.
/// </summary>
public class IAPController
{
	public static IAPController Instance = new IAPController();

	public void InitIAPController()
	{
		SoomlaStore.Initialize(new IAPAssets());
	}

	public int GetGoldBalance()
	{
		return StoreInventory.GetItemBalance(IAPAssets.MONEY_CURRENCY.ItemId);
	}

	public void EarnGold(int amount)
	{
		StoreInventory.GiveItem(IAPAssets.MONEY_CURRENCY.ItemId, amount);
	}

	public bool IsHadSailormond()
	{
		return IsHad(IAPAssets.CHARACTER_SAILORMOND_ITEM);
	}

	public bool IsHadMetalman()
	{
		return IsHad(IAPAssets.CHARACTER_METALMAN_ITEM);
	}

	public bool IsHadKongoku()
	{
		return IsHad(IAPAssets.CHARACTER_KONGOKU_ITEM);
	}

	public bool isHadZedi()
	{
		return IsHad(IAPAssets.CHARACTER_ZEDI_ITEM);
	}

	public bool isHadTODHero()
	{
		return IsHad(IAPAssets.CHARACTER_TODHERO_ITEM);
	}

	// The store takes the good's price from the gold balance and refuses when it is short.
	public void BuySailormond()
	{
		StoreInventory.BuyItem(IAPAssets.CHARACTER_SAILORMOND_ITEM.ItemId);
	}

	public void BuyMetalman()
	{
		StoreInventory.BuyItem(IAPAssets.CHARACTER_METALMAN_ITEM.ItemId);
	}

	public void BuyKongoku()
	{
		StoreInventory.BuyItem(IAPAssets.CHARACTER_KONGOKU_ITEM.ItemId);
	}

	public void BuyZedi()
	{
		StoreInventory.BuyItem(IAPAssets.CHARACTER_ZEDI_ITEM.ItemId);
	}

	public void BuyTODHero()
	{
		StoreInventory.BuyItem(IAPAssets.CHARACTER_TODHERO_ITEM.ItemId);
	}

	// Packs are paid on the market; the gold is added only when the market reports the payment.
	public void BuyPack1()
	{
		StoreInventory.BuyItem(IAPAssets.PACK_1.ItemId);
	}

	public void BuyPack2()
	{
		StoreInventory.BuyItem(IAPAssets.PACK_2.ItemId);
	}

	public void BuyPack3()
	{
		StoreInventory.BuyItem(IAPAssets.PACK_3.ItemId);
	}

	public bool isUnlockRemoveAds()
	{
		return IsHad(IAPAssets.UNLOCKED_CHARTBOOST_ITEM);
	}

	/// <summary>
	/// Gives the remove-ads good for free (it is earned in play, not bought).
	/// </summary>
	public void UnlockRemoveAds()
	{
		StoreInventory.GiveItem(IAPAssets.UNLOCKED_CHARTBOOST_ITEM.ItemId, 1);
	}

	private bool IsHad(VirtualGood good)
	{
		return StoreInventory.GetItemBalance(good.ItemId) > 0;
	}
}
