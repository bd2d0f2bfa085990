using System;
using System.Collections.Generic;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// One shared instance per type (view models and models the screens share), created on
    /// first request, plus named extension objects.
    /// </summary>
    public static class MtObjectLocator
    {
        private static readonly Dictionary<Type, object> objects = new Dictionary<Type, object>();
        private static readonly Dictionary<string, object> extensions = new Dictionary<string, object>();

        /// <summary>The shared instance of T, created with its parameterless constructor on first use.</summary>
        public static T GetOrDefault<T>() where T : class
        {
            return GetOrDefaultWithPararm<T>();
        }

        /// <summary>The shared instance of T, created with the given constructor arguments on first use.</summary>
        public static T GetOrDefaultWithPararm<T>(params object[] args) where T : class
        {
            lock (objects)
            {
                object obj;
                if (!objects.TryGetValue(typeof(T), out obj))
                {
                    obj = Activator.CreateInstance(typeof(T), args);
                    objects[typeof(T)] = obj;
                }
                return (T)obj;
            }
        }

        /// <summary>Forgets the shared instance of T; the next request creates a new one.</summary>
        public static void Delete<T>()
        {
            lock (objects)
            {
                objects.Remove(typeof(T));
            }
        }

        /// <summary>Keeps a named object (a later one replaces it).</summary>
        public static void AddExt(string key, object value)
        {
            lock (extensions)
            {
                extensions[key] = value;
            }
        }
    }
}
