// Stands in for the Unity engine: which fields Unity serializes, and finding a component type by its name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static bool folderLoaded;

        /// <summary>The fields Unity would save for this type: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        public static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("<")) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        public static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.GetCustomAttribute<SerializableAttribute>() != null && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null) && t.Namespace != "System";
        }

        /// <summary>A plain [Serializable] class or struct whose contents Unity saves by value.</summary>
        public static bool IsByValue(Type t)
        {
            return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray && !IsList(t) && IsSerializableType(t);
        }

        public static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        public static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null; }

        public static IList NewCollection(Type t, int count)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), count);
            var list = (IList)Activator.CreateInstance(t);
            var e = t.GetGenericArguments()[0];
            for (int i = 0; i < count; i++) list.Add(e.IsValueType ? Activator.CreateInstance(e) : null);
            return list;
        }

        /// <summary>A type by its full or plain name, from any loaded assembly.</summary>
        public static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var type)) return type;
            // The game's assembly may not be loaded yet (a reference the entry program never uses is not even in its
            // metadata): load every assembly in the program's folder, once.
            if (!folderLoaded)
            {
                folderLoaded = true;
                foreach (var f in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { Assembly.Load(AssemblyName.GetAssemblyName(f)); } catch (Exception) { }
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                type = types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (type != null) break;
            }
            if (type == null) throw new ArgumentException("No component type named " + name);
            typeCache[name] = type;
            return type;
        }
    }
}
