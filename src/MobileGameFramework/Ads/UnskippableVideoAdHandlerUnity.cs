/*
 * Video handler on Unity Ads using the fixed "rewardedVideo" placement. It initializes with the
 * given ID where the platform supports it and maps each show result onto a finished flag.
 */
using UnityEngine;
using MobileGameFramework;

namespace MobileGameFramework.Ads
{
	public class UnskippableVideoAdHandlerUnity : IUnskippableVideoAdHandler
	{
		private System.Action<bool> OnVideoFinishedCallback;
		private string adPlacementZone = "rewardedVideo";

		public void Init(string adID)
		{
			if(UnityEngine.Advertisements.Advertisement.isSupported)
			{
				UnityEngine.Advertisements.Advertisement.Initialize(adID, false);
			}
		}

		public void ShowAd(System.Action<bool> callback)
		{
			OnVideoFinishedCallback = callback;

			UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
			options.resultCallback = OnVideoFinished;
			
			UnityEngine.Advertisements.Advertisement.Show(adPlacementZone, options);
		}

		public bool IsReady()
		{
			// Returns false when Init skipped initialization on an unsupported platform.
			return UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady(adPlacementZone);
		}

		private void OnVideoFinished(UnityEngine.Advertisements.ShowResult result)
		{
			// Failed and Skipped report false and Finished reports true. Any other result leaves
			// the callback uncalled.
			if(result == UnityEngine.Advertisements.ShowResult.Failed || result == UnityEngine.Advertisements.ShowResult.Skipped)
			{
				OnVideoFinishedCallback(false);
			}
			else if(result == UnityEngine.Advertisements.ShowResult.Finished)
			{
				OnVideoFinishedCallback(true);
			}
		}
	}
}
