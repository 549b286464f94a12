// Stand-in for UnityEngine's JsonUtility (Unity's field rules, over System.Text.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's rules: public and [SerializeField] instance fields (not properties, not readonly, not
    /// [NonSerialized]); nested [Serializable] classes and structs; List&lt;T&gt; and arrays; enums as their int.
    /// A null string, class or list is written empty, as Unity does; Object references are left out.
    /// A bare enum or number is written as its value, so a saved enum reads back.
    /// </summary>
    public static class JsonUtility
    {
        private const int k_MaxDepth = 10;

        public static string ToJson(object obj)
        {
            if (obj == null) return string.Empty;
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                Write(writer, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>Null or empty text gives null (default for a value type); bad JSON throws ArgumentException.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            using (JsonDocument doc = Parse(json))
            {
                if (doc.RootElement.ValueKind == JsonValueKind.Null) return default(T);
                if (IsComposite(typeof(T)) && doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                // A MonoBehaviour or other Object type as T is built here as a new instance, by
                // its parameterless constructor or else uninitialized, and then filled. Unity
                // instead throws ArgumentException for new instances of a MonoBehaviour or
                // ScriptableObject.
                return (T)Read(doc.RootElement, typeof(T), null, 0);
            }
        }

        private static JsonDocument Parse(string json)
        {
            try { return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        private static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        private static bool IsComposite(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && !t.IsAbstract
                && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
        }

        private static bool IsPlain(Type t)
        {
            return t == typeof(string) || t.IsEnum || (t.IsPrimitive && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr));
        }

        /// <summary>A type Unity writes: plain values, serializable classes and structs, and one level of list or array of them.</summary>
        private static bool IsSupported(Type t)
        {
            if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t)) { Type e = ElementType(t); return IsPlain(e) || IsComposite(e); }
            return IsPlain(t) || IsComposite(t);
        }

        /// <summary>Serialized fields, base class first.</summary>
        private static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                List<FieldInfo> own = new List<FieldInfo>();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && IsSupported(f.FieldType))
                        own.Add(f);
                fields.InsertRange(0, own);
            }
            return fields;
        }

        private static object Create(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        private static void Write(Utf8JsonWriter w, object value, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)value ?? string.Empty);
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)value);
            else if (t == typeof(float)) w.WriteNumberValue((float)value);
            else if (t == typeof(double)) w.WriteNumberValue((double)value);
            else if (t.IsEnum || t.IsPrimitive) w.WriteNumberValue(Convert.ToDecimal(value));
            else if (t.IsArray || IsList(t))
            {
                w.WriteStartArray();
                if (value != null && depth < k_MaxDepth)
                    foreach (object item in (IEnumerable)value) Write(w, item, ElementType(t), depth + 1);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                if (depth < k_MaxDepth)
                {
                    if (value == null) value = Create(t);
                    foreach (FieldInfo f in Fields(t))
                    {
                        w.WritePropertyName(f.Name);
                        Write(w, f.GetValue(value), f.FieldType, depth + 1);
                    }
                }
                w.WriteEndObject();
            }
        }

        private static object Read(JsonElement e, Type t, object existing, int depth)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.Null ? string.Empty : e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t == typeof(float)) return e.GetSingle();
            if (t == typeof(double)) return e.GetDouble();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDecimal(), t);
            if (t.IsArray || IsList(t))
            {
                Type elementType = ElementType(t);
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                if (e.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in e.EnumerateArray()) items.Add(Read(item, elementType, null, depth + 1));
                if (!t.IsArray) return items;
                Array array = Array.CreateInstance(elementType, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            object obj = existing ?? Create(t);
            Populate(e, obj, depth);
            return obj;
        }

        /// <summary>Sets each field named in the object; a value of the wrong kind is skipped, as Unity does.</summary>
        private static void Populate(JsonElement e, object obj, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object || depth > k_MaxDepth) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                JsonElement value;
                if (!e.TryGetProperty(f.Name, out value)) continue;
                try { f.SetValue(obj, Read(value, f.FieldType, f.GetValue(obj), depth + 1)); }
                catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException || ex is OverflowException || ex is ArgumentException) { }
            }
        }
    }
}
