using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace PriteNor.Core
{
    /// <summary>
    /// Simple Object Factory
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class ObjectFactory<T>
    {
        /// <summary>
        /// The cache is static per closed generic type, so ObjectFactory&lt;IFoo&gt; and
        /// ObjectFactory&lt;IBar&gt; keep separate caches keyed by name.
        /// </summary>
        private static readonly IDictionary<string, T> objects = new ConcurrentDictionary<string, T>();
        private static readonly object syncLock = new object();

        private ObjectFactory()
        {

        }

        private static T Create(string typeName, params object[] args)
        {
            // Type.GetType needs an assembly-qualified name unless the type is in the calling or
            // core assembly; the args must match a constructor by count and type.
            return (T)Activator.CreateInstance(Type.GetType(typeName), args);
        }

        /// <summary>
        /// Create and memosize the all the instances of T
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T GetObject(string name)
        {
            T result = default(T);
            // The app setting holds "TypeName|arg1|arg2"; the arguments stay strings, so the
            // chosen constructor must take string parameters.
            var config = ConfigurationManager.AppSettings[name];
            // RemoveEmptyEntries drops empty segments, so "A||b" yields two parts, not three.
            var part = (config ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            if (part.Length > 0)
            {
                var typeName = part[0];
                var args = part.Skip<object>(1).ToArray();
                // The setting name, not the type name, is the cache key, so two settings that name
                // the same type give two instances.
                result = GetObject(name, typeName, null, args);
            }
            return result;
        }

        /// <summary>
        /// Create and memosize an instances of T by calling a custom factory function
        /// </summary>
        /// <param name="name"></param>
        /// <param name="func"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static T GetObject(string name, Func<string, object[], T> func, params object[] args)
        {
            return GetObject(name, name, func, args);
        }

        /// <summary>
        /// Create and memosize an instances of T by calling a custom factory function
        /// </summary>
        /// <param name="name"></param>
        /// <param name="typeName"></param>
        /// <param name="func"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static T GetObject(string name, string typeName, Func<string, object[], T> func, params object[] args)
        {
            T result = default(T);
            // A null or blank name returns default(T) and caches nothing.
            if (!String.IsNullOrWhiteSpace(name))
            {
                // This read is outside the lock; the concurrent dictionary keeps it safe while other
                // threads add to it.
                if (objects.ContainsKey(name))
                {
                    // get from the cached
                    result = objects[name];
                }
                else
                {
                    // double-checking locking
                    lock (syncLock)
                    {
                        if (!objects.ContainsKey(name))
                        {
                            // A null result is not cached, so creation is tried again on the next
                            // call with that name.
                            result = (func == null ? Create(typeName, args) : func(typeName, args));
                            if (result != null)
                            {
                                objects.Add(name, result);
                            }
                        }
                        else
                        {
                            // get from the cached
                            result = objects[name];
                        }
                    }
                }
            }
            return result;
        }
    }
}
