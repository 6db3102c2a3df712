// Part of the DOTween stand-in: the running tweens, advanced once a frame by the host (game time,
// or real time after SetUpdate(true)). Finished and killed tweens are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenRunner
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        public static void Add(Tween t)
        {
            s_Tweens.Add(t);
        }

        public static void Remove(Tween t)
        {
            s_Tweens.Remove(t);
        }

        public static void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Killed)
                {
                    continue;
                }
                t.m_Position += t.m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                bool done;
                try
                {
                    done = t.Goto(t.m_Position);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                }
                if (done)
                {
                    t.m_Killed = true;
                }
            }
            s_Tweens.RemoveAll(t => t.m_Killed);
        }

        public static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.m_Killed && (target == null || ReferenceEquals(t.m_Target, target)))
                {
                    t.KillNow(complete);
                    count++;
                }
            }
            s_Tweens.RemoveAll(t => t.m_Killed);
            return count;
        }
    }
}
