// Stand-in for UnityEngine's serializer: the field defaults a scene object gets, and the field copies of Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serializer
    {
        const int k_MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>(), s_Copied = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] s_Bases = { typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform) };

        /// <summary>
        /// Null serialized fields of [Serializable] class types get new instances (nested ones too), null arrays
        /// and lists of serializable elements become empty, null elements of such classes are filled. Object
        /// references stay as they are.
        /// </summary>
        internal static void ApplyDefaults(object o, int depth)
        {
            foreach (FieldInfo f in Fields(o.GetType(), false))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft) || IsClass(ft)) v = New(ft);
                    else continue;
                    f.SetValue(o, v);
                }
                if (depth >= k_MaxDepth) continue;
                if (IsClass(ft)) ApplyDefaults(v, depth + 1);
                else if (v is IList && IsClass(Element(ft)))
                {
                    var list = (IList)v;
                    for (int i = 0; i < list.Count; i++) ApplyDefaults(list[i] = list[i] ?? New(Element(ft)), depth + 1);
                }
            }
        }

        /// <summary>
        /// Copies src's fields into dst: the serialized fields of the game's types and all fields of the
        /// stand-ins' types; arrays, lists and serializable objects are copied, Object references in map become
        /// their copies.
        /// </summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType(), true)) f.SetValue(dst, Clone(f.GetValue(src), map, depth));
        }

        static object Clone(object v, Dictionary<Object, Object> map, int depth)
        {
            Object copy;
            if (v is Object) return map.TryGetValue((Object)v, out copy) ? copy : v;
            // A listener on a copied object calls the copy, as a persistent call of a prefab does.
            var call = v as Delegate;
            if (call != null && call.Target is Object && map.TryGetValue((Object)call.Target, out copy))
                return Delegate.CreateDelegate(call.GetType(), copy, call.Method);
            if (v == null || v is ValueType || v is string || depth >= k_MaxDepth) return v;
            Type t = v.GetType();
            if (v is Array)
            {
                var a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Clone(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (IsList(t))
            {
                var list = (IList)New(t);
                foreach (object e in (IList)v) list.Add(Clone(e, map, depth + 1));
                return list;
            }
            if (!IsClass(t)) return v;
            object c = New(t);
            CopyFields(v, c, map, depth + 1);
            return c;
        }

        static FieldInfo[] Fields(Type type, bool copy)
        {
            Dictionary<Type, FieldInfo[]> cache = copy ? s_Copied : s_Serialized;
            FieldInfo[] fields;
            if (cache.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; Array.IndexOf(s_Bases, t) < 0; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f) || copy && t.Assembly == typeof(Object).Assembly) list.Add(f);
            return cache[type] = list.ToArray();
        }

        static bool IsSerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
                && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType, true);
        }

        static bool IsSerializable(Type t, bool collection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (collection && (t.IsArray && t.GetArrayRank() == 1 || IsList(t))) return IsSerializable(Element(t), false);
            if (t.IsValueType) return !t.IsGenericType && (t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false));
            return IsClass(t);
        }

        /// <summary>A class Unity serializes by value: [Serializable] (on it or a base), not an Object, not the runtime's.</summary>
        static bool IsClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || t.IsArray || t.Assembly == typeof(object).Assembly || typeof(Object).IsAssignableFrom(t)) return false;
            for (Type b = t; b.Assembly != typeof(object).Assembly; b = b.BaseType) if (b.IsDefined(typeof(SerializableAttribute), false)) return true;
            return false;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static Type Element(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        internal static object New(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
