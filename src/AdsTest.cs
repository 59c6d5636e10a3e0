/*
 * Checks the ads service as an event-driven chain. StartTest shows an interstitial, closing it
 * triggers an unskippable video, and the video finishing or being aborted ends the test. SetUp
 * must subscribe the handlers before StartTest, because each step advances only when its event
 * fires.
 */
using System;
using UnityEngine;

public class AdsTest : TestCase {
    public override void SetUp() {
        MGF.ads.OnInterstitialAdClosedEvent  += OnInterstitialAdClosed;
        MGF.ads.OnUnskippableVideoAdFinishedEvent  += OnUnskippableVideoAdFinished;
        MGF.ads.OnUnskippableVideoAdAbortedEvent += OnUnskippableVideoAdAborted;
    }

    public override void TearDown() {
        MGF.ads.OnInterstitialAdClosedEvent  -= OnInterstitialAdClosed;
        MGF.ads.OnUnskippableVideoAdFinishedEvent  -= OnUnskippableVideoAdFinished;
        MGF.ads.OnUnskippableVideoAdAbortedEvent -= OnUnskippableVideoAdAborted;
    }

    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        TestShowInterstitialAd();
    }

    private void TestShowInterstitialAd() {
        try {
            MGF.ads.ShowInterstitialAd();
        }
        catch(Exception ex) {
            TestFailed("TestShowInterstitialAd failed", ex);
        }
    }

    /// <summary>
    /// Called only from OnInterstitialAdClosed, so the video is requested after the interstitial
    /// has closed.
    /// </summary>
    private void TestShowUnskippableVideoAd() {
        try {
            MGF.ads.ShowUnskippableVideoAd();
        }
        catch(Exception ex) {
            TestFailed("TestShowUnskippableVideoAd failed", ex);
        }
    }

    private void OnInterstitialAdClosed() {
        TestShowUnskippableVideoAd();
    }
    
    private void OnUnskippableVideoAdFinished() {
        OnTestFinished();
    }

    /// <summary>
    /// An abort is logged as a warning but treated as a normal finish, so it does not mark the test
    /// failed.
    /// </summary>
    private void OnUnskippableVideoAdAborted() {
        Debug.LogWarning("Video Ad Aborted");
        OnUnskippableVideoAdFinished();
    }
} // end class AdsTest
