// Part of the Unity engine stand-in: runs coroutines on the frame loop. A coroutine runs at once
// up to its first yield; null (or any other value) resumes next frame, WaitForSeconds after game
// time, WaitForEndOfFrame at the end of the frame, an IEnumerator runs nested, a Coroutine is awaited.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        /// <summary>
        /// This method does no activity check on the owner, whereas Unity refuses to start a
        /// coroutine on an inactive GameObject and logs an error.
        /// </summary>
        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Coroutine c)
        {
            if (c != null && c.m_Owner == owner)
            {
                c.m_Done = true;
            }
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Running)
            {
                if (c.m_Owner == owner && c.m_Routine == routine)
                {
                    c.m_Done = true;
                }
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running)
            {
                if (c.m_Owner == owner)
                {
                    c.m_Done = true;
                }
            }
        }

        // The per-frame phase after Update.
        public static void Update()
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (!c.m_Done && !(c.m_WaitFor is WaitForEndOfFrame) && IsReady(c))
                {
                    Step(c);
                }
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        public static void EndOfFrame()
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (!c.m_Done && c.m_WaitFor is WaitForEndOfFrame)
                {
                    Step(c);
                }
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        private static bool IsReady(Coroutine c)
        {
            switch (c.m_WaitFor)
            {
                case WaitForSeconds _:
                    return Time.frameCount >= c.m_ResumeFrame && Time.time >= c.m_ResumeAt;
                case WaitForSecondsRealtime _:
                    return Time.frameCount >= c.m_ResumeFrame && Time.realtimeSinceStartup >= c.m_ResumeAt;
                case Coroutine other:
                    return other.m_Done;
                default:
                    return Time.frameCount >= c.m_ResumeFrame;
            }
        }

        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                // This step checks only whether the owner was destroyed, whereas in Unity
                // deactivating the owner's GameObject also ends its coroutines.
                if (c.m_Owner.m_Destroyed)
                {
                    c.m_Done = true;
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        c.m_Done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_WaitFor = y;
                c.m_ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w)
                {
                    c.m_ResumeAt = Time.time + w.m_Seconds;
                }
                else if (y is WaitForSecondsRealtime r)
                {
                    c.m_ResumeAt = Time.realtimeSinceStartup + r.m_Seconds;
                }
                return;
            }
        }
    }
}
