// Stand-in for the localisation package's core (I2.Loc.LocalizationManager): reads the game's terms from
// I2/Loc/Terms.tsv next to the build output (a row per term, a "Name [code]" column per language); the
// first language is the one in force at start. DataFile, Reset and IsLoaded are the host's controls.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static List<string> names;
		static List<string> codes;
		static Dictionary<string, string[]> terms;
		static int current;

		/// <summary>Host control: the terms file read on first use.</summary>
		public static string DataFile = Path.Combine(AppContext.BaseDirectory, "I2", "Loc", "Terms.tsv");

		/// <summary>Host control: as at start; the next call reads DataFile again, its first language in force.</summary>
		public static void Reset()
		{
			terms = null;
			current = 0;
		}

		/// <summary>Host control: whether anything has read the terms since the last Reset.</summary>
		public static bool IsLoaded { get { return terms != null; } }

		static void Load()
		{
			if (terms != null)
				return;
			string[] lines = File.ReadAllLines(DataFile);
			names = new List<string>();
			codes = new List<string>();
			string[] header = lines[0].Split('\t');
			for (int i = 1; i < header.Length; i++)
			{
				int open = header[i].IndexOf('[');
				names.Add(header[i].Substring(0, open).Trim());
				codes.Add(header[i].Substring(open + 1, header[i].IndexOf(']') - open - 1));
			}
			terms = new Dictionary<string, string[]>();
			for (int i = 1; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split('\t');
				if (cells[0].Length > 0)
					terms[cells[0]] = cells;
			}
		}

		public static string GetTermTranslation(string Term, bool FixForRTL, int maxLineLengthForRTL)
		{
			Load();
			string[] cells;
			if (!terms.TryGetValue(Term, out cells) || current + 1 >= cells.Length)
				return null;
			return cells[current + 1];
		}

		public static bool HasLanguage(string Language, bool AllowDiscartingRegion, bool Initialize)
		{
			Load();
			return names.Contains(Language);
		}

		public static string CurrentLanguage
		{
			get { Load(); return names[current]; }
			set { Load(); if (names.Contains(value)) current = names.IndexOf(value); }
		}

		public static string CurrentLanguageCode
		{
			get { Load(); return codes[current]; }
		}
	}
}
