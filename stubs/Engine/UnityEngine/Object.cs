// Stand-in for UnityEngine's Object (the Unity engine is not here): names, instance ids, the
// "destroyed equals null" comparison, Instantiate, Destroy and FindObjectOfType.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this stub has no GetInstanceID method, so the id in m_InstanceID is
    /// only used by == and GetHashCode.
    /// </summary>
    public class Object
    {
        private static int s_NextId = 1;

        private int m_InstanceID = s_NextId++;
        private string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? ""; }
        }

        // A real null, or an object that was destroyed, counts as null (Unity's rule).
        private static bool IsDead(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null;
            bool yNull = (object)y == null;
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return x.m_Destroyed;
            }
            if (xNull)
            {
                return y.m_Destroyed;
            }
            return x.m_InstanceID == y.m_InstanceID;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsDead(exists);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_Destroyed;
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // A copy of a non-scene object (asset) with a fresh identity.
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = s_NextId++;
            copy.m_Destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, true);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Object clone = Cloner.Instantiate(original, parent, true);
            Transform t = Cloner.TransformOf(clone);
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // Destroyed at the end of the current frame (or after t seconds).
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsDead(obj))
            {
                Scene.QueueDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsDead(obj))
            {
                Scene.DestroyNow(obj);
            }
        }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, while Unity refuses to destroy an asset
        /// unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            DestroyImmediate(obj);
        }

        // There is only ever one scene, so nothing is unloaded; kept for the callers.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Scene.FindObjects(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Scene.FindObjects(type))
            {
                return o;
            }
            return null;
        }
    }
}
