// Part of the Unity engine stand-in: finds MonoBehaviour messages (Awake, Update, ...) by name,
// public or not, declared on the type or a base type, and calls them. Exceptions are logged.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        public static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Cache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Cache[key] = found;
            return found;
        }

        // Calls the message if the target has it; returns what it returned (null otherwise).
        public static object Send(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // Like Send, but says when the method does not exist (Invoke, StartCoroutine by name).
        public static object Call(object target, string name)
        {
            if (Find(target.GetType(), name, 0) == null)
            {
                Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " which does not exist.");
                return null;
            }
            return Send(target, name);
        }
    }
}
