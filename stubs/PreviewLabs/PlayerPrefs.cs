// Stand-in for the PreviewLabs PlayerPrefs script: key-value settings in one file under
// Application.persistentDataPath, read at first use and written by Flush (DeleteAll removes the file).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); } }

        /// <summary>The values of the current data path, read from its file the first time.</summary>
        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out string value) ? int.Parse(value) : 0; }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static bool GetBool(string key) { return Values.TryGetValue(key, out string value) && bool.Parse(value); }

        public static void SetBool(string key, bool value) { Values[key] = value.ToString(); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FilePath);
        }

        public static void Flush()
        {
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }
}
