/*
 * Singleton that shows interstitial and unskippable video ads and turns their outcomes into
 * events. Init must run first. It picks the IDs for the current platform, with the editor using
 * the iOS IDs, and sets up one interstitial handler plus an ordered list of video handlers. A
 * video request goes to the first ready handler in that list, and its result is reported as either
 * a finished event or an aborted event.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MobileGameFramework.Ads
{
	public class AdManager
	{
		private AdManager() { }
		private static readonly AdManager _instance = new AdManager();
		public static AdManager instance
		{
			get { return _instance; }
		}

		public delegate void AdEventHandler();
		public event AdEventHandler OnInterstitialAdClosedEvent;
		public event AdEventHandler OnUnskippableVideoAdFinishedEvent;
		public event AdEventHandler OnUnskippableVideoAdAbortedEvent;


		// try different handlers
		private List<IUnskippableVideoAdHandler> unskippableVideoHandlerList;

		private Dictionary<string, string> videoAdIDs;
		private Dictionary<string, string> interstitialAdIDs;

		private string unskippableVideoAdID;
		private string interstitialAdID;

		private IInterstitialAdHandler interstitialAdHandler;


		public void Init(AdConfiguration configuration)
		{
			interstitialAdHandler = new InterstitialAdHandlerChartboost();

			videoAdIDs = new Dictionary<string, string>();
			videoAdIDs.Add(CurrentPlatform.IOS, configuration.unskippableVideoAd.iOSID);
			videoAdIDs.Add(CurrentPlatform.ANDROID, configuration.unskippableVideoAd.androidID);
			videoAdIDs.Add(CurrentPlatform.FIREOS, configuration.unskippableVideoAd.kindleFireID);
			videoAdIDs.Add(CurrentPlatform.EDITOR, configuration.unskippableVideoAd.iOSID);

			interstitialAdIDs = new Dictionary<string, string>();
			interstitialAdIDs.Add(CurrentPlatform.IOS, configuration.intersitialAd.iOSID);
			interstitialAdIDs.Add(CurrentPlatform.ANDROID, configuration.intersitialAd.androidID);
			interstitialAdIDs.Add(CurrentPlatform.FIREOS, configuration.intersitialAd.kindleFireID);
			interstitialAdIDs.Add(CurrentPlatform.EDITOR, configuration.intersitialAd.iOSID);

			// These lookups cannot fail, because CurrentPlatform only yields the four keys added
			// above.
			unskippableVideoAdID = videoAdIDs[CurrentPlatform.instance.platform];
			interstitialAdID = interstitialAdIDs[CurrentPlatform.instance.platform];

			// Unskippable Videos
			unskippableVideoHandlerList = new List<IUnskippableVideoAdHandler>();

			// On FireOS only Chartboost is used. Elsewhere Unity Ads comes first and Chartboost
			// second, and ShowUnskippableVideoAd tries them in that order.
			if(CurrentPlatform.instance.platform == CurrentPlatform.FIREOS)
			{
				IUnskippableVideoAdHandler chartboosthandler = new UnskippableVideoAdHandlerChartboost();
				chartboosthandler.Init(unskippableVideoAdID);
				unskippableVideoHandlerList.Add(chartboosthandler);
			}
			else
			{
				IUnskippableVideoAdHandler unityhandler = new UnskippableVideoAdHandlerUnity();
				IUnskippableVideoAdHandler chartboosthandler = new UnskippableVideoAdHandlerChartboost();

				unityhandler.Init(unskippableVideoAdID);
				chartboosthandler.Init(unskippableVideoAdID);

				unskippableVideoHandlerList.Add(unityhandler);
				unskippableVideoHandlerList.Add(chartboosthandler);
			}

			if(interstitialAdHandler != null)
			{
				interstitialAdHandler.Init(interstitialAdID);
			}
		}


		public void ShowInterstitialAd()
		{
			// An ID left empty in the configuration throws here, before any SDK call.
			if(interstitialAdID == string.Empty)
			{
				throw new MissingValueInConfigurationException("interstitialAdID not found in AdConfiguration");
			}

			interstitialAdHandler.ShowAd(OnInterstitialAdClosed);
		}

		public void ShowUnskippableVideoAd()
		{
			if(unskippableVideoAdID == string.Empty)
			{
				throw new MissingValueInConfigurationException("unskippableVideoAdID not found in AdConfiguration");
			}

			// If no handler is ready, nothing is shown and no event is raised, so the caller gets
			// no result at all.
			foreach (IUnskippableVideoAdHandler handler in unskippableVideoHandlerList)
			{
				if(handler.IsReady())
				{
					handler.ShowAd(OnUnskippableVideoAdClosed);
					break;
				}
			}
		}

		public bool IsInterstitialAdReady()
		{
			if(interstitialAdID == string.Empty)
			{
				throw new MissingValueInConfigurationException("interstitialAdID not found in AdConfiguration");
			}

			return interstitialAdHandler.IsReady();
		}

		public bool IsUnskippableVideoAdReady()
		{
			if(unskippableVideoAdID == string.Empty)
			{
				throw new MissingValueInConfigurationException("unskippableVideoAdID not found in AdConfiguration");
			}

			// Returns true as soon as any handler is ready. Each IsReady call may also ask that
			// handler's SDK to cache an ad.
			foreach (IUnskippableVideoAdHandler handler in unskippableVideoHandlerList)
			{
				if(handler.IsReady())
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Events are raised only when there is a subscriber; otherwise the result is dropped.
		/// </summary>
		private void OnInterstitialAdClosed()
		{
			if(OnInterstitialAdClosedEvent != null)
			{
				OnInterstitialAdClosedEvent();
			}
		}

		/// <summary>
		/// finished is true only when the handler saw the video play to the end. A false value
		/// raises the aborted event instead.
		/// </summary>
		private void OnUnskippableVideoAdClosed(bool finished)
		{
			if( finished )
			{
				if(OnUnskippableVideoAdFinishedEvent != null)
				{
					OnUnskippableVideoAdFinishedEvent();
				}
			}
			else
			{
				if(OnUnskippableVideoAdAbortedEvent != null)
				{
					OnUnskippableVideoAdAbortedEvent();
				}
			}
		}
	}
}
