// Part of the Unity engine stand-in: work posted from background threads (HTTP outcomes), run
// on the game thread at the start of the next frame.
using System;
using System.Collections.Concurrent;

namespace UnityEngine.StandIn
{
    internal static class MainThread
    {
        private static readonly ConcurrentQueue<Action> s_Queue = new ConcurrentQueue<Action>();

        public static void Post(Action action)
        {
            s_Queue.Enqueue(action);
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
    }
}
