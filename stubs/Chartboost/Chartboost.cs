// Stand-in for the Chartboost ad SDK (ChartboostSDK): rewarded videos and interstitials at a CBLocation,
// cached on a later frame; a shown ad is printed and plays to its end (a video is closed early when
// ServiceHost.adsWatchedToEnd is false), its events raised on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		// cached ads by kind and location; the SDK caches again after each show
		internal static readonly HashSet<string> cached = new HashSet<string>();

		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissInterstitial;

		public static void cacheRewardedVideo(CBLocation location)
		{
			Cache("rewarded video", location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return cached.Contains("rewarded video " + location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			bool toEnd = ServiceHost.adsWatchedToEnd;
			Console.WriteLine("Chartboost: rewarded video at " + location + " shown, " + (toEnd ? "played to its end" : "closed early"));
			EngineHost.NextFrame(() =>
			{
				if (toEnd && didCompleteRewardedVideo != null)
					didCompleteRewardedVideo(location, 1);
				if (didDismissRewardedVideo != null)
					didDismissRewardedVideo(location);
			});
		}

		public static void cacheInterstitial(CBLocation location)
		{
			Cache("interstitial", location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains("interstitial " + location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost: interstitial at " + location + " shown and closed");
			EngineHost.NextFrame(() =>
			{
				if (didDismissInterstitial != null)
					didDismissInterstitial(location);
			});
		}

		static void Cache(string kind, CBLocation location)
		{
			EngineHost.NextFrame(() => cached.Add(kind + " " + location));
		}
	}
}
