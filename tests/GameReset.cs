using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the engine stand-in, the saved prefs and the game's singletons back to a fresh start.
/// </summary>
public static class GameReset
{
    public static void Run(int seed = 1)
    {
        UnityHost.Reset();
        UnityHost.log = line => { };
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "slot-tests-playerprefs.json");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        UnityIAPManager.paysForTests = false;
        Messenger.Cleanup();
        foreach (var type in typeof(GameData).Assembly.GetTypes())
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == type && !field.IsLiteral && !field.IsInitOnly && !type.IsEnum)
                {
                    field.SetValue(null, null);
                }
            }
        }
    }

    /// <summary>A fresh start in the host, as `dotnet run --project example` does, stepping
    /// faster than the clock.</summary>
    public static void Boot(bool testMode = false, int seed = 1)
    {
        Run(seed);
        Host.pace = 0.05f;
        Host.print = line => { };
        Host.Boot(testMode);
    }

    /// <summary>The screen's rows as the host prints them.</summary>
    public static string Screen()
    {
        return string.Join("\n", Host.Screen());
    }

    /// <summary>The components T on active objects.</summary>
    public static List<T> Live<T>() where T : Component
    {
        return UnityHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
    }

    /// <summary>The text of the newest active object named (or path-ending in) name.</summary>
    public static string Text(string name)
    {
        return Host.Find(name).First().GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>A new active GameObject with the component, woken as Unity would.</summary>
    public static T Make<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }
}
