using UnityEngine;
using I2.Loc;

namespace I2.Loc{
	public static partial class ScriptLocalization 
	{
		// Duplicate these functions to change the type of arguements in the Get function
		public static string Get (string Term) { return Get (Term, false); }
		public static string Get (string Term, bool FixForRTL) { return Get (Term, FixForRTL, 0); }
		/// <summary>
		/// Shorter overloads default to FixForRTL false and a max line length of 0.
		/// </summary>
		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL ) { return LocalizationManager.GetTermTranslation (Term, FixForRTL, maxLineLengthForRTL); }
	}
}
