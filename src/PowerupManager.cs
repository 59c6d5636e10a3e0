using System;
using UnityEngine;

/// <summary>
/// Powerups: the Golden Monkey stays active once activated, the others run for
/// Settings.POWERUP_DURATION. Each keeps its end time in PlayerPrefs, so it outlives the session.
/// </summary>
public class PowerupManager
{
	public const string POWERUP_GOLDEN_MONKEY = "GoldenMonkey";
	public const string POWERUP_MORE_COINS = "MoreCoins";
	public const string POWERUP_POWER_PUNCH = "PowerPunch";
	public const string POWERUP_CART = "Cart";

	private static readonly string[] timedPowerups = { POWERUP_MORE_COINS, POWERUP_POWER_PUNCH, POWERUP_CART };

	private PowerupManager() { }
	private static readonly PowerupManager _instance = new PowerupManager();
	public static PowerupManager instance
	{
		get { return _instance; }
	}

	public void ActivatePowerup(string name)
	{
		DateTime endTime = name == POWERUP_GOLDEN_MONKEY ? DateTime.MaxValue : DateTime.UtcNow.AddSeconds(Settings.POWERUP_DURATION);
		PlayerPrefs.SetString(PlayerPrefsKeys.PowerupEndTime + name, endTime.Ticks.ToString());
	}

	public bool IsPowerupActive(string name)
	{
		return GetRemainingSeconds(name) > 0;
	}

	public int GetRemainingSeconds(string name)
	{
		long endTicks = long.Parse(PlayerPrefs.GetString(PlayerPrefsKeys.PowerupEndTime + name, "0"));
		long seconds = (endTicks - DateTime.UtcNow.Ticks) / TimeSpan.TicksPerSecond;
		return (int)Math.Clamp(seconds, 0, int.MaxValue);
	}

	/// <summary>
	/// Activates one of the timed powerups at random and returns its name.
	/// </summary>
	public string UnlockPowerup()
	{
		string name = timedPowerups[UnityEngine.Random.Range(0, timedPowerups.Length)];
		ActivatePowerup(name);
		return name;
	}
}
