using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// MonoBehaviour singleton. The first read of S finds the GameObject named like the type (or
    /// creates it, kept across scenes), makes sure it carries the component and calls
    /// OnSingletonInit once.
    /// </summary>
    public abstract class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T m_Instance;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    string name = typeof(T).Name;
                    GameObject go = GameObject.Find(name);
                    // Only a root object or one that already carries T counts, so a same-named
                    // child of some panel is never taken.
                    if (go == null || (go.transform.parent != null && go.GetComponent<T>() == null))
                    {
                        go = new GameObject(name);
                        DontDestroyOnLoad(go);
                    }

                    T component = go.GetComponent<T>();
                    if (component == null)
                    {
                        component = go.AddComponent<T>();
                    }

                    m_Instance = component;
                    m_Instance.OnSingletonInit();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Called once, right after the instance is found or created. The base has nothing to
        /// set up.
        /// </summary>
        public virtual void OnSingletonInit()
        {
        }

        protected virtual void OnApplicationQuit()
        {
            MonoSingleton.isApplicationQuit = true;
        }
    }
}
