// Stand-in for UnityEngine's MonoBehaviour (the Unity engine is not here): coroutines and
// Invoke timers, driven by the host's frame loop.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's MonoBehaviour, this stub has no StopAllCoroutines and no StopCoroutine that
    /// takes a method name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            object result = Messages.Call(this, methodName);
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: '" + methodName + "' is not a coroutine method of " + GetType().Name);
                return null;
            }
            return StartCoroutine(routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Invoker.Add(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Invoker.Add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Invoker.Cancel(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Invoker.Cancel(this, methodName);
        }

        public bool IsInvoking()
        {
            return Invoker.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Invoker.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
