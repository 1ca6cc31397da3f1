// Stand-in for UnityEngine.Debug (Unity engine): writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            UnityHost.Output(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            // Printed as a plain Log here; Unity marks it as a warning.
            Log(message);
        }

        public static void LogError(object message)
        {
            UnityHost.errors.Add(message == null ? "Null" : message.ToString());
            Log(message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception);
        }
    }
}
