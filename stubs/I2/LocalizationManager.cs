// Stand-in for the I2 localization plug-in: terms read from the game's data file Resources/I2Languages.csv
// (a Key column, then one column per language named as SystemLanguage names it; no quoted commas).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static List<string> languages;
        static Dictionary<string, string[]> terms;

        /// <summary>An empty or unknown language reads the first language column.</summary>
        public static string CurrentLanguage { get; set; } = "";

        static void Load()
        {
            if (languages != null) return;
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
            languages = lines[0].Split(',').Skip(1).ToList();
            terms = lines.Skip(1).Where(line => line.Length > 0).Select(line => line.Split(',')).ToDictionary(row => row[0], row => row.Skip(1).ToArray());
        }

        public static bool HasLanguage(string language)
        {
            Load();
            return languages.Contains(language);
        }

        public static string GetTermTranslation(string term)
        {
            Load();
            return terms.TryGetValue(term, out string[] row) ? row[Math.Max(0, languages.IndexOf(CurrentLanguage))] : null;
        }
    }
}
