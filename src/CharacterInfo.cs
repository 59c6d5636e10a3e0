/*
 * Holds two static lookups for characters: a table from store product id to character id, kept as
 * the suffix string, and CharNames, the localized names with character id at index id - 1. The two
 * connect through that id: "Character3" maps to "3", so its name is CharNames[2], Red_Hood's;
 * "GoldenMonkey" maps to "2", so CharNames[1]. Any first use of the class runs the static
 * constructor, which fills CharNames. Init replaces the names later.
 */
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// Neither member needs an instance. The table's 56 keys cover ids 2 to 59 except 15 and 38, so id
/// 1 is never reached through a product id.
/// </summary>
public class CharacterInfo
{
	/// <summary>
	/// Store product id to character id (the suffix of PlayerPrefsKeys.UnlockedChar).
	/// The gift characters 15 and 38 are not sold.
	/// </summary>
	public static Dictionary<string, string> ShopIDToPlayerPrefsKey = new Dictionary<string, string>()
	{
		{ "GoldenMonkey", "2" },
		{ "Character3", "3" },
		{ "Character4", "4" },
		{ "Character5", "5" },
		{ "Character6", "6" },
		{ "Character7", "7" },
		{ "Character8", "8" },
		{ "Character9", "9" },
		{ "Character10", "10" },
		{ "Character11", "11" },
		{ "Character12", "12" },
		{ "Character13", "13" },
		{ "Character14", "14" },
		{ "Character16", "16" },
		{ "Character17", "17" },
		{ "Character18", "18" },
		{ "Character19", "19" },
		{ "Character20", "20" },
		{ "Character21", "21" },
		{ "Character22", "22" },
		{ "Character23", "23" },
		{ "Character24", "24" },
		{ "Character25", "25" },
		{ "Character26", "26" },
		{ "Character27", "27" },
		{ "Character28", "28" },
		{ "Character29", "29" },
		{ "Character30", "30" },
		{ "Character31", "31" },
		{ "Character32", "32" },
		{ "Character33", "33" },
		{ "Character34", "34" },
		{ "Character35", "35" },
		{ "Character36", "36" },
		{ "Character37", "37" },
		{ "Character39", "39" },
		{ "Character40", "40" },
		{ "Character41", "41" },
		{ "Character42", "42" },
		{ "Character43", "43" },
		{ "Character44", "44" },
		{ "Character45", "45" },
		{ "Character46", "46" },
		{ "Character47", "47" },
		{ "Character48", "48" },
		{ "Character49", "49" },
		{ "Character50", "50" },
		{ "Character51", "51" },
		{ "Character52", "52" },
		{ "Character53", "53" },
		{ "Character54", "54" },
		{ "Character55", "55" },
		{ "Character56", "56" },
		{ "Character57", "57" },
		{ "Character58", "58" },
		{ "Character59", "59" },
	};

	/// <summary>
	/// Character names in the current language; CharNames[id - 1] is character id's name.
	/// </summary>
	public static string[] CharNames;

	/// <summary>
	/// Runs before the first access to any static member, the product table included, so the names
	/// are read in whichever language is current at that moment.
	/// </summary>
	static CharacterInfo()
	{
		Init();
	}

	/// <summary>
	/// Reads the names again, after a language change.
	/// </summary>
	public static void Init()
	{
		// Each call builds a new array of 59 names and swaps the reference, so code that kept the
		// old array still sees the old language. Ids 56 to 59 come straight from
		// ScriptLocalization, not its Characters group. The entries must stay in id order, since
		// the index is id - 1.
		CharNames = new string[]
		{
			ScriptLocalization.Characters.Adventurer,
			ScriptLocalization.Characters.Golden_Monkey,
			ScriptLocalization.Characters.Red_Hood,
			ScriptLocalization.Characters.Samurai,
			ScriptLocalization.Characters.Witch_Doctor,
			ScriptLocalization.Characters.Doc,
			ScriptLocalization.Characters.Spec_Ops,
			ScriptLocalization.Characters.Icecream_Suit,
			ScriptLocalization.Characters.Wizard,
			ScriptLocalization.Characters.Dryad,
			ScriptLocalization.Characters.Fairy,
			ScriptLocalization.Characters.Vampire,
			ScriptLocalization.Characters.Mummy,
			ScriptLocalization.Characters.Biker,
			ScriptLocalization.Characters.Surgeon,
			ScriptLocalization.Characters.Sensei,
			ScriptLocalization.Characters.Robot,
			ScriptLocalization.Characters.Knight,
			ScriptLocalization.Characters.Pirate,
			ScriptLocalization.Characters.Orc,
			ScriptLocalization.Characters.Jazzman,
			ScriptLocalization.Characters.Hula_Girl,
			ScriptLocalization.Characters.Viking,
			ScriptLocalization.Characters.Caveman,
			ScriptLocalization.Characters.Chef,
			ScriptLocalization.Characters.El_Loco,
			ScriptLocalization.Characters.Quarterback,
			ScriptLocalization.Characters.Bear_Suit,
			ScriptLocalization.Characters.Shorty,
			ScriptLocalization.Characters.Bro,
			ScriptLocalization.Characters.Gentleman,
			ScriptLocalization.Characters.Alien,
			ScriptLocalization.Characters.Punk,
			ScriptLocalization.Characters.Hazmat_Suit,
			ScriptLocalization.Characters.Raider,
			ScriptLocalization.Characters.Swimmer,
			ScriptLocalization.Characters.Fighter,
			ScriptLocalization.Characters.Astronaut,
			ScriptLocalization.Characters.Explorer,
			ScriptLocalization.Characters.Mohawk,
			ScriptLocalization.Characters.Ninja,
			ScriptLocalization.Characters.Climber,
			ScriptLocalization.Characters.Beat_Boy,
			ScriptLocalization.Characters.Giggles,
			ScriptLocalization.Characters.Bandit,
			ScriptLocalization.Characters.Veteran,
			ScriptLocalization.Characters.Boxer,
			ScriptLocalization.Characters.Ninja_Girl,
			ScriptLocalization.Characters.Agent,
			ScriptLocalization.Characters.Pilot,
			ScriptLocalization.Characters.Little_Brat,
			ScriptLocalization.Characters.Shepherd,
			ScriptLocalization.Characters.Devil,
			ScriptLocalization.Characters.Pharaoh,
			ScriptLocalization.Characters.King,
			ScriptLocalization.Baseball_Player,
			ScriptLocalization.Geisha,
			ScriptLocalization.Ghost,
			ScriptLocalization.Lumberjack,
		};
	}
}
