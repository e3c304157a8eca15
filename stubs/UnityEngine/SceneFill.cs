// Stand-in for what a scene file holds: after a host builder has made a scene's root objects,
// every empty serialized reference is filled as a scene would have it. A field whose type is a
// component (other than a transform) of an ancestor points at that ancestor; a template for Instantiate (TItem,
// TProgressNode) becomes a prefab-like object outside the scene; any other component, GameObject
// or list of components gets new child objects named after the field. An object also gets the
// engine components its own class asks of itself with GetComponent<T>().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class SceneFill
    {
        private static readonly Regex _template = new Regex("^T[A-Z]");
        private static readonly Dictionary<Type, List<Type>> _siblings = new Dictionary<Type, List<Type>>();

        public static void Fill(GameObject root)
        {
            FillTree(root.transform);
        }

        private static void FillTree(Transform t)
        {
            foreach (Component c in t.gameObject.Components.ToArray())
                if (c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly)
                {
                    foreach (Type sibling in Siblings(c.GetType()))
                        if (!HasComponent(t.gameObject, sibling))
                            Add(t.gameObject, sibling);
                    FillComponent(c);
                }
            foreach (Transform child in t.Children.ToArray()) FillTree(child);
        }

        private static bool HasComponent(GameObject go, Type type)
        {
            foreach (Component c in go.Components)
                if (type.IsInstanceOfType(c)) return true;
            return false;
        }

        private static Component Add(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            Component c = (Component)Serialization.New(type);
            c.Attach(go);
            Serialization.FillDefaults(c);
            go.Components.Add(c);
            return c;
        }

        private static void FillComponent(Component c)
        {
            foreach (FieldInfo f in Serialization.SerializedFields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector))) continue;
                Type t = f.FieldType;
                if (IsReference(t))
                {
                    if (f.GetValue(c) == null) f.SetValue(c, Make(c, f.Name, t));
                }
                else if (t.IsGenericType && IsReference(t.GetGenericArguments()[0]))
                {
                    IList list = (IList)f.GetValue(c);
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] == null) list[i] = Make(c, f.Name + i, t.GetGenericArguments()[0]);
                }
            }
        }

        private static bool IsReference(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        private static object Make(Component owner, string name, Type type)
        {
            if (type.IsAbstract) type = typeof(Graphic).IsAssignableFrom(type) ? typeof(Image) : null;
            if (type == null) return null;
            if (_template.IsMatch(name))
            {
                GameObject template = new GameObject(name, true);
                Component made = Add(template, type);
                FillTree(template.transform);
                return made;
            }
            if (!typeof(Transform).IsAssignableFrom(type) && type != typeof(GameObject))
                for (Transform a = owner.transform.parent; a != null; a = a.parent)
                    foreach (Component c in a.gameObject.Components)
                        if (type.IsInstanceOfType(c)) return c;
            GameObject child = new GameObject(name, owner.gameObject.IsAsset);
            child.transform.SetParentQuietly(owner.transform);
            return type == typeof(GameObject) ? (object)child : Add(child, type);
        }

        /// <summary>The engine components a game class asks of its own object, read from the
        /// calls GetComponent&lt;T&gt;() on this, this.transform or this.gameObject in its code
        /// (its coroutines included).</summary>
        private static List<Type> Siblings(Type type)
        {
            List<Type> found;
            if (_siblings.TryGetValue(type, out found)) return found;
            found = new List<Type>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                List<Type> types = new List<Type> { t };
                types.AddRange(t.GetNestedTypes(BindingFlags.NonPublic));
                foreach (Type owner in types)
                    foreach (MethodInfo m in owner.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        Scan(m, found);
            }
            return _siblings[type] = found;
        }

        private static void Scan(MethodInfo method, List<Type> found)
        {
            byte[] il = method.GetMethodBody()?.GetILAsByteArray();
            if (il == null) return;
            for (int i = 1; i + 4 < il.Length; i++)
            {
                MethodInfo callee = CallAt(method, il, i);
                if (callee == null || !callee.IsGenericMethod || callee.Name != "GetComponent") continue;
                Type wanted = callee.GetGenericArguments()[0];
                if (wanted.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(wanted)
                    && !wanted.IsAbstract && !found.Contains(wanted) && IsSelf(method, il, i))
                    found.Add(wanted);
            }
        }

        private static MethodInfo CallAt(MethodInfo method, byte[] il, int i)
        {
            if (i < 0 || (il[i] != 0x28 && il[i] != 0x6F)) return null;
            try
            {
                return method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null, null) as MethodInfo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>True when the code before il[end] leaves this behaviour (or its transform or
        /// gameObject) on the stack.</summary>
        private static bool IsSelf(MethodInfo method, byte[] il, int end)
        {
            if (il[end - 1] == 0x02) return true;
            if (end >= 6 && il[end - 5] == 0x7B && il[end - 6] == 0x02)
            {
                try
                {
                    FieldInfo f = method.Module.ResolveField(BitConverter.ToInt32(il, end - 4), method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null, null);
                    return f.Name.EndsWith("__this");
                }
                catch (Exception)
                {
                    return false;
                }
            }
            MethodInfo getter = CallAt(method, il, end - 5);
            return getter != null && (getter.Name == "get_transform" || getter.Name == "get_gameObject") && end >= 6 && IsSelf(method, il, end - 5);
        }
    }
}
