/*
 * Sets up a sample store: the Example component, on Start, creates an ExampleEventHandler and then
 * opens ExampleWindow. The handler's constructor subscribes one of its methods to each listed
 * StoreEvents event. Only onUnexpectedStoreError does anything, logging the code; every other
 * handler is an empty hook where game logic can be added.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Soomla;
using Soomla.Store;
using Soomla.Store.Example;

namespace Soomla.Store.Example
{
	/// <summary>
	/// Subscribes the example's store event handler and opens the example store window on Start.
	/// </summary>
	public class Example : MonoBehaviour {

		// Use this for initialization
		void Start () {
			// The instance is not kept in a field; it stays alive through the delegates added to
			// the static StoreEvents events, so its handlers keep firing.
			new ExampleEventHandler();
			// Subscribing before the window opens means events raised while it opens already reach
			// the handler.
			ExampleWindow.OpenWindow();
		}
	}


	/// <summary>
	/// This class is a implementation of every event that can be
	/// received from our Store.
	/// </summary>
	public class ExampleEventHandler {

		/// <summary>
		/// Construct this only once: nothing here removes the subscriptions, so a second instance
		/// would run a second handler for every event.
		/// </summary>
		public ExampleEventHandler(){
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;
			
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		}

		public void onUnexpectedStoreError(int errorCode) {
			// Logs the numeric error code under the ExampleEventHandler tag through SoomlaUtils.
			SoomlaUtils.LogError ("ExampleEventHandler", "error with code: " + errorCode);
		}

		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		}

		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
		}
		
		/// <summary>
		/// Receives the purchased item, the payload string and the extra key-value data that come
		/// with a market purchase.
		/// </summary>
		public void onMarketPurchase(
            PurchasableVirtualItem pvi, 
            string payload,
            Dictionary<string, string> extra) {
		}

		public void onItemPurchased(
            PurchasableVirtualItem pvi, 
            string payload) {
		}

		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
		}

		public void onMarketRefund(PurchasableVirtualItem pvi) {
		}

		/// <summary>
		/// Receives the upgraded good and its current upgrade level object.
		/// </summary>
		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
		}

		public void onGoodEquipped(EquippableVG good) {
		}

		public void onGoodUnequipped(EquippableVG good) {
		}

		/// <summary>
		/// Receives the currency along with the two integers the store passes for its balance and
		/// the added amount.
		/// </summary>
		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		}

		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
		}

		public void onBillingSupported() {
		}

		public void onBillingNotSupported() {
		}

		public void onRestoreTransactionsStarted() {
		}

		/// <summary>
		/// The flag reports whether restoring transactions succeeded.
		/// </summary>
		public void onRestoreTransactionsFinished(bool success) {
		}

		public void onSoomlaStoreInitialized() {
		}

		public void onIabServiceStarted() {
		}
		
		public void onIabServiceStopped() {
		}
	}
}
