// Stand-in for DOTween's DG.Tweening.Core.TweenerCore (the DOTween library is not here): a tween
// of one value read through a getter and written through a setter.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> m_Getter;
        private readonly DOSetter<T> m_Setter;
        private readonly Func<T, T, float, T> m_Lerp;
        // Turns (start, given end) into the end actually used (relative and rotation modes).
        private readonly Func<T, T, T> m_ResolveEnd;
        private T m_GivenEnd;
        private T m_Start;
        private T m_End;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> resolveEnd = null)
        {
            m_Target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_GivenEnd = endValue;
            m_Duration = duration;
            m_Lerp = lerp;
            m_ResolveEnd = resolveEnd;
            TweenRunner.Add(this);
        }

        internal override void Startup()
        {
            m_Start = m_Getter();
            m_End = m_ResolveEnd != null ? m_ResolveEnd(m_Start, m_GivenEnd) : m_GivenEnd;
        }

        internal override void Apply(int loop, float p, bool yoyoBack)
        {
            // Incremental loops go on from where the previous loop ended.
            float k = m_LoopType == LoopType.Incremental ? loop + p : p;
            m_Setter(m_Lerp(m_Start, m_End, k));
        }
    }
}
