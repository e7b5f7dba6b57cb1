// Stand-in for the Soomla store SDK: the catalogue types that IAPAssets builds, and a small working
// virtual economy (balances kept in store.txt under Application.persistentDataPath). Items priced on
// the market go to StoreBilling, which answers unpaid unless a test sets StoreBilling.Pays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Soomla
{
	public interface IStoreAssets
	{
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualGood[] GetGoods();
		NonConsumableItem[] GetNonConsumableItems();
	}

	public abstract class VirtualItem
	{
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}

	/// <summary>
	/// An item that can be bought; its PurchaseType says how it is paid for.
	/// </summary>
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		// What one purchase hands over: one of the item itself.
		internal virtual void GiveOne()
		{
			StoreInventory.Add(ItemId, 1);
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		// A pack hands over its amount of currency, not the pack.
		internal override void GiveOne()
		{
			StoreInventory.Add(CurrencyItemId, CurrencyAmount);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class NonConsumableItem : PurchasableVirtualItem
	{
		public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCategory
	{
		public VirtualCategory(string name, List<string> goodItemIds)
		{
		}
	}

	public class MarketItem
	{
		public enum Consumable
		{
			NONCONSUMABLE,
		}

		public MarketItem(string productId, Consumable isConsumable, double price)
		{
		}
	}

	public abstract class PurchaseType
	{
		// Takes the payment for one of the item; false when it was not paid.
		internal abstract bool Pay(string itemId);
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(string productId, double price)
		{
		}

		public PurchaseWithMarket(MarketItem marketItem)
		{
		}

		internal override bool Pay(string itemId)
		{
			return StoreBilling.Charge(itemId);
		}
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		internal override bool Pay(string itemId)
		{
			if (StoreInventory.GetItemBalance(TargetItemId) < Amount) {
				return false;
			}
			StoreInventory.Add(TargetItemId, -Amount);
			return true;
		}
	}

	/// <summary>
	/// Stand-in for the market's billing: nothing is charged, and a purchase is unpaid unless a test
	/// sets Pays.
	/// </summary>
	public static class StoreBilling
	{
		public static bool Pays { get; set; }

		internal static bool Charge(string itemId)
		{
			Console.WriteLine("billing: " + itemId + (Pays ? " paid" : " unpaid"));
			return Pays;
		}
	}

	public static class SoomlaStore
	{
		private static Dictionary<string, PurchasableVirtualItem> _purchasables = new Dictionary<string, PurchasableVirtualItem>();

		/// <summary>
		/// Registers what can be bought and (re)loads the balances from the store file.
		/// </summary>
		public static void Initialize(IStoreAssets assets)
		{
			_purchasables = new Dictionary<string, PurchasableVirtualItem>();
			foreach (VirtualCurrencyPack pack in assets.GetCurrencyPacks()) {
				_purchasables[pack.ItemId] = pack;
			}
			foreach (VirtualGood good in assets.GetGoods()) {
				_purchasables[good.ItemId] = good;
			}
			foreach (NonConsumableItem item in assets.GetNonConsumableItems()) {
				_purchasables[item.ItemId] = item;
			}
			StoreInventory.Load();
		}

		internal static PurchasableVirtualItem FindPurchasable(string itemId)
		{
			PurchasableVirtualItem item;
			if (!_purchasables.TryGetValue(itemId, out item)) {
				throw new ArgumentException("store: no purchasable item '" + itemId + "' in the catalogue");
			}
			return item;
		}
	}

	/// <summary>
	/// Balances by item id; an id never given has balance 0. The file is written on every change.
	/// </summary>
	public static class StoreInventory
	{
		private static Dictionary<string, int> _balances;

		private static string FilePath {
			get { return UnityEngine.Application.persistentDataPath + "/store.txt"; }
		}

		// Loaded on first use, so balances read before SoomlaStore.Initialize still come from the file.
		private static Dictionary<string, int> Balances {
			get {
				if (_balances == null) {
					Load();
				}
				return _balances;
			}
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			Balances.TryGetValue(itemId, out balance);
			return balance;
		}

		public static void GiveItem(string itemId, int amount)
		{
			Add(itemId, amount);
			Save();
		}

		/// <summary>
		/// Pays the item's price and hands the item over; false (balances unchanged) when it is not
		/// paid.
		/// </summary>
		public static bool BuyItem(string itemId)
		{
			PurchasableVirtualItem item = SoomlaStore.FindPurchasable(itemId);
			if (!item.PurchaseType.Pay(item.ItemId)) {
				return false;
			}
			item.GiveOne();
			Save();
			return true;
		}

		internal static void Add(string itemId, int amount)
		{
			Balances[itemId] = GetItemBalance(itemId) + amount;
		}

		// One "id=balance" per line; a missing file means every balance is 0.
		internal static void Load()
		{
			_balances = new Dictionary<string, int>();
			if (!File.Exists(FilePath)) {
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath)) {
				int separator = line.LastIndexOf('=');
				int balance;
				if (separator > 0 && int.TryParse(line.Substring(separator + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out balance)) {
					_balances[line.Substring(0, separator)] = balance;
				}
			}
		}

		private static void Save()
		{
			List<string> ids = new List<string>(Balances.Keys);
			ids.Sort(StringComparer.Ordinal);
			List<string> lines = new List<string>();
			foreach (string id in ids) {
				lines.Add(id + "=" + _balances[id].ToString(CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
