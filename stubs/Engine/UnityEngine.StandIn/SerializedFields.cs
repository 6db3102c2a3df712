// Part of the Unity engine stand-in: Unity's rule for which fields are serialized: public or
// [SerializeField], not static, const, readonly or [NonSerialized]; inherited ones included.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class SerializedFields
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, List<FieldInfo>> s_Cache = new Dictionary<Type, List<FieldInfo>>();

        // Base-class fields first, as Unity lays them out.
        public static List<FieldInfo> Of(Type type)
        {
            if (s_Cache.TryGetValue(type, out List<FieldInfo> list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            Stack<Type> chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                chain.Push(t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (IsSerialized(f))
                    {
                        list.Add(f);
                    }
                }
            }
            s_Cache[type] = list;
            return list;
        }

        /// <summary>
        /// Only the field's modifiers and attributes are checked here, so a public field of a type
        /// Unity cannot serialize, such as a Dictionary, still counts in this stub; Unity also
        /// requires the field's type to be serializable.
        /// </summary>
        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // Whether Unity serializes a field (or list element) of this type: primitives, strings, enums,
        // Unity objects, and [Serializable] structs and classes outside System.*.
        public static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        public static bool IsList(Type t, out Type element)
        {
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                element = t.GetElementType();
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                element = t.GetGenericArguments()[0];
                return true;
            }
            element = null;
            return false;
        }
    }
}
