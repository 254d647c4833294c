// Stand-in of Unity's engine: PlayerPrefs, kept in "PlayerPrefs.json" under Application.persistentDataPath
// (read at first use, written by Save).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        // Each value is kept with its kind: "i" int, "f" float, "s" string.
        private static Dictionary<string, string[]> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static Dictionary<string, string[]> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string[]>();
                    if (File.Exists(FilePath))
                    {
                        try
                        {
                            s_Values = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string[]>();
                        }
                        catch (JsonException e)
                        {
                            Debug.LogError("PlayerPrefs: can't read " + FilePath + ": " + e.Message);
                        }
                    }
                }
                return s_Values;
            }
        }

        internal static void Forget()
        {
            s_Values = null;
        }

        private static string Get(string key, string kind)
        {
            string[] v;
            if (key != null && Values.TryGetValue(key, out v) && v.Length == 2 && v[0] == kind)
                return v[1];
            return null;
        }

        public static void SetInt(string key, int value) { Values[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) }; }
        public static void SetFloat(string key, float value) { Values[key] = new[] { "f", value.ToString("R", CultureInfo.InvariantCulture) }; }
        public static void SetString(string key, string value) { Values[key] = new[] { "s", value ?? string.Empty }; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key, "s");
            return v ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            return key != null && Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (key != null)
                Values.Remove(key);
        }

        /// <summary>
        /// Only this writes the file; Unity also saves on quit, so values not saved here are lost.
        /// </summary>
        public static void Save()
        {
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
