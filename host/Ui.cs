using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the inspector's wiring for the scenes: child objects, labelled buttons, and components
/// whose empty UI fields are filled with children named after the fields. Art is blank.
/// </summary>
public static class Ui
{
    public static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(Transform parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>A button named after what it does, with its name as its label.</summary>
    public static Button Button(Transform parent, string name, UnityAction onClick = null)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Text>().text = name;
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>Sets a private inspector field ([SerializeField]) as the inspector would.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Fills the component's empty inspector fields of UI types, recursing into the game's own
    /// behaviours; arrays get the size the caller names for that field (none: empty).
    /// </summary>
    public static T Fill<T>(T target, params (string field, int size)[] sizes) where T : Component
    {
        for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)))
                {
                    continue;
                }
                object value = f.GetValue(target);
                Type type = f.FieldType;
                if (type.IsArray && Fillable(type.GetElementType()) && (value == null || ((Array)value).Length == 0))
                {
                    int size = Array.Find(sizes, s => s.field == f.Name).size;
                    Array array = Array.CreateInstance(type.GetElementType(), size);
                    for (int i = 0; i < size; i++)
                    {
                        array.SetValue(Make(target.transform, f.Name + i, type.GetElementType(), sizes), i);
                    }
                    f.SetValue(target, array);
                }
                else if (Fillable(type) && value as Object == null)
                {
                    f.SetValue(target, Make(target.transform, f.Name, type, sizes));
                }
            }
        }
        return target;
    }

    private static bool Fillable(Type type)
    {
        return type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(Texture) || type == typeof(AudioClip)
            || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
    }

    /// <summary>
    /// Marker objects (badges, pips) carry their name as a label, so a screen shows them; a
    /// button's object drops the "btn" of its field.
    /// </summary>
    private static object Make(Transform parent, string name, Type type, (string, int)[] sizes)
    {
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            Object art = (Object)Activator.CreateInstance(type);
            art.name = name;
            return art;
        }
        if (type == typeof(Button))
        {
            return Button(parent, name.StartsWith("btn") ? name.Substring(3) : name);
        }
        GameObject go = Child(parent, name);
        if (type == typeof(GameObject))
        {
            go.AddComponent<Text>().text = name;
            return go;
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
            return go.transform;
        }
        Component c = go.AddComponent(type);
        return type.Assembly == typeof(Object).Assembly ? c : Fill(c, sizes);
    }
}
