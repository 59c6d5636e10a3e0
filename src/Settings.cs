/// <summary>
/// Tuning values of the game.
/// </summary>
public static class Settings
{
	// Coins
	public const int RESURRECT_PRICE = 100;
	public const int CHEST_PRICE = 250;

	// Achievement targets, float so that a share of them is a real percentage
	public const float ACHIEVEMENT_COINS_SPENT_1 = 1000f;
	public const float ACHIEVEMENT_COINS_SPENT_2 = 5000f;
	public const float ACHIEVEMENT_COINS_SPENT_3 = 25000f;
	public const float ACHIEVEMENT_CHARACTERS_UNLOCKED_1 = 10f;
	public const float ACHIEVEMENT_CHARACTERS_UNLOCKED_2 = 30f;
	public const float ACHIEVEMENT_CHARACTERS_UNLOCKED_3 = 59f;
	public const int ACHIEVEMENT_TOTAL_STEPS_2_COUNT = 10000;

	// Characters: ids 1..CHARACTER_COUNT; the Golden Monkey is character 2
	public const int CHARACTER_COUNT = 59;
	public const int GOLDEN_MONKEY_POSITION = 1;
	public const int FACEBOOK_GIFT_CHARACTER = 38;
	public const int TWITTER_GIFT_CHARACTER = 15;

	// Powerups (seconds)
	public const int POWERUP_DURATION = 86400;

	// UI (seconds, scale)
	public const float BLACKFADER_FADE_SPEED = 0.5f;
	public const float POPUP_ANIM_TIME = 0.5f;
	public const float SHOP_CHAR_FOCUS_SCALE = 1.5f;
	public const float SHOP_CHAR_ZOOM_TIME = 0.3f;

	// Run
	public const float RETRY_INVINCIBLE_TIME = 3f;

	// Coin gift (seconds)
	public const int GIFT_INTERVAL_SECONDS = 21600;

	// Level placement (steps; max is exclusive)
	public const int START_TILE_AMOUNT = 10;
	public const bool RESET_TUTORIAL = false;
	public const int COIN_AFTER_STEPS_MIN = 8;
	public const int COIN_AFTER_STEPS_MAX = 16;
	public const int COIN_BONUS_AFTER_STEPS_MIN = 2;
	public const int COIN_BONUS_AFTER_STEPS_MAX = 5;
	public const int CART_AFTER_STEPS_MIN = 150;
	public const int CART_AFTER_STEPS_MAX = 300;
	public const int COIN_STONE_AFTER_STEPS_MIN = 60;
	public const int COIN_STONE_AFTER_STEPS_MAX = 120;
	public const int GAMEPLAY_SESSIONS_EASYMODE = 3;
	public const int EASEYMODE_UNTIL_POS = 50;
	public const int MEDIUM_OBSTACLES_UNTIL_POS = 200;
}
