/*
 * Exposes each localization term as a static read-only property, so callers write
 * ScriptLocalization.Coins instead of passing the term string by hand. Every getter forwards its
 * key to Get, which passes it to LocalizationManager.GetTermTranslation with RTL fixing off and a
 * line length of 0, so the lookup runs again on each read, against the current language, with
 * nothing cached here. Character names appear twice: inside the nested Characters class with keys
 * prefixed by "Characters/", and at the top level with the bare name, and the two read different
 * terms. Get comes from the other declaration of this partial class.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
        /// <summary>
        /// Holds the terms whose keys start with "Characters/": ScriptLocalization.Characters.Ninja
        /// reads "Characters/Ninja" while ScriptLocalization.Ninja reads the separate term "Ninja".
        /// Nesting lets the same identifier exist at both levels without a name clash. Each name
        /// here also has a top-level twin, but the top level has five characters this class lacks,
        /// such as Geisha and Lumberjack.
        /// </summary>
        public static class Characters
        {
            /// <summary>
            /// Each read runs Get("Characters/Adventurer"), then Get(term, false), then Get(term,
            /// false, 0), then LocalizationManager.GetTermTranslation, so the text returned follows
            /// whatever language is current at the moment of the read.
            /// </summary>
            public static string Adventurer { get { return Get("Characters/Adventurer"); } }
            /// <summary>
            /// Spaces in a key become underscores in the identifier because C# names cannot hold
            /// them; the string passed to Get keeps the space and must equal the term name
            /// GetTermTranslation looks up.
            /// </summary>
            public static string Red_Hood { get { return Get("Characters/Red Hood"); } }
            public static string Samurai { get { return Get("Characters/Samurai"); } }
            public static string Witch_Doctor { get { return Get("Characters/Witch Doctor"); } }
            public static string Doc { get { return Get("Characters/Doc"); } }
            public static string Spec_Ops { get { return Get("Characters/Spec Ops"); } }
            public static string Icecream_Suit { get { return Get("Characters/Icecream Suit"); } }
            public static string Wizard { get { return Get("Characters/Wizard"); } }
            public static string Dryad { get { return Get("Characters/Dryad"); } }
            public static string Fairy { get { return Get("Characters/Fairy"); } }
            public static string Vampire { get { return Get("Characters/Vampire"); } }
            public static string Mummy { get { return Get("Characters/Mummy"); } }
            public static string Biker { get { return Get("Characters/Biker"); } }
            public static string Surgeon { get { return Get("Characters/Surgeon"); } }
            /// <summary>
            /// This reads "Characters/Golden Monkey", while the top-level Golden_Monkey reads
            /// "Golden Monkey"; Golden_Monkey_Text has no counterpart in this class.
            /// </summary>
            public static string Golden_Monkey { get { return Get("Characters/Golden Monkey"); } }
            public static string Sensei { get { return Get("Characters/Sensei"); } }
            public static string Robot { get { return Get("Characters/Robot"); } }
            public static string Knight { get { return Get("Characters/Knight"); } }
            public static string Pirate { get { return Get("Characters/Pirate"); } }
            public static string Orc { get { return Get("Characters/Orc"); } }
            public static string Jazzman { get { return Get("Characters/Jazzman"); } }
            public static string Hula_Girl { get { return Get("Characters/Hula Girl"); } }
            public static string Viking { get { return Get("Characters/Viking"); } }
            public static string Caveman { get { return Get("Characters/Caveman"); } }
            public static string Chef { get { return Get("Characters/Chef"); } }
            public static string El_Loco { get { return Get("Characters/El Loco"); } }
            public static string Quarterback { get { return Get("Characters/Quarterback"); } }
            public static string Bear_Suit { get { return Get("Characters/Bear Suit"); } }
            public static string Shorty { get { return Get("Characters/Shorty"); } }
            public static string Bro { get { return Get("Characters/Bro"); } }
            public static string Gentleman { get { return Get("Characters/Gentleman"); } }
            public static string Alien { get { return Get("Characters/Alien"); } }
            public static string Punk { get { return Get("Characters/Punk"); } }
            public static string Hazmat_Suit { get { return Get("Characters/Hazmat Suit"); } }
            public static string Raider { get { return Get("Characters/Raider"); } }
            public static string Swimmer { get { return Get("Characters/Swimmer"); } }
            public static string Fighter { get { return Get("Characters/Fighter"); } }
            public static string Astronaut { get { return Get("Characters/Astronaut"); } }
            public static string Explorer { get { return Get("Characters/Explorer"); } }
            public static string Mohawk { get { return Get("Characters/Mohawk"); } }
            public static string Ninja { get { return Get("Characters/Ninja"); } }
            public static string Climber { get { return Get("Characters/Climber"); } }
            public static string Beat_Boy { get { return Get("Characters/Beat Boy"); } }
            public static string Giggles { get { return Get("Characters/Giggles"); } }
            public static string Bandit { get { return Get("Characters/Bandit"); } }
            public static string Veteran { get { return Get("Characters/Veteran"); } }
            public static string Boxer { get { return Get("Characters/Boxer"); } }
            public static string Ninja_Girl { get { return Get("Characters/Ninja Girl"); } }
            public static string Agent { get { return Get("Characters/Agent"); } }
            public static string Pilot { get { return Get("Characters/Pilot"); } }
            public static string Little_Brat { get { return Get("Characters/Little Brat"); } }
            public static string Shepherd { get { return Get("Characters/Shepherd"); } }
            public static string Devil { get { return Get("Characters/Devil"); } }
            public static string Pharaoh { get { return Get("Characters/Pharaoh"); } }
            public static string King { get { return Get("Characters/King"); } }
        }
        /// <summary>
        /// Top-level terms start here. Each identifier copies its key's letters and case as they
        /// stand, so "yes notify me" gives yes_notify_me while "Coins" stays Coins.
        /// </summary>
        public static string yes_notify_me { get { return Get("yes notify me"); } }
		/// <summary>
		/// A key that starts with a digit gets a leading underscore because a C# identifier cannot
		/// begin with a number: "3 Random Characters" gives _3_Random_Characters.
		/// </summary>
		public static string _3_Random_Characters { get { return Get("3 Random Characters"); } }
		public static string _3_Random_Powerups { get { return Get("3 Random Powerups"); } }
		/// <summary>
		/// Adventurer and Golden_Monkey sit among the general terms rather than in the character
		/// block that starts at Agent, yet both still have twins inside Characters.
		/// </summary>
		public static string Adventurer { get { return Get("Adventurer"); } }
		public static string Alternate_Controls { get { return Get("Alternate Controls"); } }
		/// <summary>
		/// "Bonus chest" and "bonus level" differ in capitals as well as words, and the identifiers
		/// keep that case, so Bonus_chest and bonus_level must be typed exactly.
		/// </summary>
		public static string Bonus_chest { get { return Get("Bonus chest"); } }
		public static string bonus_level { get { return Get("bonus level"); } }
		public static string buy_bundle { get { return Get("buy bundle"); } }
		public static string buy_character_text { get { return Get("buy character text"); } }
		public static string Buttons { get { return Get("Buttons"); } }
		/// <summary>
		/// Feature terms come in pairs, a name and a "... Text" body, as with Cart_Boost and
		/// Cart_Boost_Text; a screen showing both reads both properties, since neither getter
		/// derives one from the other.
		/// </summary>
		public static string Cart_Boost_Text { get { return Get("Cart Boost Text"); } }
		public static string Cart_Boost { get { return Get("Cart Boost"); } }
		/// <summary>
		/// Numbered title and description terms pair up by their shared number. Properties cannot
		/// be indexed, so choosing one from a counter means calling Get directly: for n = 2,
		/// Get("characters " + n + " title") builds "characters 2 title", the same key
		/// characters_2_title reads.
		/// </summary>
		public static string characters_1_description { get { return Get("characters 1 description"); } }
		public static string characters_1_title { get { return Get("characters 1 title"); } }
		public static string characters_2_description { get { return Get("characters 2 description"); } }
		public static string characters_2_title { get { return Get("characters 2 title"); } }
		public static string characters_3_description { get { return Get("characters 3 description"); } }
		public static string characters_3_title { get { return Get("characters 3 title"); } }
		public static string characters_4_description { get { return Get("characters 4 description"); } }
		public static string characters_4_title { get { return Get("characters 4 title"); } }
		public static string Coin_Rush_Text { get { return Get("Coin Rush Text"); } }
		public static string Coin_Rush { get { return Get("Coin Rush"); } }
		public static string Coins { get { return Get("Coins"); } }
		/// <summary>
		/// Same title/description scheme, numbered 1 to 3 for coins spent; the steps and total
		/// steps groups below follow it with 1 to 4 and 1 to 3.
		/// </summary>
		public static string coins_spent_1_description { get { return Get("coins spent 1 description"); } }
		public static string coins_spent_1_title { get { return Get("coins spent 1 title"); } }
		public static string coins_spent_2_description { get { return Get("coins spent 2 description"); } }
		public static string coins_spent_2_title { get { return Get("coins spent 2 title"); } }
		public static string coins_spent_3_description { get { return Get("coins spent 3 description"); } }
		public static string coins_spent_3_title { get { return Get("coins spent 3 title"); } }
		public static string Controls { get { return Get("Controls"); } }
		public static string debug { get { return Get("debug"); } }
		public static string earn_coins_faster { get { return Get("earn coins faster"); } }
		public static string editundo { get { return Get("editundo"); } }
		public static string Exclusive_Characters { get { return Get("Exclusive Characters"); } }
		public static string gift_ready_text { get { return Get("gift ready text"); } }
		public static string Gift_Reminder_Text { get { return Get("Gift Reminder Text"); } }
		public static string Gift_Reminder { get { return Get("Gift Reminder"); } }
		public static string Golden_Bundle { get { return Get("Golden Bundle"); } }
		public static string Golden_Monkey_Text { get { return Get("Golden Monkey Text"); } }
		public static string Golden_Monkey { get { return Get("Golden Monkey"); } }
		public static string homespun { get { return Get("homespun"); } }
		/// <summary>
		/// Here the number is joined to the word with no space, "Idols Text1", unlike "steps 1
		/// title" where it stands apart; a key built at runtime has to follow each group's own
		/// pattern.
		/// </summary>
		public static string Idols_Text1 { get { return Get("Idols Text1"); } }
		public static string Idols_Text2 { get { return Get("Idols Text2"); } }
		public static string info { get { return Get("info"); } }
		public static string language { get { return Get("language"); } }
		/// <summary>
		/// Other characters that identifiers cannot hold, here the parentheses, also become
		/// underscores, so "leaderboard suffix (Plural)" yields a double underscore before Plural
		/// and a trailing one after it.
		/// </summary>
		public static string leaderboard_suffix__Plural_ { get { return Get("leaderboard suffix (Plural)"); } }
		public static string leaderboard_suffix__Singular_ { get { return Get("leaderboard suffix (Singular)"); } }
		public static string leaderboard_title { get { return Get("leaderboard title"); } }
		public static string new_text { get { return Get("new text"); } }
		public static string no { get { return Get("no"); } }
		public static string open { get { return Get("open"); } }
		public static string Pick_a_chest { get { return Get("Pick a chest"); } }
		public static string Power_Punsh_Text { get { return Get("Power Punsh Text"); } }
		public static string Power_Punsh { get { return Get("Power Punsh"); } }
		public static string powerup_description { get { return Get("powerup description"); } }
		public static string powerup_title { get { return Get("powerup title"); } }
		public static string Purchased { get { return Get("Purchased"); } }
		/// <summary>
		/// Inside ScriptLocalization an unqualified Random now names this string property, so any
		/// code added to this class that wants UnityEngine.Random must write out the namespace.
		/// </summary>
		public static string Random { get { return Get("Random"); } }
		public static string rate_us_text { get { return Get("rate us text"); } }
		public static string rate_us_title { get { return Get("rate us title"); } }
		/// <summary>
		/// restore and Restore_Purchases read separate terms, so they can translate to different
		/// text.
		/// </summary>
		public static string restore { get { return Get("restore"); } }
		public static string Restore_Purchases { get { return Get("Restore Purchases"); } }
		public static string revive { get { return Get("revive"); } }
		/// <summary>
		/// Five screenshot terms, 1 to 5; as with the other numbered groups, picking one by a
		/// runtime number means calling Get("screenshot " + n) rather than these properties.
		/// </summary>
		public static string screenshot_1 { get { return Get("screenshot 1"); } }
		public static string screenshot_2 { get { return Get("screenshot 2"); } }
		public static string screenshot_3 { get { return Get("screenshot 3"); } }
		public static string screenshot_4 { get { return Get("screenshot 4"); } }
		public static string screenshot_5 { get { return Get("screenshot 5"); } }
		public static string share_character_text { get { return Get("share character text"); } }
		public static string share_character_unlocked_text { get { return Get("share character unlocked text"); } }
		public static string share_score_text { get { return Get("share score text"); } }
		public static string Starter_Bundle { get { return Get("Starter Bundle"); } }
		public static string steps_1_description { get { return Get("steps 1 description"); } }
		public static string steps_1_title { get { return Get("steps 1 title"); } }
		public static string steps_2_description { get { return Get("steps 2 description"); } }
		public static string steps_2_title { get { return Get("steps 2 title"); } }
		public static string steps_3_description { get { return Get("steps 3 description"); } }
		public static string steps_3_title { get { return Get("steps 3 title"); } }
		public static string steps_4_description { get { return Get("steps 4 description"); } }
		public static string steps_4_title { get { return Get("steps 4 title"); } }
		public static string total_steps_1_description { get { return Get("total steps 1 description"); } }
		public static string total_steps_1_title { get { return Get("total steps 1 title"); } }
		public static string total_stepts_2_description { get { return Get("total stepts 2 description"); } }
		public static string total_stepts_2_title { get { return Get("total stepts 2 title"); } }
		public static string total_stepts_3_description { get { return Get("total stepts 3 description"); } }
		public static string total_stepts_3_title { get { return Get("total stepts 3 title"); } }
		public static string try_again { get { return Get("try again"); } }
		public static string unlocked { get { return Get("unlocked"); } }
		/// <summary>
		/// The control labels exist in two forms, "Use Buttons" and "Use Touch" here and the bare
		/// "Buttons" and "Touch" elsewhere in this class; each is its own term and is translated on
		/// its own.
		/// </summary>
		public static string Use_Buttons { get { return Get("Use Buttons"); } }
		public static string Use_Touch { get { return Get("Use Touch"); } }
		/// <summary>
		/// Bare character terms run from here to the end in alphabetical order of key, with Touch
		/// sorted in among them. Baseball_Player, Geisha, Ghost, Lumberjack and Taekwondo_Fighter
		/// have no counterpart under Characters.
		/// </summary>
		public static string Agent { get { return Get("Agent"); } }
		public static string Alien { get { return Get("Alien"); } }
		public static string Astronaut { get { return Get("Astronaut"); } }
		public static string Bandit { get { return Get("Bandit"); } }
		public static string Baseball_Player { get { return Get("Baseball Player"); } }
		public static string Bear_Suit { get { return Get("Bear Suit"); } }
		public static string Beat_Boy { get { return Get("Beat Boy"); } }
		public static string Biker { get { return Get("Biker"); } }
		public static string Boxer { get { return Get("Boxer"); } }
		public static string Bro { get { return Get("Bro"); } }
		public static string Caveman { get { return Get("Caveman"); } }
		public static string Chef { get { return Get("Chef"); } }
		public static string Climber { get { return Get("Climber"); } }
		public static string Devil { get { return Get("Devil"); } }
		public static string Doc { get { return Get("Doc"); } }
		public static string Dryad { get { return Get("Dryad"); } }
		public static string El_Loco { get { return Get("El Loco"); } }
		public static string Explorer { get { return Get("Explorer"); } }
		public static string Fairy { get { return Get("Fairy"); } }
		public static string Fighter { get { return Get("Fighter"); } }
		public static string Geisha { get { return Get("Geisha"); } }
		public static string Gentleman { get { return Get("Gentleman"); } }
		public static string Ghost { get { return Get("Ghost"); } }
		public static string Giggles { get { return Get("Giggles"); } }
		public static string Hazmat_Suit { get { return Get("Hazmat Suit"); } }
		public static string Hula_Girl { get { return Get("Hula Girl"); } }
		public static string Icecream_Suit { get { return Get("Icecream Suit"); } }
		public static string Jazzman { get { return Get("Jazzman"); } }
		public static string King { get { return Get("King"); } }
		public static string Knight { get { return Get("Knight"); } }
		public static string Little_Brat { get { return Get("Little Brat"); } }
		public static string Lumberjack { get { return Get("Lumberjack"); } }
		public static string Mohawk { get { return Get("Mohawk"); } }
		public static string Mummy { get { return Get("Mummy"); } }
		public static string Ninja { get { return Get("Ninja"); } }
		public static string Ninja_Girl { get { return Get("Ninja Girl"); } }
		public static string Orc { get { return Get("Orc"); } }
		public static string Pharaoh { get { return Get("Pharaoh"); } }
		public static string Pilot { get { return Get("Pilot"); } }
		public static string Pirate { get { return Get("Pirate"); } }
		public static string Punk { get { return Get("Punk"); } }
		public static string Quarterback { get { return Get("Quarterback"); } }
		public static string Raider { get { return Get("Raider"); } }
		public static string Red_Hood { get { return Get("Red Hood"); } }
		public static string Robot { get { return Get("Robot"); } }
		public static string Samurai { get { return Get("Samurai"); } }
		public static string Sensei { get { return Get("Sensei"); } }
		public static string Shepherd { get { return Get("Shepherd"); } }
		public static string Shorty { get { return Get("Shorty"); } }
		public static string Spec_Ops { get { return Get("Spec Ops"); } }
		public static string Surgeon { get { return Get("Surgeon"); } }
		public static string Swimmer { get { return Get("Swimmer"); } }
		public static string Taekwondo_Fighter { get { return Get("Taekwondo Fighter"); } }
		/// <summary>
		/// Touch is a control label, not a character, even though it sits in this block; Use_Touch
		/// reads a different key.
		/// </summary>
		public static string Touch { get { return Get("Touch"); } }
		public static string Vampire { get { return Get("Vampire"); } }
		public static string Veteran { get { return Get("Veteran"); } }
		public static string Viking { get { return Get("Viking"); } }
		public static string Witch_Doctor { get { return Get("Witch Doctor"); } }
		public static string Wizard { get { return Get("Wizard"); } }
	}
}
