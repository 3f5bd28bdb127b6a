// Part of the engine stand-in: serialized fields, Instantiate's copy and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The fields the engine saves: public or [SerializeField], not static, readonly or
    /// [NonSerialized], of a type it can save.
    /// </summary>
    internal static class Serializer
    {
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> Fields(Type type)
        {
            if (!s_Fields.TryGetValue(type, out List<FieldInfo> list))
            {
                list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Saved(f.FieldType))
                        {
                            list.Add(f);
                        }
                    }
                }
                s_Fields[type] = list;
            }
            return list;
        }

        private static bool Saved(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // Arrays and lists of any depth, such as int[][] or List<List<int>>, count as
                // saved as long as the innermost element type is saved; Unity does not serialize
                // nested arrays or lists.
                return t.GetArrayRank() == 1 && Saved(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Saved(t.GetGenericArguments()[0]);
            }
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface)
            {
                return false;
            }
            // Any value type outside the core library counts as saved here even without
            // [Serializable], whereas Unity needs that attribute on custom structs too.
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>A new instance with its field initialisers when it has a parameterless constructor.</summary>
        private static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>
        /// Copies the game object of original with its components and children as a new root;
        /// references to objects inside the copied hierarchy point at the copies. The copy wakes if it runs.
        /// </summary>
        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.m_IsPrefab = false;
            Engine.s_Roots.Add(copy);
            if (place)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            Engine.Transition(copy, false);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false) { tag = source.tag, m_ActiveSelf = source.m_ActiveSelf, m_IsPrefab = true };
            RectTransform from = (RectTransform)source.transform;
            RectTransform to = (RectTransform)go.transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_Rotation = from.m_Rotation;
            to.m_LocalScale = from.m_LocalScale;
            to.sizeDelta = from.sizeDelta;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.m_GameObject = go;
                    go.m_Components.Add(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject g = CloneTree(child.gameObject, map);
                g.m_IsPrefab = false;
                g.transform.m_Parent = to;
                to.m_Children.Add(g.transform);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    Array a = (Array)array.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        a.SetValue(Copy(array.GetValue(i), map), i);
                    }
                    return a;
                case IList list:
                    IList l = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        l.Add(Copy(item, map));
                    }
                    return l;
            }
            if (value.GetType().IsValueType)
            {
                return value;
            }
            object copy = New(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>Fills target's saved fields from a JSON object; engine object fields are left alone.</summary>
        internal static void Fill(JsonElement json, object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!typeof(Object).IsAssignableFrom(f.FieldType) && json.TryGetProperty(f.Name, out JsonElement v))
                {
                    f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
                }
            }
        }

        private static object Read(JsonElement v, Type t, object existing)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            }
            if (t == typeof(string))
            {
                return v.GetString();
            }
            if (t == typeof(bool))
            {
                return v.GetBoolean();
            }
            if (t.IsPrimitive)
            {
                return Convert.ChangeType(v.GetDouble(), t);
            }
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                {
                    a.SetValue(Read(item, t.GetElementType(), null), i++);
                }
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in v.EnumerateArray())
                {
                    list.Add(Read(item, t.GetGenericArguments()[0], null));
                }
                return list;
            }
            object obj = existing ?? New(t);
            Fill(v, obj);
            return obj;
        }
    }

    public static class JsonUtility
    {
        /// <summary>Overwrites objectToOverwrite's public and [SerializeField] fields with the JSON's values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Serializer.Fill(doc.RootElement, objectToOverwrite);
            }
        }
    }
}
