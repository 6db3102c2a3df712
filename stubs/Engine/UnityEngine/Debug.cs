// Stand-in for UnityEngine's Debug (the Unity engine is not here): writes "[Log] ...",
// "[Warning] ..." and "[Error] ..." lines to the host's log (stderr).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(string kind, string text)
        {
            Host.WriteLog("[" + kind + "] " + text);
        }

        public static void Log(object message) { Write("Log", Text(message)); }
        /// <summary>
        /// The context argument is dropped. LogException also writes an Error line, whereas Unity
        /// keeps a separate Exception log type.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning", Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("Error", Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write("Error", Text(exception)); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }
}
