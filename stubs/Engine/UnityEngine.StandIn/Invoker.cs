// Part of the Unity engine stand-in: MonoBehaviour.Invoke/InvokeRepeating timers on game time.
// As in Unity they keep running while the behaviour is disabled; destroying it cancels them.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Invoker
    {
        private sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
            public bool done;
        }

        private static readonly List<Entry> s_Entries = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            s_Entries.Add(new Entry { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
            {
                if (e.owner == owner && (method == null || e.method == method))
                {
                    e.done = true;
                }
            }
            s_Entries.RemoveAll(e => e.done);
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Entries.Exists(e => !e.done && e.owner == owner && (method == null || e.method == method));
        }

        public static void Update()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.done || e.due > Time.time)
                {
                    continue;
                }
                if (e.owner.m_Destroyed)
                {
                    e.done = true;
                    continue;
                }
                // A repeat of zero or less fires once here, while Unity's InvokeRepeating rejects
                // a repeat rate that is not above zero with an error.
                if (e.repeat > 0f)
                {
                    e.due += e.repeat;
                }
                else
                {
                    e.done = true;
                }
                Messages.Call(e.owner, e.method);
            }
            s_Entries.RemoveAll(e => e.done);
        }
    }
}
