// Stand-in for DOTween's Sequence (the DOTween library is not here): tweens and callbacks placed
// on one timeline (Append after the current end, Join alongside the last one, Insert at a time).
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_LastStart;

        internal Sequence()
        {
            m_Ease = Ease.Linear;
        }

        internal override float Duration
        {
            get
            {
                float end = 0f;
                foreach (Item item in m_Items)
                {
                    end = System.Math.Max(end, item.at + (item.tween != null ? item.tween.FullDuration : 0f));
                }
                return end;
            }
        }

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                TweenRunner.Remove(tween);
                tween.m_Sequence = this;
                m_LastStart = at;
            }
            m_Items.Add(new Item { at = at, tween = tween, callback = callback });
        }

        internal float LastStart { get { return m_LastStart; } }

        internal override void Startup()
        {
            // Each nested tween reads its own start values when its turn comes.
        }

        internal override void Apply(int loop, float p, bool yoyoBack)
        {
            float time = p * Duration;
            foreach (Item item in m_Items.ToArray())
            {
                if (time < item.at)
                {
                    continue;
                }
                if (item.tween != null)
                {
                    item.tween.Goto(time - item.at);
                }
                else if (!item.fired)
                {
                    item.fired = true;
                    Fire(item.callback);
                }
                if (m_Killed)
                {
                    return;
                }
            }
        }
    }
}
