// Stand-in for UnityEngine's Component (the Unity engine is not here).
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Component, this one has no tag, CompareTag, TryGetComponent or SendMessage,
    /// and no Type-taking overloads of the child and parent lookups; only the generic lookups below
    /// and GetComponent(Type) exist.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        // Creates the component with its field initializers run, already bound to its object.
        internal static Component Create(Type type, GameObject owner)
        {
            object raw = RuntimeHelpers.GetUninitializedObject(type);
            Component c = (Component)raw;
            c.m_GameObject = owner;
            System.Reflection.ConstructorInfo ctor = type.GetConstructor(
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                try
                {
                    ctor.Invoke(c, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
            return c;
        }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
    }
}
