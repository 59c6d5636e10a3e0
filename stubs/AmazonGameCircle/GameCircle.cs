// Stand-in for the Amazon GameCircle SDK: AGSClient (the service's start), GameCircleSocial (GameCircle as a
// social platform, a SignInService listing every defined achievement), and Whispersync's game data
// (AGSWhispersyncClient, AGSGameDataMap, AGSSyncableString) kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class AGSClient
{
	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		Console.WriteLine("Amazon GameCircle: service started (leaderboards " + supportsLeaderboards + ", achievements " + supportsAchievements + ", Whispersync " + supportsWhispersync + ")");
	}
}

public class GameCircleSocial : SignInService
{
	public static GameCircleSocial Instance { get; } = new GameCircleSocial();

	GameCircleSocial() : base("Amazon GameCircle", true, false)
	{
	}
}

public static class AGSWhispersyncClient
{
	internal static readonly AGSGameDataMap gameData = new AGSGameDataMap();

	public static AGSGameDataMap GetGameData()
	{
		return gameData;
	}
}

public class AGSGameDataMap
{
	internal readonly Dictionary<string, AGSSyncableString> strings = new Dictionary<string, AGSSyncableString>();

	public AGSSyncableString GetLatestString(string name)
	{
		AGSSyncableString value;
		if (!strings.TryGetValue(name, out value))
			strings[name] = value = new AGSSyncableString();
		return value;
	}
}

public class AGSSyncableString
{
	string value = string.Empty;

	public void Set(string val)
	{
		value = val;
	}

	public string GetValue()
	{
		return value;
	}
}
