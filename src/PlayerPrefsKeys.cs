/// <summary>
/// Every PlayerPrefs key the game reads; each value equals its name.
/// </summary>
public static class PlayerPrefsKeys
{
	/// <summary>
	/// The value is the stored key: renaming one leaves data saved under the old key unread.
	/// </summary>
	public const string CartPlacementCounter = "CartPlacementCounter";
	public const string CoinCount = "CoinCount";
	public const string CoinPlacementCounter = "CoinPlacementCounter";
	public const string CoinStonePlacementCounter = "CoinStonePlacementCounter";
	public const string ContinueSkips = "ContinueSkips";
	public const string GameplayCount = "GameplayCount";
	public const string GoldenBundleOpened = "GoldenBundleOpened";
	public const string GoldenBundlePurchased = "GoldenBundlePurchased";
	public const string IdolCounter = "IdolCounter";
	public const string MuteSound = "MuteSound";
	public const string NextGiftTime = "NextGiftTime";
	public const string PowerupEndTime = "PowerupEndTime";
	public const string SelectedPlayerID = "SelectedPlayerID";
	public const string SessionCount = "SessionCount";
	public const string ShowNotifications = "ShowNotifications";
	public const string StarterBundleOpened = "StarterBundleOpened";
	public const string StarterBundlePurchased = "StarterBundlePurchased";
	public const string StepsTotal = "StepsTotal";
	public const string TopScore = "TopScore";
	public const string TutorialMastered = "TutorialMastered";
	/// <summary>
	/// A prefix: the key is this plus a character id, e.g. UnlockedChar2 for id 2.
	/// </summary>
	public const string UnlockedChar = "UnlockedChar";
	public const string UnlockedIdol = "UnlockedIdol";
	public const string UseButtonControls = "UseButtonControls";
}
