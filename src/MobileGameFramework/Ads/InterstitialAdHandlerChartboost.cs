using UnityEngine;
using MobileGameFramework;

namespace MobileGameFramework.Ads
{
	/// <summary>
	/// Chartboost interstitial at the MainMenu location; the adID argument is not used.
	/// </summary>
	public class InterstitialAdHandlerChartboost : IInterstitialAdHandler
	{
		private System.Action OnAdClosedCallback;

		public void Init(string adID)
		{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
		}

		public void ShowAd(System.Action callback)
		{
			// Removing before adding keeps a single subscription, so repeated shows never call the
			// callback twice.
			ChartboostSDK.Chartboost.didDismissInterstitial -= OnAdClosed;
			ChartboostSDK.Chartboost.didDismissInterstitial += OnAdClosed;
			// Only the last callback is kept. A second ShowAd before dismissal replaces it.
			OnAdClosedCallback = callback;
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);
		}

		public bool IsReady()
		{
			// Requests a cache when none is held. The check after the request can still return
			// false.
			if(!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.MainMenu))
			{
				ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
			}

			return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.MainMenu);
		}

		private void OnAdClosed(ChartboostSDK.CBLocation location)
		{
			// Unsubscribes on the first dismissal, so one show calls its callback once.
			ChartboostSDK.Chartboost.didDismissInterstitial -= OnAdClosed;
			OnAdClosedCallback();
		}
	}
}
