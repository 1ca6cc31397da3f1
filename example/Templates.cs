using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds prefab templates and scene objects in code, in place of Unity's prefab files: a template
/// is a GameObject with its component, and each serialized field of a Unity type left null gets a
/// blank child named after the field, holding a component of the field's type (art stays blank).
/// </summary>
public static class Templates
{
    /// <summary>A template at a Resources path, under the inactive prefab root, filled.</summary>
    public static T Prefab<T>(string path) where T : Component
    {
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        UnityHost.RegisterPrefab(path, go);
        var component = Add<T>(go);
        Fill(component);
        return component;
    }

    /// <summary>A blank template at a Resources path (effects and other art).</summary>
    public static GameObject Blank(string path)
    {
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        UnityHost.RegisterPrefab(path, go);
        return go;
    }

    /// <summary>A child object holding T (its Transform for T = Transform).</summary>
    public static T Child<T>(Component parent, string name) where T : Component
    {
        return Add<T>(Child(parent, name));
    }

    public static GameObject Child(Component parent, string name)
    {
        return Child(parent.transform, name);
    }

    public static T Child<T>(Transform parent, string name) where T : Component
    {
        return Add<T>(Child(parent, name));
    }

    public static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return (T)Add(go, typeof(T));
    }

    public static Component Add(GameObject go, Type type)
    {
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    /// <summary>Gives every null serialized field of a Unity type a blank child; game components
    /// made so are filled too.</summary>
    public static void Fill(Component component, int depth = 0)
    {
        for (var type = component.GetType(); type != null && type.Namespace == null; type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                var fieldType = field.FieldType;
                bool isGameObject = fieldType == typeof(GameObject);
                if (!isGameObject && (!typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsAbstract)) continue;
                if (field.GetValue(component) as UnityEngine.Object != null) continue;
                var child = Child(component, field.Name);
                if (isGameObject)
                {
                    field.SetValue(component, child);
                    continue;
                }
                var made = Add(child, fieldType);
                field.SetValue(component, made);
                if (depth < 2 && fieldType.Namespace == null)
                {
                    Fill(made, depth + 1);
                }
            }
        }
    }
}
