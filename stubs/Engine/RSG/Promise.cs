// Stand-in for RSG's Promise and Promise<T> (the library is not here). Handlers run when the
// promise settles (at once if it already has); an exception thrown by a handler rejects the promise
// that Then/Catch returned. A rejection nobody handles is logged.
using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>
    /// Only Resolve, Reject, Then and Catch exist here. RSG's Promise also has a constructor that
    /// takes a resolver callback, members such as Done and Finally, and the static Promise.All, and
    /// none of these are present.
    /// </summary>
    public class Promise<PromisedT> : IPromise<PromisedT>
    {
        private readonly List<Action> m_Waiting = new List<Action>();
        private bool m_Settled;
        private bool m_Resolved;
        private PromisedT m_Value;
        private Exception m_Error;

        public void Resolve(PromisedT value)
        {
            Settle(true, value, null);
        }

        public void Reject(Exception ex)
        {
            Settle(false, default(PromisedT), ex);
        }

        private void Settle(bool resolved, PromisedT value, Exception error)
        {
            if (m_Settled)
            {
                throw new InvalidOperationException("The promise is already settled.");
            }
            m_Settled = true;
            m_Resolved = resolved;
            m_Value = value;
            m_Error = error;
            if (!resolved && m_Waiting.Count == 0)
            {
                UnityEngine.Debug.LogException(error);
            }
            foreach (Action a in m_Waiting.ToArray())
            {
                a();
            }
            m_Waiting.Clear();
        }

        private void Whenever(Action action)
        {
            if (m_Settled)
            {
                action();
            }
            else
            {
                m_Waiting.Add(action);
            }
        }

        public IPromise Then(Action<PromisedT> onResolved)
        {
            return Then(onResolved, null);
        }

        public IPromise Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            Promise next = new Promise();
            Whenever(() =>
            {
                if (m_Resolved)
                {
                    Promise.Run(next, () => onResolved?.Invoke(m_Value));
                }
                else if (onRejected != null)
                {
                    Promise.Run(next, () => onRejected(m_Error));
                }
                else
                {
                    next.Reject(m_Error);
                }
            });
            return next;
        }

        public IPromise<PromisedT> Catch(Action<Exception> onRejected)
        {
            Promise<PromisedT> next = new Promise<PromisedT>();
            Whenever(() =>
            {
                if (m_Resolved)
                {
                    next.Resolve(m_Value);
                    return;
                }
                try
                {
                    onRejected(m_Error);
                    next.Resolve(default(PromisedT));
                }
                catch (Exception e)
                {
                    next.Reject(e);
                }
            });
            return next;
        }
    }

    public class Promise : IPromise
    {
        private readonly Promise<object> m_Inner = new Promise<object>();

        public void Resolve()
        {
            m_Inner.Resolve(null);
        }

        public void Reject(Exception ex)
        {
            m_Inner.Reject(ex);
        }

        // Runs a handler; the promise resolves after it, or rejects with what it threw.
        internal static void Run(Promise promise, Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                promise.Reject(e);
                return;
            }
            promise.Resolve();
        }

        public IPromise Then(Action onResolved)
        {
            return m_Inner.Then(_ => onResolved?.Invoke());
        }

        public IPromise Then(Action onResolved, Action<Exception> onRejected)
        {
            return m_Inner.Then(_ => onResolved?.Invoke(), onRejected);
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            Promise next = new Promise();
            m_Inner.Then(_ => next.Resolve(), e => Run(next, () => onRejected(e)));
            return next;
        }
    }
}
