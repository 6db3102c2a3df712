// Stand-in for UnityEngine.Events' UnityEvent family (the Unity engine is not here): runtime
// listeners, called in the order added. Listeners are not serialized, so a clone starts empty.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void AddDelegate(Delegate d)
        {
            m_Listeners.Add(d);
        }

        protected void RemoveDelegate(Delegate d)
        {
            int i = m_Listeners.FindLastIndex(x => x.Equals(d));
            if (i >= 0)
            {
                m_Listeners.RemoveAt(i);
            }
        }

        // A copy, so listeners added or removed while invoking take effect next time.
        protected Delegate[] Listeners()
        {
            return m_Listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            foreach (Delegate d in Listeners())
            {
                ((UnityAction)d)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Listeners())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }

    /// <summary>
    /// Unity also defines UnityEvent types with three and four arguments, but this stub stops at
    /// two.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Listeners())
            {
                ((UnityAction<T0, T1>)d)(arg0, arg1);
            }
        }
    }
}
