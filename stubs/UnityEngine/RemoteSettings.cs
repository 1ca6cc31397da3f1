// Stand-in for UnityEngine.RemoteSettings (Unity's remote settings service; no server here): every
// getter returns its default and Updated is never raised.
using System;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public static event Action Updated
        {
            add { }
            remove { }
        }

        public static string GetString(string key, string defaultValue = "") { return defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return defaultValue; }
        public static bool GetBool(string key, bool defaultValue = false) { return defaultValue; }
    }
}
