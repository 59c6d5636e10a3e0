using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which characters are unlocked (PlayerPrefsKeys.UnlockedChar + id): 0 is the random pick, 1 to
/// CHARACTER_COUNT are the characters.
/// </summary>
public class CharacterUnlocker
{
	private static readonly CharacterUnlocker _instance = new CharacterUnlocker();

	public static CharacterUnlocker instance
	{
		get { return _instance; }
	}

	public int CharsCollectedCount()
	{
		return CollectedChars().Count;
	}

	public int CharsLockedCount()
	{
		return LockedChestChars().Count;
	}

	/// <summary>
	/// Throws when no chest character is left, as Random.Range(0, 0) returns 0 and locked[0] is out
	/// of range. Check CharsLockedCount first.
	/// </summary>
	public int UnlockNewCharacter()
	{
		List<int> locked = LockedChestChars();
		int id = locked[Random.Range(0, locked.Count)];
		PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + id, 1);
		return id;
	}

	/// <summary>
	/// Writes nothing: it returns a random collected id, and throws when none is collected.
	/// </summary>
	public int UnlockOldCharacter()
	{
		List<int> collected = CollectedChars();
		return collected[Random.Range(0, collected.Count)];
	}

	public void ResetCharacters()
	{
		// Starts at 2, so character 1 keeps its state.
		for (int id = 2; id <= Settings.CHARACTER_COUNT; id++)
		{
			PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + id, 0);
		}
	}

	private bool IsUnlocked(int id)
	{
		// Only a stored 1 counts. A missing key reads as 0.
		return PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + id) == 1;
	}

	private List<int> CollectedChars()
	{
		List<int> collected = new List<int>();
		for (int id = 1; id <= Settings.CHARACTER_COUNT; id++)
		{
			if (IsUnlocked(id))
				collected.Add(id);
		}
		return collected;
	}

	// A chest or a bundle never gives the Golden Monkey or the gift characters.
	private List<int> LockedChestChars()
	{
		List<int> locked = new List<int>();
		for (int id = 1; id <= Settings.CHARACTER_COUNT; id++)
		{
			// The Golden Monkey's id is its position + 1, because ids are 1-based.
			if (!IsUnlocked(id) && id != Settings.GOLDEN_MONKEY_POSITION + 1 && id != Settings.FACEBOOK_GIFT_CHARACTER && id != Settings.TWITTER_GIFT_CHARACTER)
				locked.Add(id);
		}
		return locked;
	}
}
