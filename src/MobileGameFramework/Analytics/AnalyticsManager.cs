/*
 * Singleton that forwards event tracking to the handler for the configured provider. Init must run
 * first. Each TrackEvent overload rejects an empty event id and otherwise passes the call straight
 * through.
 */
using UnityEngine;
using System.Collections.Generic;
using MobileGameFramework;

namespace MobileGameFramework.Analytics
{
	/// <summary>
	/// allows tracking of in game events for subsequent analysis via different analytics platforms.
	/// after initialization each platform will be tracked from a single line of code.
	/// Usage: AnalyticsManager.instance.TrackEvent("event_id);
	/// </summary>
	public class AnalyticsManager 
	{
		private AnalyticsManager() { }
		private static readonly AnalyticsManager _instance = new AnalyticsManager();

		public static AnalyticsManager instance
		{
			get { return _instance; }
		}

		private Dictionary<AnalyticsProvider.ServiceProvider, System.Func<IAnalyticsHandler>> handler;
		/// <summary>
		/// This stays null until Init, so any TrackEvent call made before Init throws
		/// NullReferenceException.
		/// </summary>
		private IAnalyticsHandler userTrackingHandler;

		public void Init (AnalyticsConfiguration configuration)
		{
			handler = new Dictionary<AnalyticsProvider.ServiceProvider, System.Func<IAnalyticsHandler>>();
			// Only UnityAnalytics is registered, so choosing GameAnalytics makes the lookup below
			// throw KeyNotFoundException.
			handler.Add(AnalyticsProvider.ServiceProvider.UnityAnalytics, HandlerCreator<AnalyticsHandlerUnityAnalytics>.Create);

			userTrackingHandler = handler[configuration.serviceProvider]();

			userTrackingHandler.Init(configuration);
		}


		public void TrackEvent (string eventID) 
		{
			// Only the empty string is rejected; a null id is not caught here and reaches the
			// handler.
			if (eventID == string.Empty) 
			{
				throw new System.ArgumentException("eventID must not be an empty string", "eventID");
			}
			userTrackingHandler.TrackEvent(eventID);
		}

		public void TrackEvent (string eventID, float value)
		{
			if (eventID == string.Empty) 
			{
				throw new System.ArgumentException("eventID must not be an empty string", "eventID");
			}
			userTrackingHandler.TrackEvent(eventID, value);
		}

		public void TrackEvent (string eventID, int value)
		{
			if (eventID == string.Empty) 
			{
				throw new System.ArgumentException("eventID must not be an empty string", "eventID");
			}
			userTrackingHandler.TrackEvent(eventID, value);
		}
	

		// New tracking method using dictionary for custom parameters
		public void TrackEvent (string eventID, Dictionary<string,object> value)
		{
            // This overload logs the event id before the empty check, so rejected ids are logged
            // too.
            Debug.Log("TrackEvent: " + eventID);
			if (eventID == string.Empty) 
			{
				throw new System.ArgumentException("eventID must not be an empty string", "eventID");
			}
			userTrackingHandler.TrackEvent(eventID, value);
		}
	}
}
