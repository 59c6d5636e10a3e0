using System;
using System.IO;
using System.Reflection;
using MobileGameFramework;
using UnityEngine;

/// <summary>What the tests share: a fresh engine on a platform, a scene built by the example, objects by path, printed lines.</summary>
static class TestScene
{
	/// <summary>Drops the objects, the services' state and the prefs; builds scenes by name (none for a name the example lacks); sets the platform and lets the next MGFConfiguration initialise the framework again.</summary>
	public static void Reset(string platform)
	{
		IOSNative.Register(typeof(MGF).Assembly);
		EngineHost.Reset();
		ServiceHost.Reset();
		PlayerPrefs.DeleteAll();
		EngineHost.SceneBuilder = name => typeof(Example.Scenes).GetMethod(name)?.Invoke(null, null);
		typeof(CurrentPlatform).GetProperty("platform").SetValue(CurrentPlatform.instance, platform);
		typeof(MGFConfiguration).GetField("isInitialised", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>A fresh scene on that platform, the setup run before it is built; no frame has run yet.</summary>
	public static void Load(string scene, string platform, Action setup)
	{
		Reset(platform);
		setup();
		EngineHost.LoadScene(scene);
	}

	public static void Load(string scene, string platform, params (string key, int value)[] prefs)
	{
		Load(scene, platform, () => { foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value); });
	}

	public static GameObject Obj(string path) { return EngineHost.FindAny(path); }
	public static T Get<T>(string path) { return Obj(path).GetComponent<T>(); }

	/// <summary>What the action prints to standard output.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
