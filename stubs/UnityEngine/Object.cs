// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, ScriptableObject and the assets the game names). Only the members the
// game calls are here; the lifecycle they drive lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model. Every object gets an increasing id. A GameObject owns a
    /// component list whose first entry is its transform, and transforms keep parent and child
    /// lists. Parentless non-asset objects are registered with Engine.AddRoot and
    /// Engine.RemoveRoot. Every change to activity, enabling, parenting or components is passed on
    /// to Engine.Refresh.
    /// </summary>
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name = "";
        internal bool Destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public int GetInstanceID() { return _id; }

        /// <summary>
        /// Only this conversion treats a destroyed object as missing. == and != are not overloaded,
        /// so a destroyed object still compares unequal to null. Unity's overloaded == makes such
        /// an object equal to null.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null && !o.Destroyed; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Serialization.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.KeptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.Components)
                        if (c is T t) return t;
            return null;
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsAsset;
        internal bool KeptOnLoad;
        private bool _active = true;
        public Transform transform { get; private set; }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            IsAsset = asset;
            // Every GameObject gets a RectTransform here, while Unity gives a plain Transform to
            // objects that are not made for UI.
            transform = new RectTransform();
            transform.Attach(this);
            Components.Add(transform);
            if (!asset) Engine.AddRoot(this);
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Engine.Refresh(this);
        }

        internal void SetActiveQuietly(bool value) { _active = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
                if (c is T t && !c.Destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            Serialization.FillDefaults(c);
            Components.Add(c);
            Engine.Refresh(this);
            return c;
        }
    }

    public class Component : Object
    {
        private GameObject _gameObject;

        internal void Attach(GameObject go) { _gameObject = go; }

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            foreach (T t in GetComponentsInChildren<T>(false)) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.Components)
                if (c is T x && !c.Destroyed) found.Add(x);
            foreach (Transform child in t.Children) Collect(child, includeInactive, found);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Vector3 _localScale = new Vector3(1, 1, 1);
        [SerializeField] private Vector3 _localEulerAngles;

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        /// <summary>
        /// The local position is kept as it is, so the world position moves with the new parent.
        /// Unity's SetParent(parent) keeps the world position instead.
        /// </summary>
        public void SetParent(Transform parent)
        {
            if (_parent == parent) return;
            if (_parent != null) _parent.Children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            _parent = parent;
            if (parent != null) parent.Children.Add(this);
            else if (!gameObject.IsAsset) Engine.AddRoot(gameObject);
            Engine.Refresh(gameObject);
        }

        internal void SetParentQuietly(Transform parent)
        {
            Engine.RemoveRoot(gameObject);
            _parent = parent;
            parent.Children.Add(this);
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return Children.Count; } }
        public Transform GetChild(int index) { return Children[index]; }

        public Transform FindChild(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.Children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.Children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent.Children.Remove(this);
            _parent.Children.Insert(Mathf.Clamp(index, 0, _parent.Children.Count), this);
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localEulerAngles; } set { _localEulerAngles = value; } }

        public Vector3 position
        {
            // World position is the plain sum of local positions up the parent chain, ignoring the
            // parents' rotation and scale, which Unity applies.
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 _anchorMin, _anchorMax, _anchoredPosition;

        public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; } }
        public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; } }
        public Vector2 anchoredPosition { get { return _anchoredPosition; } set { _anchoredPosition = value; } }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool Awoken, Started, Enabled;

        internal void SetEnabledQuietly(bool value) { _enabled = value; }

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }

        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        // Nothing here schedules Invoke, so there is never anything to cancel.
        public void CancelInvoke(string methodName) { }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>Art is absent: every sprite is a blank placeholder known by its name.</summary>
    public sealed class Sprite : Object
    {
        private static readonly Dictionary<string, Sprite> _byName = new Dictionary<string, Sprite>();

        internal static Sprite Named(string name)
        {
            Sprite s;
            if (!_byName.TryGetValue(name, out s)) _byName[name] = s = new Sprite { name = name };
            return s;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
