// Part of the Unity engine stand-in: copies the fields that Unity serializes (public or
// [SerializeField]; plain, enum, string, Unity object, [Serializable] class, array and List types)
// from a component to its Instantiate'd copy; references inside the copied hierarchy point at
// the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedCopy
    {
        /// <summary>
        /// Class fields nested deeper than 7 levels come back null here; Unity's serializer stops
        /// at a depth of 10.
        /// </summary>
        private const int MaxDepth = 7;

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var type = from.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized) continue;
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerialized(field.FieldType)) continue;
                    field.SetValue(to, CopyValue(field.GetValue(from), field.FieldType, map, depth));
                }
            }
        }

        private static bool IsSerialized(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray) return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(type.GetGenericArguments()[0]);
            return IsSerializableClass(type);
        }

        private static bool IsElement(Type type)
        {
            return !type.IsArray && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) && IsSerialized(type);
        }

        private static bool IsSerializableClass(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.IsGenericType) return false;
            if (type.Namespace != null && type.Namespace.StartsWith("System")) return false;
            return type.GetCustomAttribute<SerializableAttribute>() != null;
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                var obj = value as Object;
                if (!ReferenceEquals(obj, null) && map.TryGetValue(obj, out var mapped)) return mapped;
                return value;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return value;
            if (type.IsArray)
            {
                var source = value as Array;
                var element = type.GetElementType();
                var array = Array.CreateInstance(element, source == null ? 0 : source.Length);
                for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(source.GetValue(i), element, map, depth), i);
                return array;
            }
            if (type.IsGenericType)
            {
                var element = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                if (value is IList source)
                {
                    foreach (var item in source) list.Add(CopyValue(item, element, map, depth));
                }
                return list;
            }
            if (type.IsValueType) return value;
            if (depth >= MaxDepth) return null;
            var copy = Activator.CreateInstance(type, true);
            if (value != null) CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
