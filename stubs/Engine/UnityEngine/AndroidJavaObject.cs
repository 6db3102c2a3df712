// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (the Unity engine is not
// here, nor Java): every call answers a default; asking for an AndroidJavaObject gives a new empty
// one so call chains go on.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public string className { get { return m_ClassName; } }

        protected static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("java.lang.Object");
            }
            if (typeof(T) == typeof(AndroidJavaClass))
            {
                return (T)(object)new AndroidJavaClass("java.lang.Class");
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            // There is no Java here; the call has nothing to do.
        }

        public T Call<T>(string methodName, params object[] args) { return Default<T>(); }

        public void CallStatic(string methodName, params object[] args)
        {
            // There is no Java here; the call has nothing to do.
        }

        public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }
        public T Get<T>(string fieldName) { return Default<T>(); }
        public T GetStatic<T>(string fieldName) { return Default<T>(); }

        public void Set<T>(string fieldName, T val)
        {
            // There is no Java here; the call has nothing to do.
        }

        public void Dispose()
        {
            // There is no Java here; the call has nothing to do.
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
