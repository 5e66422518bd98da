// Stand-in for the Soomla store plug-in, as far as src uses it: StoreInventory.BuyItem, the store events and item
// types, SoomlaUtils.LogError, and the example's ExampleWindow. Billing answers unpaid: a purchase is started and
// then cancelled, never reported as bought (OnMarketPurchase is raised by no code here).
using System;
using System.Collections.Generic;

namespace Soomla {
	public static class SoomlaUtils {
		public static void LogError(string tag, string message) {
			UnityEngine.Debug.LogError(tag + " " + message);
		}
	}
}

namespace Soomla.Store {
	public class PurchasableVirtualItem { public string ItemId; }
	public class VirtualGood : PurchasableVirtualItem { }
	public class EquippableVG : VirtualGood { }
	public class UpgradeVG : VirtualGood { }
	public class VirtualCurrency { }

	public static class StoreEvents {
		public delegate void Action();

		public static Action OnBillingSupported, OnBillingNotSupported, OnRestoreTransactionsStarted, OnSoomlaStoreInitialized, OnIabServiceStarted, OnIabServiceStopped;
		public static Action<int> OnUnexpectedStoreError;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted, OnItemPurchaseStarted, OnMarketPurchaseCancelled, OnMarketRefund;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action<EquippableVG> OnGoodEquipped, OnGoodUnEquipped;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
	}

	public static class StoreInventory {
		public static void BuyItem(string itemId) {
			var item = new PurchasableVirtualItem { ItemId = itemId };
			UnityEngine.Debug.Log("Store: purchase of " + itemId + " not paid");
			if (StoreEvents.OnMarketPurchaseStarted != null) StoreEvents.OnMarketPurchaseStarted(item);
			if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}

namespace Soomla.Store.Example {
	public static class ExampleWindow {
		// The example store window is a device UI; here opening it shows nothing.
		public static void OpenWindow() { }
	}
}
