/*
 * Singleton front for in-app purchases. It picks the store handler for the running platform, keeps
 * the loaded product list and turns handler callbacks into C# events. Init builds the
 * platform-to-factory table, creates the handler, keeps it as the Apple extension on iOS, and
 * starts store initialisation. OnInitSuccessful then stores the products, grants owned items in
 * PlayerPrefs and raises OnInitialisedEvent. BuyProduct and RestorePurchases share the isBusy
 * flag, so only one store operation runs at a time and overlapping calls are ignored with a
 * warning. Product lookups need a successful init first, because products stays null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MobileGameFramework.Purchase {
	/**
	 * Manages purchases on every available platform.
	 */
	public class PurchaseManager {
		private static readonly PurchaseManager _instance = new PurchaseManager();
		public delegate void PurchaseManagerInitialisedEventHandler();
		public delegate void PurchaseEventHandler(PurchaseEvent e);
		public delegate void PurchaseFailedEventHandler(PurchaseFailedEvent e);
		public delegate void PurchaseRestoredEventHandler();

		public event PurchaseManagerInitialisedEventHandler OnInitialisedEvent;
		public event PurchaseEventHandler OnProductPurchasedEvent;
		public event PurchaseRestoredEventHandler OnPurchaseRestoredEvent;
		//unused
		public event PurchaseEventHandler OnPurchaseDeferredEvent;

		public event PurchaseFailedEventHandler OnInitialisedFailedEvent;
		public event PurchaseFailedEventHandler OnProductPurchasedFailedEvent;
		public event PurchaseFailedEventHandler OnPurchaseRestoredFailedEvent;

		private Dictionary<string, Func<IPurchaseHandler>> handler;

		/// <summary>
		/// True from the start of a buy or restore until its success or failure callback runs; both
		/// init callbacks also clear it.
		/// </summary>
		private bool isBusy;
		/// <summary>
		/// Null before init, and replaced by each successful init and each successful restore.
		/// </summary>
		private PurchaseProduct[] products;
		private IPurchaseHandler purchaseHandler;
		/// <summary>
		/// Set only on iOS, and RestorePurchases only reaches it on that platform.
		/// </summary>
		private IPurchaseHandlerAppleExtension purchaseHandlerAppleExtension;
		/// <summary>
		/// Remembers which product the pending buy is for, because the handler's success callback
		/// carries no product.
		/// </summary>
		private string currProductID;
		private PurchaseConfiguration purchasingConfiguration;

		/// <summary>
		/// isReady and isFailed are both false until init reports; after that, exactly one of them
		/// is true.
		/// </summary>
		public bool isReady {
			get;
			private set;
		}

		public bool isFailed {
			get;
			private set;
		}

		/**
	 	* Singleton
	 	*/
		private PurchaseManager() {
			isReady = false;
			isFailed = false;
		}

		/**
		 * Singleton
		 */
		public static PurchaseManager instance {
			get {
				return _instance;
			}
		}

		public void Init(PurchaseConfiguration purchasingConfiguration) {
			this.purchasingConfiguration = purchasingConfiguration;
			handler = new Dictionary<string, Func<IPurchaseHandler>>() {
				{ CurrentPlatform.IOS, HandlerCreator<PurchaseHandlerAppleAppStore>.Create },
				{ CurrentPlatform.ANDROID, HandlerCreator<PurchaseHandlerGooglePlay>.Create },
				{ CurrentPlatform.FIREOS, HandlerCreator<PurchaseHandlerAmazonStore>.Create },
				{ CurrentPlatform.EDITOR, HandlerCreator<PurchaseHandlerGooglePlay>.Create },
			};
			// A platform string with no entry makes the indexer throw KeyNotFoundException; the
			// editor uses the Google Play handler.
			purchaseHandler = handler[CurrentPlatform.instance.platform]();
			if (CurrentPlatform.instance.platform == CurrentPlatform.IOS) {
				// The cast succeeds because the iOS handler type implements
				// IPurchaseHandlerAppleExtension.
				purchaseHandlerAppleExtension = (IPurchaseHandlerAppleExtension)purchaseHandler;
			}
			purchaseHandler.Init(purchasingConfiguration, OnInitSuccessful, OnInitFailed);
		}

		/// <summary>
		/// Reuses the configuration and handler from Init, so Init must already have run. Results
		/// come back through the same init callbacks.
		/// </summary>
		public void RetryInit() {
			purchaseHandler.Init(purchasingConfiguration, OnInitSuccessful, OnInitFailed);
		}

		public void BuyProduct(string productID) {
			if (!isBusy) {
				PurchaseProduct product;
				try {
					// A null lookup is turned into an exception, so it is rethrown, like any
					// ArgumentException from the lookup, with the product id in the message.
					product = GetPurchaseProduct(productID) ?? throw new ArgumentException();
				} catch (ArgumentException) {
					throw new ArgumentException("productID " + productID + " not found", nameof(productID));
				}
				// Recorded before the handler call, so the success callback can find the product.
				currProductID = productID;
				// An already purchased product skips the store and reports success at once,
				// raising OnProductPurchasedEvent without setting isBusy.
				if (!product.isPurchased) {
					isBusy = true;
					purchaseHandler.BuyProduct(productID, OnBuyProductSuccessful, OnBuyProductFailed);
				} else {
					Debug.LogWarning("Product already purchased");
					OnBuyProductSuccessful();
				}
			} else {
				Debug.LogWarning("PurchaseManager is busy! Call will be ignored. Deactivate users UI while PurchaseManager is busy to prevent this warning.");
			}
		}

		/**
		 * Restore NonConsumables on iOS. Should not be called on other platforms.
		 * Call only once.
	 	 */
		public void RestorePurchases() {
			// Other platforms get an immediate OnPurchaseRestoredEvent, so callers waiting on it
			// can carry on; products is left untouched.
			if (CurrentPlatform.instance.platform != CurrentPlatform.IOS) {
				Debug.LogWarning("RestorePurchases is only necessary on iOS. This will be ignored on other platforms.");
				if (OnPurchaseRestoredEvent != null) {
					OnPurchaseRestoredEvent();
				}
				return;
			}
			if (!isBusy) {
				isBusy = true;
				purchaseHandlerAppleExtension.RestorePurchase(OnRestoreSuccessful, OnRestoreFailed);
			} else {
				Debug.LogWarning("PurchaseManager is busy! Call will be ignored. Deactivate users UI while PurchaseManager is busy to prevent this warning.");
			}
		}

		public PurchaseProduct GetPurchaseProduct(string productID) {
			// Linear search by exact, case-sensitive id, returning null when no product matches.
			foreach (var product in products) {
                if (product.id.Equals(productID))
                    return product;
            }
            return null;
		}

		public PurchaseProduct[] GetProducts() {
			// Returns the stored array itself, so changes a caller makes to its products affect
			// later lookups.
			return products;
		}

		/// <summary>
		/// Only NonConsumables are marked owned, so consumables keep isPurchased false and can be
		/// bought again. Expects productID to be present in products.
		/// </summary>
		private void UnlockProduct(string productID) {
			PurchaseProduct product = GetPurchaseProduct(productID);
			if (product.productType == ProductConfiguration.ProductType.NonConsumable) {
				product.isPurchased = true;
			}
		}

		private void OnInitSuccessful(PurchaseProduct[] products) {
			isReady = true;
			isFailed = false;
			isBusy = false;
			this.products = products;

			//Unlock products that have been bought but data has not been updated yet
			foreach(var product in products) {
				if(product.isPurchased) {
					// For each bundle, the Purchased key is set only while it reads 0, the value
					// GetInt gives for a missing key, and the matching Opened key is then reset to
					// 0. A bundle already recorded is left alone.
					if (product.id == "StarterBundle")
					{
						if(PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundlePurchased) == 0)
						{
							PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundlePurchased, 1);
							PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundleOpened, 0);
						}
					} 
					else if(product.id == "GoldenBundle")
					{
						if(PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundlePurchased) == 0)
						{
							PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundlePurchased, 1);
							PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundleOpened, 0);
						}
					}
					else if(product.id == "GoldenMonkey")
					{
						// Checks the UnlockedChar key with suffix "2", and activates the powerup
						// only on the first unlock made here.
						if(PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + "2") == 0)
						{
							PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + "2", 1);
							PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_GOLDEN_MONKEY);
						}
					}
					else
					{
						// Any other owned id is turned into a character key through
						// CharacterInfo.ShopIDToPlayerPrefsKey, and that key is set to 1 on every
						// successful init.
						PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + CharacterInfo.ShopIDToPlayerPrefsKey[product.id], 1);
					}
				}
			}

			// Raised after the PlayerPrefs updates, so subscribers already see the granted items.
			if (OnInitialisedEvent != null) {
				OnInitialisedEvent();
			}
		}

		/// <summary>
		/// Leaves products unchanged; RetryInit can be called to try again.
		/// </summary>
		private void OnInitFailed(string error) {
			Debug.Log("OnInitFailed: " + error);
			isReady = false;
			isBusy = false;
			isFailed = true;

			if (OnInitialisedFailedEvent != null) {
				PurchaseFailedEvent eventArgs = new PurchaseFailedEvent();
				eventArgs.error = error;

				OnInitialisedFailedEvent(eventArgs);
			}
		}

		private void OnBuyProductSuccessful() {
			isBusy = false;

			// Runs before the event, so subscribers see a NonConsumable already marked purchased.
			UnlockProduct(currProductID);

			if (OnProductPurchasedEvent != null) {
				PurchaseEvent eventArgs = new PurchaseEvent();
				eventArgs.product = GetPurchaseProduct(currProductID);
				OnProductPurchasedEvent(eventArgs);
			}
		}

		private void OnBuyProductFailed(string error) {
			isBusy = false;
			if (OnProductPurchasedFailedEvent != null) {
				PurchaseFailedEvent eventArgs = new PurchaseFailedEvent();
				eventArgs.error = error;

				OnProductPurchasedFailedEvent(eventArgs);
			}
		}

		private void OnRestoreSuccessful(PurchaseProduct[] products) {
			isBusy = false;
			// The restored list replaces the cached one, including isPurchased values from the
			// store.
			this.products = products;

			if (OnPurchaseRestoredEvent != null) {
				OnPurchaseRestoredEvent();
			}
		}

		private void OnRestoreFailed(string error) {
			isBusy = false;
			if (OnPurchaseRestoredFailedEvent != null) {
				PurchaseFailedEvent eventArgs = new PurchaseFailedEvent();
				eventArgs.error = error;

				OnPurchaseRestoredFailedEvent(eventArgs);
			}
		}
	}
}
