/*
 * Base Unity IAP store listener shared by the store-specific handlers. Init registers the
 * configured products and calls UnityPurchasing.Initialize with this object. Unity IAP then calls
 * OnInitialized or OnInitializeFailed, which turn the result into a PurchaseProduct array or an
 * error string for the init callbacks. BuyProduct remembers its callbacks and starts a purchase on
 * the stored controller, and ProcessPurchase and OnPurchaseFailed report the outcome through them.
 * BuyProduct and the product listing both need OnInitialized to have stored the controller.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace MobileGameFramework.Purchase
{
	public class PurchaseHandlerUnity : IPurchaseHandler, IStoreListener
	{
		/// <summary>
		/// Null until OnInitialized runs; every later store access goes through it.
		/// </summary>
		protected IStoreController storeController;

        protected Action<PurchaseProduct[]> OnInitializedSuccessfulCallback;
        protected Action<string> OnInitializedFailureCallback;

        /// <summary>
        /// Replaced on each BuyProduct, so only the latest caller's callbacks are notified.
        /// </summary>
        protected Action OnPurchaseSuccessfulCallback;
        protected Action<string> OnPurchaseFailedCallback;

		public virtual void Init(PurchaseConfiguration purchasingConfiguration, Action<PurchaseProduct[]> successfulCallback, Action<string> failureCallback)
		{
            this.OnInitializedSuccessfulCallback = successfulCallback;
            this.OnInitializedFailureCallback = failureCallback;

            var module = StandardPurchasingModule.Instance();
            // This setting only matters when the module runs Unity's fake store.
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            var builder = ConfigurationBuilder.Instance(module);
            var configs = purchasingConfiguration.productConfigurations;

            foreach (ProductConfiguration config in configs)
            {
                ProductType productType = ProductType.Consumable;
                if (config.productType == ProductConfiguration.ProductType.Consumable)
                    productType = ProductType.Consumable;
                else if (config.productType == ProductConfiguration.ProductType.NonConsumable)
                    productType = ProductType.NonConsumable;
                // Registers each product under its Google Play id, with config.id as the id used
                // everywhere else.
                builder.AddProduct(config.id, productType, new IDs { { config.GooglePlayID, "GooglePlay" } });
            }

            UnityPurchasing.Initialize(this, builder);
        }

		public virtual void BuyProduct(string productID, Action callback, Action<string> failureCallback)
		{
            this.OnPurchaseSuccessfulCallback = callback;
            this.OnPurchaseFailedCallback = failureCallback;
			
            // productID is the game-wide id registered in Init, not the store id.
            this.storeController.InitiatePurchase(productID);
		}

		public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
            this.storeController = controller;
                   
            OnInitializedSuccessfulCallback(CreatePurchaseProductsFromLoadedProducts());
		}

        /// <summary>
        /// Makes two passes over the loaded products. The first counts those available to purchase,
        /// so the array has the exact length, and the second fills it in order. Example: three
        /// products with the second unavailable give an array of two, with the first product at
        /// index 0 and the third at index 1.
        /// </summary>
        protected PurchaseProduct[] CreatePurchaseProductsFromLoadedProducts()
        {
            int numPurchaseProducts = 0;
            foreach (Product product in storeController.products.all)
            {
                if (product.availableToPurchase)
                {
                    numPurchaseProducts++;
                }
            }

            PurchaseProduct[] products = new PurchaseProduct[numPurchaseProducts];
            int productIndex = 0;

            for (int i = 0; i < storeController.products.all.Length; i++)
            {
                Product product = storeController.products.all[i];

                if (product.availableToPurchase)
                {
                    var purchaseProd = new PurchaseProduct();
                    purchaseProd.id = product.definition.id;
                    purchaseProd.title = product.metadata.localizedTitle;
                    purchaseProd.description = product.metadata.localizedTitle;
                    purchaseProd.currency = product.metadata.isoCurrencyCode;
                    // localizedPrice is a decimal, and ToString formats it with the current
                    // culture.
                    purchaseProd.price = product.metadata.localizedPrice.ToString();
                    // hasReceipt marks products that the store already reports as owned.
                    purchaseProd.isPurchased = product.hasReceipt;
                    // A product type other than these two leaves productType at the enum default,
                    // Consumable.
                    if (product.definition.type == ProductType.Consumable)
                    {
                        purchaseProd.productType = ProductConfiguration.ProductType.Consumable;
                    }
                    else if (product.definition.type == ProductType.NonConsumable)
                    {
                        purchaseProd.productType = ProductConfiguration.ProductType.NonConsumable;
                    }

                    products[productIndex++] = purchaseProd;
                }
            }

            return products;
        }

		public virtual void OnInitializeFailed(InitializationFailureReason error)
		{
            // Only the three listed reasons produce a callback; any other value falls through
            // without notifying.
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    OnInitializedFailureCallback("App Not Known");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    OnInitializedFailureCallback("Purchasing Unavailable");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    OnInitializedFailureCallback("NoProducts Available");
                    break;
            }
        }

		/// <summary>
		/// Runs the success callback whatever product e holds. Returning Complete tells Unity IAP
		/// the purchase is finished and need not be delivered again.
		/// </summary>
		public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
            if (OnPurchaseSuccessfulCallback != null)
            {
                OnPurchaseSuccessfulCallback();
            }
            return PurchaseProcessingResult.Complete;
		}

		public virtual void OnPurchaseFailed(Product item, PurchaseFailureReason r)
		{
            if (OnPurchaseFailedCallback != null)
            {
                // The failure reason is passed on as its enum name.
                OnPurchaseFailedCallback(r.ToString());
            }
        }
	}
}
