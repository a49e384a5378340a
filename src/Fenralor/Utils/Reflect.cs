using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenralor.Utils
{
    /// <summary>
    /// Reflection helpers that find and make types by their names.
    /// </summary>
    public static class Reflect
    {
        /// <summary>
        /// Finds a type by its assembly-qualified name, or by its full name in any loaded assembly.
        /// </summary>
        public static Type FindType(string typeName)
        {
            var type = Type.GetType(typeName);
            if (type != null)
            {
                return type;
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes an instance of the named type with its parameterless constructor.
        /// </summary>
        public static object Instantiate(string typeName)
        {
            return Activator.CreateInstance(FindType(typeName), true);
        }

        internal static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
