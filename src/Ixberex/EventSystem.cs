using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Events keyed by enum values. A key is the enum's type together with its value, so values
    /// of different enums never meet even when their numbers are equal. Handlers get the key as
    /// an int and the sender's arguments. EventSystem.S is the shared instance; `new
    /// EventSystem()` makes independent ones.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private readonly Dictionary<KeyValuePair<Type, int>, List<OnEvent>> m_Handlers =
            new Dictionary<KeyValuePair<Type, int>, List<OnEvent>>();

        public EventSystem()
        {
        }

        /// <summary>
        /// Adds the handler under the key. A handler already registered under that key is not
        /// added twice.
        /// </summary>
        public void Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            if (fun == null)
            {
                return;
            }

            KeyValuePair<Type, int> id = MakeKey(key);
            List<OnEvent> list;
            if (!m_Handlers.TryGetValue(id, out list))
            {
                list = new List<OnEvent>();
                m_Handlers.Add(id, list);
            }

            if (!list.Contains(fun))
            {
                list.Add(fun);
            }
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            if (fun == null)
            {
                return;
            }

            KeyValuePair<Type, int> id = MakeKey(key);
            List<OnEvent> list;
            if (m_Handlers.TryGetValue(id, out list))
            {
                list.Remove(fun);
                if (list.Count == 0)
                {
                    m_Handlers.Remove(id);
                }
            }
        }

        /// <summary>
        /// Calls every handler of the key with (int)key and the arguments. Handlers may register or
        /// unregister while this runs: the call goes over a copy, and a handler removed meanwhile
        /// is skipped. Returns whether the key had a handler.
        /// </summary>
        public bool Send<T>(T key, params object[] param) where T : IConvertible
        {
            KeyValuePair<Type, int> id = MakeKey(key);
            List<OnEvent> list;
            if (!m_Handlers.TryGetValue(id, out list))
            {
                return false;
            }

            OnEvent[] handlers = list.ToArray();
            for (int i = 0; i < handlers.Length; i++)
            {
                if (list.Contains(handlers[i]))
                {
                    handlers[i](id.Value, param);
                }
            }
            return handlers.Length > 0;
        }

        private static KeyValuePair<Type, int> MakeKey<T>(T key) where T : IConvertible
        {
            return new KeyValuePair<Type, int>(typeof(T), key.ToInt32(CultureInfo.InvariantCulture));
        }
    }
}
