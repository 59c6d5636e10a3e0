// Stand-in for the Unity engine's services: Debug, PlayerPrefs (in memory), Application, SystemInfo, Screen,
// Time and the inspector attributes. The running platform comes from UNITY_PLATFORM (a RuntimePlatform name,
// default WindowsEditor), the device model from UNITY_DEVICE_MODEL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static partial class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message); }
	}

	public static partial class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		// The values are kept in memory only, so there is no file to write.
		public static void Save() { }

		/// <summary>Host control: every stored value, by key.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static partial class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				string name = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
				return Enum.TryParse(name, out RuntimePlatform p) ? p : RuntimePlatform.WindowsEditor;
			}
		}

		public static string persistentDataPath
		{
			get { string path = Path.Combine(Path.GetTempPath(), "unity-persistent"); Directory.CreateDirectory(path); return path; }
		}

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) { Console.WriteLine("[Device] Open URL: " + url); }
	}

	public static partial class SystemInfo
	{
		public static string deviceModel { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL") ?? "PC"; } }
	}

	/// <summary>A phone's screen: 1080 by 1920 pixels at 440 dpi, about 5 inches.</summary>
	public static partial class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 440f; } }
	}

	public static partial class Time
	{
		public const float frameTime = 1f / 30f;
		static float scale = 1f;
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
