using UnityEngine;
using Soomla;
using System.Collections.Generic;

/// <summary>
/// Store catalog handed to SOOMLA; only items returned by the Get methods below are registered, so
/// a new item must also be added to the matching array.
/// </summary>
public class IAPAssets : IStoreAssets
{
	/// <summary>
	/// These product ids are sent to the market as they are and must match the store listings
	/// exactly; changing one cuts it off from its listing.
	/// </summary>
	private const string PACK_1_PRODUCT_ID = "torravia.todheroes.pack1";
	private const string PACK_2_PRODUCT_ID = "torravia.todheroes.pack2";
	private const string PACK_3_PRODUCT_ID = "torravia.todheroes.pack3x";
	private const string SAILORMOND_ITEM_ID = "TODSAILORMOND";
	private const string METALMAN_ITEM_ID = "TODMETALMAN";
	private const string KONGOKU_ITEM_ID = "TODKONGOKU";
	private const string ZEDI_ITEM_ID = "TODZEDI";
	private const string TODHERO_ITEM_ID = "TODTODHERO";
	private const string UNLOCKED_CHARTBOOST_ITEM_ID = "UNLOCKEDCHARTBOOST";
	/// <summary>
	/// This id ties the currency, every pack and every good price together, so changing it here
	/// changes all of them at once.
	/// </summary>
	private const string MONEY_ITEM_ID = "MONEY";
	
	// 
	// VIRTUAL CURRENCY PACKS ///////////////////////////////////////////////////////////////////////////////////////
	// 
	//
	// Virtual Currency Packs are defined here. A pack includes the amount of currency a user gets and
	// the corresponding product id that the user gets if purchasing with real money.
	//

	/** Static Final Members **/
		public static VirtualCurrencyPack PACK_1 = new VirtualCurrencyPack(
		"Pack 1", 										// name
		"A pack with 40.000 gold", 						// description
		"todpack_1", 									// item id
		40000, 											// number of currencies in the pack
		MONEY_ITEM_ID, 									// the currency associated with this pack
		new PurchaseWithMarket(PACK_1_PRODUCT_ID, 0.99) // purchase type
		);

		/// <summary>
		/// Amount and description are kept in step by hand, with a dot as the thousands separator:
		/// 150000 is shown as "150.000".
		/// </summary>
		public static VirtualCurrencyPack PACK_2 = new VirtualCurrencyPack(
		"Pack 2", 										// name
		"A pack with 150.000 gold", 						// description
		"todpack_2", 									// item id
		150000, 											// number of currencies in the pack
		MONEY_ITEM_ID, 									// the currency associated with this pack
		new PurchaseWithMarket(PACK_2_PRODUCT_ID, 1.99) // purchase type
		);

		/// <summary>
		/// 800004 gold at 2.99 is the only single pack that covers the 750000 TODHero price,
		/// leaving 50004 over.
		/// </summary>
		public static VirtualCurrencyPack PACK_3 = new VirtualCurrencyPack(
		"Pack 3", 										// name
		"A pack with 800.004 gold", 						// description
		"todpack_3", 									// item id
		800004, 											// number of currencies in the pack
		MONEY_ITEM_ID, 									// the currency associated with this pack
		new PurchaseWithMarket(PACK_3_PRODUCT_ID, 2.99) // purchase type
		);

	// 
	// VIRTUAL CURRENCIES ///////////////////////////////////////////////////////////////////////////////////////////
	// 
	//
	// Virtual Currencies are defined here. A currency defines the name, description, and itemId.
	//
	
	/** Static Final Members **/
	public static VirtualCurrency MONEY_CURRENCY = new VirtualCurrency(
		"Money",                            // name
		"Gold in game",                 // description
		MONEY_ITEM_ID                     // item id
		);

	// 
	// VIRTUAL GOODS ////////////////////////////////////////////////////////////////////////////////////////////////
	// 
	//
	// Virtual Goods are defined here. Currently virtual goods are broken into three types: 
	// 1. Single-Use; 2. Lifetime; 3. Upgrade
	//
	// Refer to the project documentation at http://project.soom.la for more information on the differences in the VG
	// types.
	//
	
	public static VirtualGood CHARACTER_SAILORMOND_ITEM = new SingleUseVG(
		"Sailormond character",                            			// name
		"The girl with power of Lunar!",   							// description
		SAILORMOND_ITEM_ID,                                			// item id
		new PurchaseWithVirtualItem(MONEY_ITEM_ID, 5000))  // the way this virtual good is purchased
		;

	/// <summary>
	/// Prices of goods are in MONEY, not real money; each purchase takes the price from the MONEY
	/// balance.
	/// </summary>
	public static VirtualGood CHARACTER_METALMAN_ITEM = new SingleUseVG(
		"Metalman character",                            			// name
		"The steel Robot with powerful blast!",   							// description
		METALMAN_ITEM_ID,                                			// item id
		new PurchaseWithVirtualItem(MONEY_ITEM_ID, 15000))  // the way this virtual good is purchased
		;

	public static VirtualGood CHARACTER_KONGOKU_ITEM = new SingleUseVG(
		"Kongoku character",                            			// name
		"The super fighter with destructive punches!",   							// description
		KONGOKU_ITEM_ID,                                			// item id
		new PurchaseWithVirtualItem(MONEY_ITEM_ID, 45000))  // the way this virtual good is purchased
		;

	public static VirtualGood CHARACTER_ZEDI_ITEM = new SingleUseVG(
		"Zedi character",                            			// name
		"The blade master with a mystic science sword!",   							// description
		ZEDI_ITEM_ID,                                			// item id
		new PurchaseWithVirtualItem(MONEY_ITEM_ID, 100000))  // the way this virtual good is purchased
		;

	public static VirtualGood CHARACTER_TODHERO_ITEM = new SingleUseVG(
		"TODHero character",                            			// name
		"The berserker mercenary with dual golden hammer.. he can crush everything!!",   							// description
		TODHERO_ITEM_ID,                                			// item id
		new PurchaseWithVirtualItem(MONEY_ITEM_ID, 750000))  // the way this virtual good is purchased
		;

	/// <summary>
	/// At 999999 this costs more than PACK_3 (800004), PACK_2 (150000) and PACK_1 (40000) together,
	/// which come to 990004.
	/// </summary>
	public static VirtualGood UNLOCKED_CHARTBOOST_ITEM = new SingleUseVG(
		"Unlocked chartboost",                            			// name
		"Free remove advertisement in game!!!",   							// description
		UNLOCKED_CHARTBOOST_ITEM_ID,                                			// item id
		new PurchaseWithVirtualItem(MONEY_ITEM_ID, 999999))  // the way this virtual good is purchased
		;

	// 
	// VIRTUAL CATEGORIES ///////////////////////////////////////////////////////////////////////////////////////////
	// 
	//
	// This is used for grouping Virtual Goods when displaying them in an in-game shop for example.
	//
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>(new string[]{SAILORMOND_ITEM_ID})
		);

	//
	// NON-CONSUMABLE ITEMS /////////////////////////////////////////////////////////////////////////////////////////
	//
	// This is used for defining non-consumable items.
	// Non-consumable items are promoted in the In-Game store and can be purchased real-money
	// only once for a lifetime.
	//
	public static NonConsumableItem NO_ADS_NONCONS = new NonConsumableItem(
		"No Ads",
		"No Ads not yet support",
		"no_ads",
		new PurchaseWithMarket(new MarketItem("no_ads", MarketItem.Consumable.NONCONSUMABLE, 0.99
		)));


	/// <summary>
	/// Raise this number whenever the catalog changes, so the store sees that saved asset data is
	/// out of date.
	/// </summary>
	public int GetVersion ()
	{
		return 1;
	}

	//
	// VIRTUAL CURRENCIES ///////////////////////////////////////////////////////////////////////////////////////////
	// defines all the virtual currencies which are included in SOOMLA Store.
	//
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{MONEY_CURRENCY};
	}

	//
	// VIRTUAL CURRENCY PACKS ///////////////////////////////////////////////////////////////////////////////////////
	// defines all the virtual currency packs which are included in SOOMLA Store.
	//
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{PACK_1, PACK_2, PACK_3};
	}

	//
	// VIRTUAL GOODS ////////////////////////////////////////////////////////////////////////////////////////////////
	// defines all the virtual goods which are included in SOOMLA Store.
	//
	public VirtualGood[] GetGoods() {
		// Every good defined above must be listed here to be known to the store.
		return new VirtualGood[]{CHARACTER_SAILORMOND_ITEM, CHARACTER_METALMAN_ITEM, CHARACTER_KONGOKU_ITEM, CHARACTER_ZEDI_ITEM, CHARACTER_TODHERO_ITEM, UNLOCKED_CHARTBOOST_ITEM};
	}

	//
	// VIRTUAL CATEGORIES ///////////////////////////////////////////////////////////////////////////////////////////
	// defines all the virtual categories which are included in SOOMLA Store.
	//
	public VirtualCategory[] GetCategories() {
		// Only the Sailormond item belongs to this category; the other goods are in no category.
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}

	/// <summary>
	/// The "no_ads" market item is registered as non-consumable, so the market lets it be bought
	/// once.
	/// </summary>
	public NonConsumableItem[] GetNonConsumableItems() {
		return new NonConsumableItem[]{NO_ADS_NONCONS};
	}
}
