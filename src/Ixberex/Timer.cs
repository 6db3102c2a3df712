using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Repeating callbacks on the frame loop. Post2Really counts real (unscaled) time, Post2Scale
    /// scaled game time. The callback gets how many times it has fired (1, 2, ...). repeat is the
    /// number of calls: a negative value (-1) repeats until cancelled, 0 calls nothing. Each post
    /// returns a new id above 0 for Cancel.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private readonly List<TimerItem> m_Items = new List<TimerItem>();
        private int m_NextId;

        /// <summary>
        /// Calls callback every interval seconds of real time, repeat times (-1: until cancelled).
        /// An interval of 0 or less fires once per frame.
        /// </summary>
        public int Post2Really(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, false);
        }

        /// <summary>
        /// Like Post2Really, in scaled game time.
        /// </summary>
        public int Post2Scale(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, true);
        }

        /// <summary>
        /// Stops the timer; an unknown or finished id is ignored.
        /// </summary>
        public void Cancel(int id)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (m_Items[i].id == id)
                {
                    m_Items[i].isCancelled = true;
                    m_Items.RemoveAt(i);
                    return;
                }
            }
        }

        private int Post(Action<int> callback, float interval, int repeat, bool isScaled)
        {
            int id = ++m_NextId;
            if (callback == null || repeat == 0)
            {
                return id;
            }

            m_Items.Add(new TimerItem(id, callback, interval, repeat, isScaled));
            return id;
        }

        private void Update()
        {
            if (m_Items.Count == 0)
            {
                return;
            }

            float realDelta = Time.unscaledDeltaTime;
            float scaledDelta = Time.deltaTime;
            // Timers posted by a callback start on the next frame.
            TimerItem[] items = m_Items.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                TimerItem item = items[i];
                if (item.isCancelled)
                {
                    continue;
                }

                item.elapsed += item.isScaled ? scaledDelta : realDelta;
                if (item.interval <= 0f)
                {
                    Fire(item);
                    continue;
                }

                while (!item.isCancelled && item.elapsed >= item.interval)
                {
                    item.elapsed -= item.interval;
                    Fire(item);
                }
            }
        }

        private void Fire(TimerItem item)
        {
            item.count++;
            if (item.repeat > 0 && item.count >= item.repeat)
            {
                // Done before the call, so a callback that cancels its own id finds nothing.
                item.isCancelled = true;
                m_Items.Remove(item);
            }

            try
            {
                item.callback(item.count);
            }
            catch (Exception e)
            {
                Log.e("Timer: callback of timer {0} failed: {1}", item.id, e);
            }
        }

        private class TimerItem
        {
            public readonly int id;
            public readonly Action<int> callback;
            public readonly float interval;
            public readonly int repeat;
            public readonly bool isScaled;
            public float elapsed;
            public int count;
            public bool isCancelled;

            public TimerItem(int id, Action<int> callback, float interval, int repeat, bool isScaled)
            {
                this.id = id;
                this.callback = callback;
                this.interval = interval;
                this.repeat = repeat;
                this.isScaled = isScaled;
            }
        }
    }
}
