// Part of the Unity engine stand-in: finds a type by simple (or full) name across the loaded
// assemblies, skipping types in System.*; non-abstract matches come first.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class TypeFinder
    {
        private static readonly Dictionary<Assembly, Type[]> s_Types = new Dictionary<Assembly, Type[]>();

        private static Type[] TypesOf(Assembly asm)
        {
            if (s_Types.TryGetValue(asm, out Type[] types))
            {
                return types;
            }
            try
            {
                types = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = Array.FindAll(e.Types, t => t != null);
            }
            s_Types[asm] = types;
            return types;
        }

        private static bool SkipAssembly(Assembly asm)
        {
            string n = asm.GetName().Name ?? "";
            return asm.IsDynamic || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard";
        }

        public static Type Find(string name, Type baseType)
        {
            Type abstractMatch = null;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (SkipAssembly(asm))
                {
                    continue;
                }
                foreach (Type t in TypesOf(asm))
                {
                    if ((t.Name != name && t.FullName != name) || t.IsGenericTypeDefinition || !baseType.IsAssignableFrom(t))
                    {
                        continue;
                    }
                    if (t.Namespace != null && t.Namespace.StartsWith("System"))
                    {
                        continue;
                    }
                    if (!t.IsAbstract)
                    {
                        return t;
                    }
                    abstractMatch = abstractMatch ?? t;
                }
            }
            return abstractMatch;
        }
    }
}
