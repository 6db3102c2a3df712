// Part of the Unity engine stand-in: Instantiate. A hierarchy is rebuilt object by object; each
// component is a new instance (field initializers run) that then gets the original's serialized
// fields. References into the cloned hierarchy point at the clones; other references are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        /// <summary>
        /// Nested plain classes stop being copied at this depth, which is lower than Unity's
        /// serialization depth limit of 10 levels.
        /// </summary>
        private const int MaxDepth = 7;

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneHierarchy(source, parent, worldPositionStays, map);
            return original is GameObject ? root : map[original];
        }

        public static Transform TransformOf(Object o)
        {
            return (o as GameObject)?.transform ?? (o as Component)?.transform;
        }

        private static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldPositionStays, Dictionary<Object, Object> map)
        {
            GameObject root;
            using (Scene.BuildingAssets())
            {
                root = CloneObject(original, map);
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            root.name = original.name + "(Clone)";
            Transform src = original.transform;
            Transform t = root.transform;
            if (parent != null)
            {
                t.SetParentRaw(parent);
            }
            // Only position and rotation are set again in world space. Unity's Instantiate with
            // worldPositionStays also adjusts the scale for the new parent, while here the clone
            // keeps the original's local scale.
            if (parent == null || worldPositionStays)
            {
                t.position = src.position;
                t.rotation = src.rotation;
            }
            Scene.Enter(root);
            return root;
        }

        private static GameObject CloneObject(GameObject o, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(o.name);
            c.m_ActiveSelf = o.m_ActiveSelf;
            map[o] = c;
            map[o.transform] = c.transform;
            c.transform.CopyLocalFrom(o.transform);
            foreach (Component comp in o.m_Components)
            {
                if (!(comp is Transform) && !comp.m_Destroyed)
                {
                    map[comp] = c.AddComponentRaw(comp.GetType());
                }
            }
            foreach (Transform child in o.transform.m_Children)
            {
                if (!child.gameObject.m_Destroyed)
                {
                    CloneObject(child.gameObject, map).transform.SetParentRaw(c.transform);
                }
            }
            return c;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields.Of(src.GetType()))
            {
                if (TryCopy(f.FieldType, f.GetValue(src), map, depth, out object copy))
                {
                    f.SetValue(dst, copy);
                }
            }
        }

        // False when Unity would not serialize the value (the clone keeps its own initializer).
        private static bool TryCopy(Type declared, object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = null;
            bool isList = SerializedFields.IsList(declared, out Type element);
            if (!isList && !SerializedFields.IsSerializableType(declared))
            {
                return false;
            }
            // Here a null plain-class field is left at the clone's own initializer. Unity's
            // serializer never keeps such a field null and gives the clone a new instance.
            if (value == null)
            {
                return typeof(Object).IsAssignableFrom(declared);
            }
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out Object mapped) ? mapped : o;
                return true;
            }
            if (value is string || value is ValueType)
            {
                copy = value;
                return true;
            }
            if (isList)
            {
                if (!SerializedFields.IsSerializableType(element))
                {
                    return false;
                }
                IList source = (IList)value;
                IList result = declared.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(declared);
                for (int i = 0; i < source.Count; i++)
                {
                    TryCopy(element, source[i], map, depth + 1, out object item);
                    if (declared.IsArray)
                    {
                        result[i] = item;
                    }
                    else
                    {
                        result.Add(item);
                    }
                }
                copy = result;
                return true;
            }
            if (depth >= MaxDepth)
            {
                return false;
            }
            Type type = value.GetType();
            object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, instance, map, depth + 1);
            copy = instance;
            return true;
        }
    }
}
