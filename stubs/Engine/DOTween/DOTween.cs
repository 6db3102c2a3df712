// Stand-in for DOTween's DOTween class (the DOTween library is not here): sequences, generic
// value tweens and killing by target.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenRunner.Add(s);
            return s;
        }

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(null, getter, setter, endValue, duration, Mathf.LerpUnclamped);
        }

        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new TweenerCore<int>(null, getter, setter, endValue, duration, (a, b, t) => (int)System.Math.Round(a + (b - a) * t));
        }

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(null, getter, setter, endValue, duration, Vector3.LerpUnclamped);
        }

        /// <summary>
        /// Only tweens whose target is this same object are killed in this stub, while DOTween also
        /// matches tweens by their id.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenRunner.KillTarget(targetOrId, complete);
        }
    }
}
