// Stand-in for the Unity engine: PlayerPrefs, kept in one JSON file so they survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string filePath = "playerprefs.json";
        static Store store;

        /// <summary>The file that Save writes; setting it reads that file afresh, as a new launch would.</summary>
        public static string path
        {
            get => filePath;
            set { filePath = value; store = null; }
        }

        static Store Data => store ??= File.Exists(filePath)
            ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath))
            : new Store();

        public static void SetInt(string key, int value) => Data.ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Data.strings[key] = value;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void Save() => File.WriteAllText(filePath, JsonSerializer.Serialize(Data));
    }
}
