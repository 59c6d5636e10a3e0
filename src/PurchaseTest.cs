/*
 * Drives the purchase service through a chain of events. Once the store is ready, purchases are
 * restored. A successful restore looks up 100coins and tries a bad and a real purchase. The
 * 100coins purchase callback then buys noads, and the noads callback finishes the test. Any
 * initialisation, purchase or restore failure event logs a failure and ends the test. SetUp must
 * subscribe every handler before StartTest, since each step after the first advances only through
 * an event.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using MobileGameFramework.Purchase;

public class PurchaseTest : TestCase {
    public override void SetUp() {
        MGF.purchase.OnInitialisedEvent += OnInitialised;
        MGF.purchase.OnProductPurchasedEvent += OnProductPurchased;
        MGF.purchase.OnPurchaseRestoredEvent += OnPurchaseRestored;
        MGF.purchase.OnPurchaseDeferredEvent += OnPurchaseDeferred;
        MGF.purchase.OnInitialisedFailedEvent += OnInitialisedFailed;
        MGF.purchase.OnProductPurchasedFailedEvent += OnProductPurchasedFailed;
        MGF.purchase.OnPurchaseRestoredFailedEvent += OnPurchaseRestoredFailed;
    }

    public override void TearDown() {
        MGF.purchase.OnInitialisedEvent -= OnInitialised;
        MGF.purchase.OnProductPurchasedEvent -= OnProductPurchased;
        MGF.purchase.OnPurchaseRestoredEvent -= OnPurchaseRestored;
        MGF.purchase.OnPurchaseDeferredEvent -= OnPurchaseDeferred;
        MGF.purchase.OnInitialisedFailedEvent -= OnInitialisedFailed;
        MGF.purchase.OnProductPurchasedFailedEvent -= OnProductPurchasedFailed;
        MGF.purchase.OnPurchaseRestoredFailedEvent -= OnPurchaseRestoredFailed;
    }

    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());

        // If the store is not ready yet, nothing runs here; OnInitialised starts the restore once
        // initialisation completes.
        if(MGF.purchase.isReady)
            RestorePurchasesTest();
    }
    
    private void RestorePurchasesTest() {
        try
        {
            MGF.purchase.RestorePurchases();
        }
        catch(Exception ex)
        {
            TestFailed("RestorePurchasesTest - Uncaught exception:", ex);
        }
    }

    private void GetPurchaseProductTest() {
        // 100coins must be a configured product; its purchase state is checked later, in
        // HandlePurchasedResponse.
        PurchaseProduct p = MGF.purchase.GetPurchaseProduct("100coins");
        TestAssert.IsNotNull(p, "GetPurchaseProductTest: PurchaseProduct ist null");

        BuyProductTest();
    }

    private void BuyProductTest() {

        bool didThrow = false;
        try
		{
			// An unknown product ID must raise ArgumentException. The real purchase below runs
			// only after this check.
			MGF.purchase.BuyProduct("badID");
		}
		catch(ArgumentException ae)
		{
			didThrow = true;
		}
		catch(Exception ex)
		{
			didThrow = false;
			TestFailed("BuyProductTest - Uncaught exception:", ex);
		}

        if(!didThrow) {
            TestFailed("ArgumentException not thrown for wrong ID");
        }

        try
        {
            // The result arrives through OnProductPurchased or OnPurchaseDeferred, both of which
            // lead to HandlePurchasedResponse.
            MGF.purchase.BuyProduct("100coins");
        }
        catch(Exception ex)
        {
            TestFailed("BuyProductTest - Uncaught exception:", ex);
        }
    }

    private void HandlePurchasedResponse(string productID) {
        Debug.Log("HandlePurchasedResponse: " + productID);
        // For the consumable 100coins, isPurchased is expected to stay false after buying. The
        // handler then buys noads, whose callback re-enters this method.
        if(productID == "100coins") {
            PurchaseProduct currProduct = MGF.purchase.GetPurchaseProduct(productID);
            TestAssert.AreEqual(currProduct.id, productID, "HandlePurchasedResponse: Wrong currProduct.id");
            TestAssert.IsFalse(currProduct.isPurchased, "HandlePurchasedResponse: currProduct.isPurchased should be false");
            TestAssert.AreEqual(currProduct.productType, ProductConfiguration.ProductType.Consumable, "HandlePurchasedResponse: currProduct.productType should be Consumable");
            MGF.purchase.BuyProduct("noads");
        }
        else if(productID == "noads") {
            // The non-consumable noads is expected to report isPurchased true, and only this
            // branch calls OnTestFinished. Product IDs other than these two are ignored.
            PurchaseProduct currProduct = MGF.purchase.GetPurchaseProduct(productID);
            TestAssert.AreEqual(currProduct.id, productID, "HandlePurchasedResponse: Wrong currProduct.id");
            TestAssert.IsTrue(currProduct.isPurchased, "HandlePurchasedResponse: currProduct.isPurchased should be true");
            TestAssert.AreEqual(currProduct.productType, ProductConfiguration.ProductType.NonConsumable, "HandlePurchasedResponse: currProduct.productType should be NonConsumable");

            OnTestFinished();
        }
    }

    // ***************************************************************
    // EVENT HANDLER
    // ***************************************************************
    private void OnInitialised() {
        RestorePurchasesTest();
    }

    private void OnProductPurchased(PurchaseEvent e) {
        HandlePurchasedResponse(e.product.id);
    }

    private void OnPurchaseRestored() {
        GetPurchaseProductTest();
    }

    /// <summary>
    /// A deferred purchase is logged and then handled exactly like a completed one.
    /// </summary>
    private void OnPurchaseDeferred(PurchaseEvent e) {
        Debug.Log("Purchase Deferred");
        HandlePurchasedResponse(e.product.id);
    }

    /// <summary>
    /// Each failure handler records the failure and reports the end of the test at once, so the
    /// event chain stops here.
    /// </summary>
    private void OnInitialisedFailed(PurchaseFailedEvent e) {
        TestFailed("Initialisation failed with Error: " + e.error);
        OnTestFinished();
    }

    private void OnProductPurchasedFailed(PurchaseFailedEvent e) {
        TestFailed("Product Purchase failed with Error: " + e.error);
        OnTestFinished();
    }

    private void OnPurchaseRestoredFailed(PurchaseFailedEvent e) {
        TestFailed("Restore Purchase failed with Error: " + e.error);
        OnTestFinished();
    }
    
}
