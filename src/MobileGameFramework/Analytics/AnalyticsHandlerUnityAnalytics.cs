/*
 * Forwards tracking calls to Unity Analytics custom events, sending each single value as one
 * parameter named after the event.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using MobileGameFramework.Analytics;

namespace MobileGameFramework.Analytics
{ 
	/// <summary>
	/// Analytics handler for UnityAnalytics service. 
	/// </summary>
	public class AnalyticsHandlerUnityAnalytics : IAnalyticsHandler
	{
		/// <summary>
		/// Does no setup and ignores the configuration.
		/// </summary>
		public void Init (AnalyticsConfiguration configuration)
		{
		}


		public void TrackEvent (string eventID)
		{
			// Events without values still send an empty parameter dictionary.
			UnityEngine.Analytics.Analytics.CustomEvent(eventID, new Dictionary<string, object>());
		}


		public void TrackEvent(string eventID, float value)
		{
			Dictionary<string, object> customParameters = new Dictionary<string, object>();
			// The key is the event id plus "_Data", so TrackEvent("level_end", 3) sends
			// {"level_end_Data": 3}.
			customParameters.Add(eventID + "_Data", value);
			UnityEngine.Analytics.Analytics.CustomEvent(eventID, customParameters);
		}

		public void TrackEvent(string eventID, int value)
		{
			Dictionary<string, object> customParameters = new Dictionary<string, object>();
			customParameters.Add(eventID + "_Data", value);
			UnityEngine.Analytics.Analytics.CustomEvent(eventID, customParameters);
		}


		public void TrackEvent(string eventID, Dictionary<string,object> dict)
		{
			UnityEngine.Analytics.Analytics.CustomEvent(eventID, dict);
		}
	}
}
