using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Small helpers and extensions used across the credit module and the game.
    /// </summary>
    public static class CustomExtensions
    {
        /// <summary>
        /// The distribution channel of this build. Not "bytedance" or "local", so the remote
        /// withdraw settings are fetched.
        /// </summary>
        private const string SDK_CHANNEL = "official";

        private const string DATE_FORMAT = "yyyy-MM-dd";

        private static Action m_AdCommonCallback;

        public static T AddMissingComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// Compares today with the date saved in PlayerPrefs under key and saves today. Returns the
        /// days passed since the saved date: 0 on the same day, 1 or more on a later one; a first run
        /// (nothing saved) or a clock set back counts as 1.
        /// </summary>
        public static int CheckIsNewDay(string key)
        {
            DateTime today = DateTime.Now.Date;
            string saved = PlayerPrefs.GetString(key, "");
            PlayerPrefs.SetString(key, today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            PlayerPrefs.Save();

            DateTime last;
            if (!DateTime.TryParseExact(saved, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out last))
            {
                return 1;
            }

            int days = (today - last.Date).Days;
            if (days == 0)
            {
                return 0;
            }
            return Math.Max(1, days);
        }

        /// <summary>
        /// An instance of the class named typeName (a full name, or a name in T's namespace) when it
        /// is a T; otherwise, and for an empty name, a plain T.
        /// </summary>
        public static T CreateHandler<T>(string typeName) where T : class, new()
        {
            if (!string.IsNullOrEmpty(typeName))
            {
                Type type = Type.GetType(typeName)
                    ?? typeof(T).Assembly.GetType(typeName)
                    ?? typeof(T).Assembly.GetType(typeof(T).Namespace + "." + typeName);
                if (type != null && typeof(T).IsAssignableFrom(type) && !type.IsAbstract
                    && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    return (T)Activator.CreateInstance(type);
                }
                Log.w("CustomExtensions: no handler class {0}, using {1}", typeName, typeof(T).Name);
            }
            return new T();
        }

        /// <summary>
        /// The first toggle under the group that is on, or null.
        /// </summary>
        public static Toggle GetActive(this ToggleGroup group)
        {
            Toggle[] toggles = group.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                if (toggles[i].isOn)
                {
                    return toggles[i];
                }
            }
            return null;
        }

        public static string GetSDKChannel()
        {
            return SDK_CHANNEL;
        }

        /// <summary>
        /// The enum value named by the text (case-insensitive; a number works too), or default(T)
        /// for null or an unknown name.
        /// </summary>
        public static T GetStringEnum<T>(this string text) where T : struct
        {
            T value;
            if (!string.IsNullOrEmpty(text) && Enum.TryParse(text.Trim(), true, out value))
            {
                return value;
            }
            return default(T);
        }

        /// <summary>
        /// Local time of a Unix timestamp in milliseconds. Text that is not a number gives now.
        /// </summary>
        public static DateTime GetTimeFromTimestamp(string msTimestamp)
        {
            long ms;
            if (!long.TryParse(msTimestamp, NumberStyles.Integer, CultureInfo.InvariantCulture, out ms))
            {
                Log.w("CustomExtensions: \"{0}\" is not a timestamp", msTimestamp);
                return DateTime.Now;
            }
            return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
        }

        /// <summary>
        /// Unix time of the date in seconds (a local or unspecified date is taken as local time).
        /// </summary>
        public static string GetTimeStamp(this DateTime time)
        {
            DateTimeOffset offset = time.Kind == DateTimeKind.Utc
                ? new DateTimeOffset(time, TimeSpan.Zero)
                : new DateTimeOffset(time);
            return offset.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Now as Unix time in milliseconds.
        /// </summary>
        public static string GetTimeStampUni()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Now as Unix time in seconds.
        /// </summary>
        public static string GetTimeStampUniSec()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "RRGGBB" or "RRGGBBAA" (a leading '#' is allowed) as a Color; other text gives white.
        /// </summary>
        public static Color HexToColor(this string hex)
        {
            string digits = hex == null ? "" : hex.Trim().TrimStart('#');
            uint rgba;
            if ((digits.Length != 6 && digits.Length != 8)
                || !uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
            {
                Log.w("CustomExtensions: \"{0}\" is not a hex color", hex);
                return Color.white;
            }

            if (digits.Length == 6)
            {
                rgba = (rgba << 8) | 0xFF;
            }
            return new Color(((rgba >> 24) & 0xFF) / 255f, ((rgba >> 16) & 0xFF) / 255f,
                ((rgba >> 8) & 0xFF) / 255f, (rgba & 0xFF) / 255f);
        }

        /// <summary>
        /// Uniform local scale `scale`, no local rotation and, with resetPos, the local origin.
        /// </summary>
        public static void ResetTrans(this Transform trans, int scale = 1, bool resetPos = true)
        {
            trans.localScale = Vector3.one * scale;
            trans.localEulerAngles = Vector3.zero;
            if (resetPos)
            {
                trans.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Stores the callback the ad layer calls after every rewarded ad (one at a time: a new one
        /// replaces the old).
        /// </summary>
        public static void SetAdCommonCallback(Action callback)
        {
            m_AdCommonCallback = callback;
        }

        internal static void InvokeAdCommonCallback()
        {
            if (m_AdCommonCallback != null)
            {
                m_AdCommonCallback();
            }
        }

        public static void SetLocalY(this Transform trans, float y)
        {
            Vector3 pos = trans.localPosition;
            trans.localPosition = new Vector3(pos.x, y, pos.z);
        }
    }
}
