/*
 * Starts Unity IAP for the Amazon store. It stores the init callbacks, registers each configured
 * product under its Amazon id, and hands itself to UnityPurchasing as the store listener,
 * inheriting all listener callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace MobileGameFramework.Purchase
{
	public class PurchaseHandlerAmazonStore : PurchaseHandlerUnity
	{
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
                // Starts as Consumable and is replaced by the configured kind; both values of the
                // framework enum are mapped.
                ProductType productType = ProductType.Consumable;
                if (config.productType == ProductConfiguration.ProductType.Consumable)
                    productType = ProductType.Consumable;
                else if (config.productType == ProductConfiguration.ProductType.NonConsumable)
                    productType = ProductType.NonConsumable;
                // IDs maps the store-specific id to the store name, so the store sees
                // AmazonStoreID while the rest of the code keeps using config.id.
                builder.AddProduct(config.id, productType, new IDs { { config.AmazonStoreID, "AmazonApps" } });
            }

            UnityPurchasing.Initialize(this, builder);
        }
	}
}
