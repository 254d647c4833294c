// Stand-in of Unity's engine: finding script classes by their simple name (the content files name
// components and main-asset classes that way), in every loaded assembly.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeNames
    {
        private static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            Type found;
            if (s_Cache.TryGetValue(name, out found))
                return found;
            found = Search(name);
            if (found == null)
            {
                // Assemblies referenced but not loaded yet (e.g. the plug-ins) are loaded, then searched.
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (AssemblyName r in a.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(r);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                found = Search(name);
            }
            if (found != null)
                s_Cache[name] = found;
            return found;
        }

        /// <summary>Only the engine and the assemblies built against it hold script classes.</summary>
        private static bool SeesEngine(Assembly a)
        {
            if (a == typeof(Object).Assembly)
                return true;
            foreach (AssemblyName r in a.GetReferencedAssemblies())
            {
                if (r.Name == "UnityEngine")
                    return true;
            }
            return false;
        }

        private static Type Search(string name)
        {
            Type fallback = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic || !SeesEngine(a))
                    continue;
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || t.Name != name)
                        continue;
                    if (typeof(Object).IsAssignableFrom(t))
                        return t;
                    if (fallback == null)
                        fallback = t;
                }
            }
            return fallback;
        }
    }
}
