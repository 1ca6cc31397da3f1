// Stand-in for UnityEngine.Resources (Unity engine): a prefab template the host registered for the
// path, else a TextAsset from Resources/<path>.json in the output folder, else null (as for art).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (UnityHost.prefabs.TryGetValue(path, out var prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            var found = Load(path);
            if (found is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return (T)(object)go.GetComponent(typeof(T));
            return found as T;
        }
    }
}
