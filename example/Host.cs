/*
 * Drives the game from text commands: Boot registers scene builders and prefab templates and
 * builds scene 0, then Run parses each line and dispatches it. Game effects happen inside
 * UnityHost.Frame, which Wait calls repeatedly and Click and Tap call once after changing input,
 * so a command's result shows after that frame. Find locates objects for Click and Tap by name or
 * path suffix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: boots scene 0, runs the frame loop and carries out the typed commands
/// (screen, click NAME, tap NAME, wait SECONDS).
/// </summary>
public static class Host
{
    public const float FrameSeconds = 1f / 30f;

    /// <summary>Real seconds per game second in wait; tests may go faster.</summary>
    public static float pace = 1f;

    public static Action<string> print = Console.WriteLine;

    public static void Boot(bool testMode)
    {
        NtpServer.Start();
        // Scene builders and templates are registered before scene 0 is built, and the half-second
        // wait lets its first frames run.
        Scenes.Register();
        Prefabs.Register();
        Scenes.Boot(testMode);
        Wait(0.5f);
    }

    /// <summary>Carries out one command line; false on quit.</summary>
    public static bool Run(string line)
    {
        // A count of 2 keeps everything after the command word as one argument, so names may hold
        // spaces; the argument is trimmed since it can start with extra spaces.
        var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "quit":
                return false;
            case "screen":
                foreach (var row in Screen()) print(row);
                break;
            case "click":
                if (!Click(arg)) print("no button or toggle " + arg);
                break;
            case "tap":
                if (!Tap(arg)) print("no object " + arg);
                break;
            case "wait":
                // Invariant culture reads the decimal point as a dot whatever the machine's
                // locale, so wait 0.5 means half a second.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            default:
                print("commands: screen, click NAME, tap NAME, wait SECONDS, quit");
                break;
        }
        return true;
    }

    /// <summary>Advances game time in frames, paced by the clock.</summary>
    public static void Wait(float seconds)
    {
        var clock = Stopwatch.StartNew();
        float done = 0f;
        // The 1e-4 margin absorbs float error from summing 1/30, so wait 1 runs 30 frames and not
        // a 31st.
        while (done < seconds - 1e-4f)
        {
            UnityHost.Frame(FrameSeconds);
            done += FrameSeconds;
            // Milliseconds the game is ahead of real time, scaled by pace: after one frame at pace
            // 1 the target is 33 ms, so if 5 ms have passed it sleeps 28; at pace 0 it never
            // sleeps.
            int ahead = (int)(done * pace * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    public static List<string> Screen()
    {
        var data = GameData.Instance;
        var rows = new List<string>
        {
            "coins: " + Number(data.totalCoins.data),
            "diamonds: " + data.totalDiamonds.data,
            "level: " + data.curLevel.data,
            "exp: " + Number(data.curExp.data),
            "bet: " + Number(data.GetCurBet()),
        };
        var live = UnityHost.Objects.Where(o => o.activeInHierarchy).ToList();
        rows.Add("buttons: " + string.Join(", ", live.SelectMany(o => o.GetComponents<Button>()).Where(b => b.IsInteractable()).Select(b => Name(b.gameObject))));
        rows.Add("toggles: " + string.Join(", ", live.SelectMany(o => o.GetComponents<Toggle>()).Where(t => t.isActiveAndEnabled).Select(t => Name(t.gameObject) + "=" + (t.isOn ? "on" : "off"))));
        foreach (var text in live.SelectMany(o => o.GetComponents<Text>()).Where(t => t.isActiveAndEnabled))
        {
            rows.Add("text " + Name(text.gameObject) + ": " + text.text.Replace("\n", " / "));
        }
        // Reels show only inside a level; rows 1 to 3 and groups 1 to 5 are the in-game cards,
        // printed one row a line.
        if (Cards.instance != null && BaseLevel.instance != null)
        {
            rows.Add("reels:");
            for (int row = 1; row <= 3; row++)
            {
                var symbols = new List<string>();
                for (int group = 1; group <= 5; group++) symbols.Add(Cards.GetCardType(group, row).ToString());
                rows.Add("  " + string.Join(" ", symbols));
            }
        }
        return rows;
    }

    /// <summary>Presses the newest active button or toggle named NAME (or ending in the path NAME).</summary>
    public static bool Click(string name)
    {
        foreach (var go in Find(name))
        {
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            var pointer = go.GetComponent<IPointerDownHandler>();
            // Tries a button, then a toggle, then a pointer-down handler; an object with none of
            // these usable is skipped for the next match.
            if (button != null && button.IsInteractable()) button.Press();
            else if (toggle != null && toggle.IsInteractable()) toggle.Press();
            else if (pointer != null) pointer.OnPointerDown(new PointerEventData());
            else continue;
            // One frame runs so the press takes effect before the command returns.
            UnityHost.Frame(FrameSeconds);
            return true;
        }
        return false;
    }

    /// <summary>Touches the screen where object NAME is, for one frame.</summary>
    public static bool Tap(string name)
    {
        var go = Find(name).FirstOrDefault();
        var cam = Camera.main;
        if (go == null || cam == null) return false;
        Vector3 at = cam.WorldToScreenPoint(go.transform.position);
        Input.mousePosition = at;
        Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
        UnityHost.Frame(FrameSeconds);
        // Clearing the touches keeps the tap to a single frame.
        Input.touches = new Touch[0];
        return true;
    }

    /// <summary>Active objects named NAME or whose path ends with NAME, newest first.</summary>
    public static IEnumerable<GameObject> Find(string name)
    {
        var live = UnityHost.Objects;
        // Walking from the last index yields newest first, and the lazy yield lets Click stop at
        // its first usable match.
        for (int i = live.Count - 1; i >= 0; i--)
        {
            var go = live[i];
            // The leading slashes make matches whole names: Button matches /Lobby/Button but not
            // /Lobby/SpinButton.
            if (go.activeInHierarchy && ("/" + Path(go)).EndsWith("/" + name)) yield return go;
        }
    }

    public static string Name(GameObject go)
    {
        // Dropping the suffix lets instantiated copies be found by their template's name.
        return go.name.Replace("(Clone)", "");
    }

    private static string Path(GameObject go)
    {
        var parent = go.transform.parent;
        return parent == null ? Name(go) : Path(parent.gameObject) + "/" + Name(go);
    }

    private static string Number(float value)
    {
        // The decimal conversion prints large values in plain digits, e.g. 100000000 rather than
        // 1E+08.
        return ((decimal)value).ToString(CultureInfo.InvariantCulture);
    }
}
