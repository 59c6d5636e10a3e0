// Stand-in for the Unity Ads service (UnityEngine.Advertisements): initialised on a later frame, then every
// placement is ready; a shown ad is printed and plays to its end (unless ServiceHost.adsWatchedToEnd is false),
// its result answered on a later frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; internal set; }

		public static void Initialize(string gameId, bool testMode)
		{
			EngineHost.NextFrame(() => isInitialized = true);
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			bool toEnd = ServiceHost.adsWatchedToEnd;
			Console.WriteLine("Unity Ads: video ad \"" + placementId + "\" shown, " + (toEnd ? "played to its end" : "closed early"));
			EngineHost.NextFrame(() => showOptions.resultCallback(toEnd ? ShowResult.Finished : ShowResult.Skipped));
		}
	}
}
