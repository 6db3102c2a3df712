// Stand-in for DOTween's Tween (the DOTween library is not here): a timeline of delay, then
// duration x loops, advanced by the frame loop; callbacks fire on start, every update, and once
// on completion. A tween whose Unity target was destroyed is killed silently (DOTween safe mode).
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onStart;
        public TweenCallback onUpdate;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal object m_Target;
        internal float m_Delay;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_Unscaled;
        internal float m_Position;
        internal bool m_Started;
        internal bool m_Completed;
        internal bool m_Killed;
        internal Sequence m_Sequence;

        public object target { get { return m_Target; } }
        public bool active { get { return !m_Killed; } }

        internal bool Infinite { get { return m_Loops < 0; } }
        internal int LoopCount { get { return m_Loops < 0 ? 1 : Math.Max(1, m_Loops); } }

        // Delay plus every loop (one loop when infinite).
        internal float FullDuration { get { return m_Delay + Duration * LoopCount; } }

        internal virtual float Duration { get { return m_Duration; } }

        // Reads start values when the tween starts playing (after its delay).
        internal abstract void Startup();

        // Sets the value for position p (0..1) within loop number loop (already eased and mirrored).
        internal abstract void Apply(int loop, float p, bool yoyoBack);

        // Moves to time t since the tween was created; true once complete.
        internal bool Goto(float t)
        {
            if (m_Killed)
            {
                return true;
            }
            if (m_Target is UnityEngine.Object o && !o)
            {
                m_Killed = true;
                return true;
            }
            if (t < m_Delay)
            {
                return false;
            }
            if (!m_Started)
            {
                m_Started = true;
                Startup();
                Fire(onStart);
                if (m_Killed)
                {
                    return true;
                }
            }
            float local = t - m_Delay;
            float d = Duration;
            bool done = d <= 0f || (!Infinite && local >= d * LoopCount);
            int loop;
            float frac;
            if (done)
            {
                loop = LoopCount - 1;
                frac = 1f;
            }
            else
            {
                loop = (int)(local / d);
                frac = (local - loop * d) / d;
            }
            bool back = m_LoopType == LoopType.Yoyo && loop % 2 == 1;
            float p = back ? 1f - frac : frac;
            Apply(loop, Easing.Evaluate(m_Ease, p), back);
            Fire(onUpdate);
            if (done && !m_Completed && !m_Killed)
            {
                m_Completed = true;
                Fire(onComplete);
            }
            return done;
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        internal void KillNow(bool complete)
        {
            if (m_Killed)
            {
                return;
            }
            if (complete && !Infinite && !m_Completed)
            {
                Goto(FullDuration);
            }
            m_Killed = true;
            Fire(onKill);
        }
    }

    public abstract class Tweener : Tween
    {
    }
}
