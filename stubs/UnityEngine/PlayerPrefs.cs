// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in one JSON file, so values last
// between runs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The file the values live in; the host or a test may point it elsewhere.</summary>
        public static string path = "playerprefs.json";
        private static Dictionary<string, string> values;
        private static string loadedPath;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedPath != path)
                {
                    loadedPath = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // This stub rewrites the whole file on every set; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            // A key set by SetInt or SetFloat reads back here as its text; Unity returns the
            // default when the stored type differs.
            return Values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            loadedPath = path;
            if (File.Exists(path)) File.Delete(path);
        }
    }
}
