using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Project logger: i = info, w = warning, e = error, written through UnityEngine.Debug.
    /// The format forms use string.Format; a message without arguments is written as it is, so
    /// braces in it are safe.
    /// </summary>
    public static class Log
    {
        public static void i(string msg)
        {
            Debug.Log(msg);
        }

        public static void i(string format, params object[] args)
        {
            Debug.Log(Format(format, args));
        }

        public static void i(object msg)
        {
            Debug.Log(ToText(msg));
        }

        public static void w(string msg)
        {
            Debug.LogWarning(msg);
        }

        public static void w(string format, params object[] args)
        {
            Debug.LogWarning(Format(format, args));
        }

        public static void w(object msg)
        {
            Debug.LogWarning(ToText(msg));
        }

        public static void e(string msg)
        {
            Debug.LogError(msg);
        }

        public static void e(string format, params object[] args)
        {
            Debug.LogError(Format(format, args));
        }

        public static void e(object msg)
        {
            Debug.LogError(ToText(msg));
        }

        private static string ToText(object msg)
        {
            return msg == null ? "null" : msg.ToString();
        }

        private static string Format(string format, object[] args)
        {
            if (format == null)
            {
                return "null";
            }

            if (args == null || args.Length == 0)
            {
                return format;
            }

            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                // A bad format string still gets its text and arguments into the log.
                return format + " " + string.Join(", ", Array.ConvertAll(args, ToText));
            }
        }
    }
}
