using System;
using System.Collections.Generic;

/// <summary>
/// Named messages. A broadcast calls the listeners of that name whose signature matches the
/// broadcast; listeners of another signature under the same name are skipped.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, List<Delegate>> eventTable = new Dictionary<string, List<Delegate>>();

    public static void AddListener(string eventType, Callback handler)
    {
        AddDelegate(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        AddDelegate(eventType, handler);
    }

    /// <summary>
    /// Removes one registration of the handler; a handler not registered is ignored.
    /// </summary>
    public static void RemoveListener(string eventType, Callback handler)
    {
        List<Delegate> listeners;
        if (handler != null && eventTable.TryGetValue(eventType, out listeners))
        {
            listeners.Remove(handler);
        }
    }

    public static void Broadcast(string eventType)
    {
        foreach (Delegate listener in GetListeners(eventType))
        {
            Callback callback = listener as Callback;
            if (callback != null && IsStillListening(eventType, listener))
            {
                callback();
            }
        }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        foreach (Delegate listener in GetListeners(eventType))
        {
            Callback<T> callback = listener as Callback<T>;
            if (callback != null && IsStillListening(eventType, listener))
            {
                callback(arg1);
            }
        }
    }

    /// <summary>
    /// Removes every listener.
    /// </summary>
    public static void Cleanup()
    {
        eventTable.Clear();
    }

    private static void AddDelegate(string eventType, Delegate handler)
    {
        if (handler == null)
        {
            return;
        }
        List<Delegate> listeners;
        if (!eventTable.TryGetValue(eventType, out listeners))
        {
            listeners = new List<Delegate>();
            eventTable.Add(eventType, listeners);
        }
        listeners.Add(handler);
    }

    /// <summary>
    /// A copy, so listeners may add or remove listeners while a broadcast runs. Listeners of
    /// destroyed objects (a level left behind) are dropped first.
    /// </summary>
    private static Delegate[] GetListeners(string eventType)
    {
        List<Delegate> listeners;
        if (eventTable.TryGetValue(eventType, out listeners))
        {
            listeners.RemoveAll(listener => listener.Target is UnityEngine.Object && (UnityEngine.Object)listener.Target == null);
            return listeners.ToArray();
        }
        return new Delegate[0];
    }

    /// <summary>
    /// A listener removed by an earlier listener of the same broadcast is not called.
    /// </summary>
    private static bool IsStillListening(string eventType, Delegate listener)
    {
        List<Delegate> listeners;
        return eventTable.TryGetValue(eventType, out listeners) && listeners.Contains(listener);
    }
}
