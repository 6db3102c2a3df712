// Part of the Unity engine stand-in: work posted from background threads (HTTP outcomes), run
// on the game thread at the start of the next frame. Work posted before a Host.Reset is dropped.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine.StandIn
{
    internal static class MainThread
    {
        private static readonly ConcurrentQueue<Action> s_Queue = new ConcurrentQueue<Action>();
        private static int s_Generation;

        public static void Post(Action action)
        {
            int generation = Volatile.Read(ref s_Generation);
            s_Queue.Enqueue(() =>
            {
                if (generation == s_Generation)
                {
                    action();
                }
            });
        }

        public static void Drain()
        {
            int count = s_Queue.Count;
            for (int i = 0; i < count && s_Queue.TryDequeue(out Action action); i++)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public static void Clear()
        {
            Interlocked.Increment(ref s_Generation);
            s_Queue.Clear();
        }
    }
}
