/*
 * Video handler on Chartboost's rewarded video at the main-menu location. ShowAd subscribes to the
 * SDK's complete and dismiss events. A completion sets a flag, and the dismiss hands that flag to
 * the caller's callback and unsubscribes.
 */
using UnityEngine;
using MobileGameFramework;

namespace MobileGameFramework.Ads
{
	public class UnskippableVideoAdHandlerChartboost : IUnskippableVideoAdHandler
	{
		private System.Action<bool> OnVideoFinishedCallback;
		private bool completedRewardedVideo;

		/// <summary>
		/// The adID argument is not used; Init only asks the SDK to cache a rewarded video.
		/// </summary>
		public void Init(string adID)
		{
			ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
		}

		public void ShowAd(System.Action<bool> callback)
		{
			completedRewardedVideo = false;
			// Handlers are added per showing, after any left by a showing that was never dismissed
			// are removed, so each dismiss reports once.
			ChartboostSDK.Chartboost.didDismissRewardedVideo -= OnVideoFinished;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= DidCompleteRewardedVideo;
			ChartboostSDK.Chartboost.didDismissRewardedVideo += OnVideoFinished;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
			OnVideoFinishedCallback = callback;
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
		}

		public bool IsReady()
		{
			// When nothing is cached, a cache request is made, and the result is whatever the SDK
			// reports after that request.
			if(!ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.MainMenu))
			{
				ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
			}

			return ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
		}

		private void OnVideoFinished(ChartboostSDK.CBLocation location)
		{
			ChartboostSDK.Chartboost.didDismissRewardedVideo -= OnVideoFinished;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= DidCompleteRewardedVideo;
			// A dismiss with no prior completion event reports false, which means aborted.
			OnVideoFinishedCallback(completedRewardedVideo);
		}

		private void DidCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
		{
			completedRewardedVideo = true;
		}
	}
}
