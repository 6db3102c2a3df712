// Stand-in for DOTween's TweenSettingsExtensions (the DOTween library is not here): chained
// settings and callbacks, and building sequences.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// These setters have no check, so a null tween throws here and a killed one is still
        /// changed. DOTween's setters return a null or killed tween unchanged.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }

        // loops -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.m_Loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.m_LoopType = loopType;
            return SetLoops(t, loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        // True: advanced by real time, ignoring Time.timeScale.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.m_Unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.Duration, t, null);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.LastStart, t, null);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t, null);
            return s;
        }
    }
}
