using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for the scene builders: the objects a scene file would hold that no field
/// names (buttons and their labels, managers found through StatePlayer), list counts, and the
/// objects a scene starts with hidden.
/// </summary>
public static class Kit
{
    /// <summary>A new object with the component, under the parent (a scene root when null).</summary>
    public static T Add<T>(string name, Component parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(T));
        if (parent != null) go.transform.SetParent(parent.transform);
        return go.GetComponent<T>();
    }

    /// <summary>A plain object under the parent.</summary>
    public static Transform Node(string name, Component parent)
    {
        return Add<RectTransform>(name, parent);
    }

    /// <summary>A button: an object with the handler and a label child showing its caption.</summary>
    public static T Button<T>(string name, Component parent, string caption) where T : Component
    {
        T button = Add<T>(name, parent);
        Label(button, caption);
        return button;
    }

    /// <summary>A text the scene holds, as a child of the object.</summary>
    public static Text Label(Component parent, string text)
    {
        Text label = Add<Text>("Label", parent);
        label.text = text;
        return label;
    }

    /// <summary>A list of empty slots, which the scene fill turns into child objects.</summary>
    public static List<T> Slots<T>(int count) where T : Component
    {
        return new List<T>(new T[count]);
    }

    /// <summary>Fills the empty references of the scene under the object now, so the builder
    /// can place things inside what the fill made.</summary>
    public static void Fill(Component c)
    {
        SceneFill.Fill(c.transform.root.gameObject);
    }

    /// <summary>Objects the scene starts with hidden.</summary>
    public static void Hide(params Component[] objects)
    {
        foreach (Component c in objects) c.gameObject.SetActive(false);
    }

    /// <summary>A picture stretched over its parent's area, as a dim overlay: it takes the taps
    /// meant for what lies under it.</summary>
    public static void Cover(Component c)
    {
        if (c.GetComponent<Graphic>() == null) c.gameObject.AddComponent<Image>();
        RectTransform rect = (RectTransform)c.transform;
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
    }

    public static TextAsset Text(string name)
    {
        TextAsset text = Resources.Load<TextAsset>(name);
        if (text == null) throw new InvalidOperationException("No text asset " + name);
        return text;
    }
}
