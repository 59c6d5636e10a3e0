/*
 * Unity IAP handler for the Apple App Store that can also restore earlier purchases. Init
 * registers products under their App Store ids. OnInitialized keeps both the store controller and
 * the Apple extensions, and RestorePurchase uses the latter. Restore results arrive in
 * OnTransactionsRestored, which answers with a fresh product list built from the controller or
 * with "Restore Failed". RestorePurchase needs OnInitialized to have run first, since
 * appleExtensions is set only there.
 */
using System;
using UnityEngine.Purchasing;

namespace MobileGameFramework.Purchase
{
    public class PurchaseHandlerAppleAppStore : PurchaseHandlerUnity, IPurchaseHandler, IPurchaseHandlerAppleExtension
    {
        IAppleExtensions appleExtensions;
        /// <summary>
        /// Kept from the latest RestorePurchase call; each call overwrites them.
        /// </summary>
        private Action<PurchaseProduct[]> OnRestoredSuccessfulCallback;
        private Action<string> OnRestoredFailedCallback;
        
        public override void Init(PurchaseConfiguration purchasingConfiguration, Action<PurchaseProduct[]> successfulCallback, Action<string> failureCallback)
        {
            this.OnInitializedSuccessfulCallback = successfulCallback;
            this.OnInitializedFailureCallback = failureCallback;

            var module = StandardPurchasingModule.Instance();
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
                builder.AddProduct(config.id, productType, new IDs { { config.AppleAppStoreID, "AppleAppStore" } });
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public void RestorePurchase(Action<PurchaseProduct[]> callback, Action<string> failureCallback)
        {
            // Callbacks are stored before RestoreTransactions, so they are in place whenever its
            // result arrives.
            this.OnRestoredSuccessfulCallback = callback;
            this.OnRestoredFailedCallback = failureCallback;         
            appleExtensions.RestoreTransactions(OnTransactionsRestored);
        }

        void OnTransactionsRestored(bool success)
        {
            if (success)
            {
                // The list is rebuilt from the controller, so each isPurchased reflects the
                // product's hasReceipt at this moment.
                if (OnRestoredSuccessfulCallback != null)
                    OnRestoredSuccessfulCallback(CreatePurchaseProductsFromLoadedProducts());
            }
            else
            {
                if (OnRestoredFailedCallback != null)
                    OnRestoredFailedCallback("Restore Failed");
            }
        }

        public override void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.storeController = controller;
            // The base OnInitialized is not called; this override stores the controller itself and
            // also fetches IAppleExtensions.
            appleExtensions = extensions.GetExtension<IAppleExtensions>();
                        
            OnInitializedSuccessfulCallback(CreatePurchaseProductsFromLoadedProducts());
        }
    }
}
