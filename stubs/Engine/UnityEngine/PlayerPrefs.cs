// Stand-in for UnityEngine's PlayerPrefs (the Unity engine is not here): kept in
// <persistentDataPath>/PlayerPrefs.json, written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's PlayerPrefs, this stub has no SetFloat, GetFloat, HasKey, DeleteKey or
    /// DeleteAll, and each Set call writes the file at once, where Unity writes only on Save or
    /// when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_Store;
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        // Reloads when persistentDataPath points somewhere else.
        private static Store Data
        {
            get
            {
                string file = FilePath;
                if (s_Store == null || s_LoadedFrom != file)
                {
                    s_LoadedFrom = file;
                    s_Store = new Store();
                    if (File.Exists(file))
                    {
                        try
                        {
                            s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) ?? new Store();
                        }
                        catch (JsonException e)
                        {
                            Debug.LogError("PlayerPrefs: cannot read " + file + ": " + e.Message);
                        }
                    }
                }
                return s_Store;
            }
        }

        private static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value ?? "";
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
