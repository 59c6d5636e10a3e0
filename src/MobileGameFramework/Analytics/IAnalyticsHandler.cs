using System.Collections.Generic;

namespace MobileGameFramework.Analytics
{
	public interface IAnalyticsHandler
	{
		void Init(AnalyticsConfiguration configuration);
		void TrackEvent(string eventID);
		/// <summary>
		/// TrackEvent takes no value, a float, an int, or named parameters.
		/// </summary>
		void TrackEvent(string eventID, float value);
		void TrackEvent(string eventID, int value);
		void TrackEvent(string eventID, Dictionary<string, object> dict);
	}
}
