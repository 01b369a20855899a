// Stand-in for UnityEngine.PlayerPrefs: kept in a JSON file named by the setting
// COLORSOCCER_PLAYERPREFS (default PlayerPrefs.json), written on Save and on quit.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        private static string FilePath => Environment.GetEnvironmentVariable("COLORSOCCER_PLAYERPREFS") is string path && path.Length > 0 ? path : "PlayerPrefs.json";

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
                return _values;
            }
        }

        /// <summary> Forgets what is in memory: the next use reads the file again. </summary>
        internal static void Reload() => _values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = (long)value;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
