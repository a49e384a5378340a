// Stand-in for Unity's serializer (internal): serialized fields, new instances, types by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serial
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly HashSet<Type> bases = new HashSet<Type>
        {
            typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform),
        };

        // Public, [SerializeField] and [SerializeReference] fields, inherited ones too, up to the engine's bases (not static,
        // readonly, [NonSerialized] or delegates); in the engine's own types every such field counts.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var result)) return result;
            var list = new List<FieldInfo>();
            for (var t = type; !bases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(Engine.Members))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true)))
                        list.Add(f);
            return fields[type] = list.ToArray();
        }

        internal static object New(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor is not null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        // As Unity loads an object: a null serialized List is made empty and a null [Serializable] plain-class field an
        // instance, these and the ones already there filled in likewise; [SerializeReference] fields are left as they are.
        internal static object Complete(object o)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var t = f.FieldType;
                bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                if (f.IsDefined(typeof(SerializeReference), true) || !list && !Plain(t)) continue;
                var v = f.GetValue(o) ?? (list ? Activator.CreateInstance(t) : New(t));
                f.SetValue(o, v);
                if (!list) Complete(v);
                else if (Plain(t = t.GetGenericArguments()[0]))
                    for (int i = 0; i < ((IList)v).Count; i++) ((IList)v)[i] = Complete(((IList)v)[i] ?? New(t));
            }
            return o;
        }

        static bool Plain(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

        // By full name, else by short name, in the loaded assemblies.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var found)) return found;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in TypesOf(asm))
                    if (t is not null && (t.FullName == name || (found is null && t.Name == name))) found = t;
            return found is null ? null : types[name] = found;
        }

        static Type[] TypesOf(Assembly asm)
        {
            try
            {
                return asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types;
            }
        }
    }
}
