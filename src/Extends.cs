using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Extension helpers: random picks, chances, delays, transforms and the readers of
/// "key=value" config dictionaries (lists inside a value are split on '|').
/// </summary>
public static class Extends
{
    #region Random

    /// <summary>
    /// A random item of the list, or the default value when the list is empty.
    /// </summary>
    public static T GetRandom<T>(this List<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// n items of the list in random order, each taken at most once (n is capped at the count).
    /// </summary>
    public static List<T> GetRandomNotRepeat<T>(this List<T> list, int n)
    {
        List<T> pool = new List<T>(list);
        List<T> result = new List<T>();
        n = Mathf.Min(n, pool.Count);
        for (int i = 0; i < n; i++)
        {
            int index = UnityEngine.Random.Range(0, pool.Count);
            result.Add(pool[index]);
            pool.RemoveAt(index);
        }
        return result;
    }

    /// <summary>
    /// True with the given chance, from 0 (never) to 1 (always).
    /// </summary>
    public static bool ToProbty(this float chance)
    {
        return UnityEngine.Random.value < chance;
    }

    #endregion

    #region Time

    /// <summary>
    /// Runs the action after the given seconds of game time, as a coroutine of the behaviour
    /// (so it does not run if the behaviour is destroyed or deactivated first).
    /// </summary>
    public static void DelayMethod(this MonoBehaviour mono, Action action, float seconds)
    {
        mono.StartCoroutine(DelayRoutine(action, seconds));
    }

    private static IEnumerator DelayRoutine(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (action != null)
        {
            action();
        }
    }

    #endregion

    #region Transform and rendering

    /// <summary>
    /// The component T of the first descendant with that name, active or not; null when none.
    /// </summary>
    public static T FindChild<T>(this Transform parent, string name) where T : Component
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                T component = child.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            T found = child.FindChild<T>(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void SetAlpha(this SpriteRenderer spriteRenderer, float a)
    {
        Color color = spriteRenderer.color;
        color.a = a;
        spriteRenderer.color = color;
    }

    public static void SetPositionX(this Transform transform, float x)
    {
        Vector3 position = transform.position;
        position.x = x;
        transform.position = position;
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.position;
        position.y = y;
        transform.position = position;
    }

    #endregion

    #region Text

    /// <summary>
    /// Short number text with at most two decimals: 950 -> "950", 1500 -> "1.5K",
    /// 2500000 -> "2.5M", 3000000000 -> "3B".
    /// </summary>
    public static string ToKilo(this float value)
    {
        string[] units = { string.Empty, "K", "M", "B" };
        double number = value;
        int unit = 0;
        // Rounding may reach 1000 of a unit (999999 -> 1000K), so that moves up a unit as well.
        while (unit < units.Length - 1 && Math.Abs(Math.Round(number, 2)) >= 1000)
        {
            number /= 1000;
            unit++;
        }
        return number.ToString("0.##", CultureInfo.InvariantCulture) + units[unit];
    }

    #endregion

    #region Config readers

    public static string GetString(this Dictionary<string, string> dic, string key, string defValue)
    {
        string value;
        if (dic.TryGetValue(key, out value))
        {
            return value;
        }
        return defValue;
    }

    public static int GetInt(this Dictionary<string, string> dic, string key, int defValue)
    {
        string text;
        int value;
        if (dic.TryGetValue(key, out text)
            && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defValue;
    }

    public static float GetFloat(this Dictionary<string, string> dic, string key, float defValue)
    {
        string text;
        float value;
        if (dic.TryGetValue(key, out text)
            && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defValue;
    }

    /// <summary>
    /// The '|' separated items of the value (empty items left out); an empty list when the key is
    /// missing.
    /// </summary>
    public static List<string> GetStrings(this Dictionary<string, string> dic, string key)
    {
        string text = dic.GetString(key, string.Empty);
        return new List<string>(text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// The '|' separated numbers of the value, or of defValue when the key is missing; items that
    /// are not numbers are left out.
    /// </summary>
    public static List<float> GetFloats(this Dictionary<string, string> dic, string key, string defValue)
    {
        List<float> values = new List<float>();
        string text = dic.GetString(key, defValue);
        foreach (string item in text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            float value;
            if (float.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                values.Add(value);
            }
        }
        return values;
    }

    #endregion
}
