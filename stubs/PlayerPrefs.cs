// Stand-in for Unity 4's PlayerPrefs: values kept in a text file, one "type key value" line each,
// so a save survives a restart. PLAYERPREFS_PATH names the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(p) ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt") : p;
            }
        }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(Path))
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        string[] kv = line.Split('\t');
                        if (kv.Length == 2) values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
            string dir = System.IO.Path.GetDirectoryName(Path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            // Every Set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(Path, lines);
        }

        static string Get(string key) { string v; Values.TryGetValue(key, out v); return v; }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            // Values are kept untyped, so GetInt parses whatever string the key holds, where Unity
            // returns the default for a key set with another type.
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0); }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
    }
}
