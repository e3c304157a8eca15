// Stand-in for the Unity player loop: the host registers a builder for each scene, then runs
// fixed frames. Messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy,
// OnApplicationFocus, OnApplicationQuit) are found by name as Unity does, coroutines are started
// by name and resume on simulated time, destroys and scene loads happen at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances simulated time by exactly 0.02 s, unlike Unity, whose frame time
        /// follows real time; Run(1f) steps about fifty frames, and WaitForSeconds(0.5f) resumes
        /// about 25 frames later.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>Scene builders by scene name; a builder creates the scene's objects.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; set; }
        internal static int FrameCount;

        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Behaviour> _toStart = new List<Behaviour>();
        private static readonly List<Action> _pointerEvents = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static string _pendingScene;
        private static bool _loading;

        internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in _roots.ToArray())
                foreach (GameObject go in Tree(root.transform)) yield return go;
        }

        private static IEnumerable<GameObject> Tree(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform child in t.Children.ToArray())
                foreach (GameObject go in Tree(child)) yield return go;
        }

        /// <summary>Unloads the current scene (but what DontDestroyOnLoad keeps) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            // Unloads and builds at once, unlike Unity's SceneManager.LoadScene, which finishes in
            // the next frame; in-game loads go through RequestScene, so Frame calls this after its
            // destroys. While _loading is set, Refresh does nothing, so Awake and OnEnable wait
            // until the whole scene exists, and then every root, kept ones included, is refreshed.
            foreach (GameObject root in _roots.ToArray())
                if (!root.KeptOnLoad) DestroyNow(root);
            SceneName = name;
            int kept = _roots.Count;
            _loading = true;
            try
            {
                Scenes[name]();
                foreach (GameObject root in _roots.GetRange(kept, _roots.Count - kept))
                    SceneFill.Fill(root);
            }
            finally
            {
                _loading = false;
            }
            foreach (GameObject root in _roots.ToArray()) Refresh(root);
        }

        internal static void RequestScene(string name) { _pendingScene = name; }

        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            RunStarts();
            // Taps are handled after the starts, so what a tap shows starts in the next frame, as
            // a behaviour enabled during a frame does.
            Action[] events = _pointerEvents.ToArray();
            _pointerEvents.Clear();
            foreach (Action e in events) e();
            // Update goes to objects in tree order, roots in the order they were added, where
            // Unity promises no order between scripts unless an execution order is set.
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.Components.ToArray())
                    if ((c is MonoBehaviour || c is Animator) && c is Behaviour m && m.Started && m.Enabled && !m.Destroyed && m.gameObject.activeInHierarchy)
                        Send(m, "Update");
            }
            RunCoroutines(false);
            RunCoroutines(true);
            foreach (Object o in _toDestroy.ToArray()) DestroyNow(o);
            _toDestroy.Clear();
            Input.EndFrame();
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) Frame();
        }

        // ---------------------------------------------------------------- messages

        internal static object Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            _methods[key] = found;
            return found;
        }

        /// <summary>Brings the object's subtree in line with its active state: Awake and
        /// OnEnable for what became active, OnDisable (and stopped coroutines) for what did not.</summary>
        internal static void Refresh(GameObject go)
        {
            if (_loading || go.IsAsset || go.Destroyed) return;
            RefreshTree(go.transform);
        }

        /// <summary>What became active is woken all together first, then enabled, so a parent's
        /// OnEnable finds its children awake.</summary>
        private static void RefreshTree(Transform t)
        {
            AwakeTree(t);
            EnableTree(t);
        }

        private static void AwakeTree(Transform t)
        {
            GameObject go = t.gameObject;
            if (go.Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.Components.ToArray())
            {
                if (c is Behaviour b && !b.Destroyed && !b.Awoken && go.activeInHierarchy)
                {
                    b.Awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in t.Children.ToArray()) AwakeTree(child);
        }

        private static void EnableTree(Transform t)
        {
            GameObject go = t.gameObject;
            if (go.Destroyed) return;
            foreach (Component c in go.Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.Destroyed) continue;
                if (go.activeInHierarchy)
                {
                    if (!b.Awoken) continue;
                    if (b.enabled && !b.Enabled)
                    {
                        b.Enabled = true;
                        if (!b.Started) _toStart.Add(b);
                        Send(b, "OnEnable");
                        if (!go.activeInHierarchy) return;
                    }
                    else if (!b.enabled && b.Enabled)
                    {
                        b.Enabled = false;
                        Send(b, "OnDisable");
                    }
                }
                else
                {
                    if (b.Enabled)
                    {
                        b.Enabled = false;
                        Send(b, "OnDisable");
                    }
                    if (b is MonoBehaviour m) StopCoroutines(m, null);
                }
            }
            foreach (Transform child in t.Children.ToArray()) RefreshTree(child);
        }

        private static void RunStarts()
        {
            while (_toStart.Count > 0)
            {
                Behaviour[] batch = _toStart.ToArray();
                _toStart.Clear();
                foreach (Behaviour b in batch)
                {
                    if (b.Started || b.Destroyed || !b.Enabled) continue;
                    b.Started = true;
                    IEnumerator routine = Send(b, "Start") as IEnumerator;
                    if (routine != null) Run((MonoBehaviour)b, "Start", routine);
                }
            }
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj)
        {
            if (obj != null && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.Destroyed) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.parent.Children.Remove(go.transform);
                else RemoveRoot(go);
                Teardown(go.transform);
            }
            else if (component != null)
            {
                TearDown(component);
                component.gameObject.Components.Remove(component);
            }
            else obj.Destroyed = true;
        }

        private static void Teardown(Transform t)
        {
            foreach (Component c in t.gameObject.Components.ToArray()) TearDown(c);
            foreach (Transform child in t.Children.ToArray()) Teardown(child);
            t.gameObject.Destroyed = true;
        }

        private static void TearDown(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.Enabled)
                {
                    b.Enabled = false;
                    Send(b, "OnDisable");
                }
                if (b is MonoBehaviour m)
                {
                    StopCoroutines(m, null);
                    if (b.Awoken) Send(b, "OnDestroy");
                }
            }
            c.Destroyed = true;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object arg, bool hasArg)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            MethodInfo m = FindMethod(owner.GetType(), name, hasArg ? 1 : 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started on " + owner.GetType().Name);
                return null;
            }
            return Run(owner, name, (IEnumerator)m.Invoke(owner, hasArg ? new[] { arg } : null));
        }

        private static Coroutine Run(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine c = new Coroutine { Owner = owner, Name = name, Routine = routine };
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in _coroutines)
                if (c.Owner == owner && (name == null || c.Name == name)) c.Done = true;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.Routine.MoveNext())
                {
                    c.Done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.Done = true;
                return;
            }
            object y = c.Routine.Current;
            c.Wait = y as Coroutine;
            c.AtEndOfFrame = y is WaitForEndOfFrame;
            c.ResumeFrame = FrameCount + 1;
            c.ResumeAt = y is WaitForSeconds w ? Time.time + w.Seconds : 0f;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.Done || c.AtEndOfFrame != endOfFrame) continue;
                if (!endOfFrame)
                {
                    if (c.Wait != null ? !c.Wait.Done : c.ResumeAt > 0 ? Time.time + 0.0001f < c.ResumeAt : FrameCount < c.ResumeFrame)
                        continue;
                }
                Advance(c);
            }
            _coroutines.RemoveAll(c => c.Done);
        }

        // ---------------------------------------------------------------- quit

        internal static void Quit()
        {
            // After these messages the quit is only flagged, so Run stops at its next check; Unity
            // goes on to destroy every object, sending OnDisable and OnDestroy, which never
            // happens here.
            foreach (GameObject go in AllObjects())
                foreach (Component c in go.Components.ToArray())
                    if (c is MonoBehaviour m && m.Awoken)
                    {
                        Send(m, "OnApplicationFocus", false);
                        Send(m, "OnApplicationQuit");
                    }
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        // ---------------------------------------------------------------- the person's screen

        /// <summary>The object at a screen path ("Root/Child/Item#2"), or null.</summary>
        public static GameObject Find(string path)
        {
            // Unlike Unity's GameObject.Find, which returns only active objects, this finds
            // inactive ones too and takes the nth same-named sibling for a #n suffix: "Menu/Yes#2"
            // is the second child of Menu named Yes, and "#0" matches nothing.
            string[] parts = path.Split('/');
            GameObject found = Pick(_roots, parts[0]);
            for (int i = 1; i < parts.Length && found != null; i++)
                found = Pick(found.transform.Children.ConvertAll(t => t.gameObject), parts[i]);
            return found;
        }

        private static GameObject Pick(List<GameObject> objects, string part)
        {
            int hash = part.LastIndexOf('#');
            int nth = 1;
            if (hash > 0 && int.TryParse(part.Substring(hash + 1), out nth)) part = part.Substring(0, hash);
            else nth = 1;
            foreach (GameObject go in objects)
                if (go.name == part && --nth == 0) return go;
            return null;
        }

        /// <summary>A tap on the object at the path: pointer down, up and click on its handlers,
        /// with the mouse button down and up for that frame. False when nothing active is there.</summary>
        public static bool Click(string path)
        {
            GameObject go = Find(path);
            // Unity's EventSystem hits whatever raycast target lies under the pointer; here a tap
            // is refused only when IsCovered finds a later, fully stretched, enabled Graphic, so
            // rectangles, raycastTarget and CanvasGroup play no part.
            if (go == null || !go.activeInHierarchy || IsCovered(go)) return false;
            _pointerEvents.Add(() =>
            {
                PointerEventData data = new PointerEventData();
                foreach (Component c in go.Components.ToArray())
                    if (c is IPointerDownHandler h && Handles(c)) Guard(() => h.OnPointerDown(data));
                foreach (Component c in go.Components.ToArray())
                    if (c is IPointerUpHandler h && Handles(c)) Guard(() => h.OnPointerUp(data));
                foreach (Component c in go.Components.ToArray())
                    if (c is IPointerClickHandler h && Handles(c)) Guard(() => h.OnPointerClick(data));
            });
            Input.Tap();
            return true;
        }

        /// <summary>True when a picture drawn later (further down the tree) and stretched over
        /// an area holding the object takes the tap, as a dim overlay over a screen does; a
        /// picture inside the object itself passes the tap on to it.</summary>
        private static bool IsCovered(GameObject target)
        {
            bool after = false;
            foreach (GameObject go in AllObjects())
            {
                if (go == target) after = true;
                else if (after && go.activeInHierarchy && Stretched(go) && !Within(go.transform, target.transform)
                         && (go.transform.parent == null || Within(target.transform, go.transform.parent)))
                    return true;
            }
            return false;
        }

        private static bool Stretched(GameObject go)
        {
            RectTransform rect = (RectTransform)go.transform;
            return rect.anchorMin.x == 0 && rect.anchorMin.y == 0 && rect.anchorMax.x == 1 && rect.anchorMax.y == 1
                && go.GetComponent<Graphic>() is Graphic g && g.enabled;
        }

        private static bool Within(Transform t, Transform area)
        {
            for (; t != null; t = t.parent)
                if (t == area) return true;
            return false;
        }

        private static bool Handles(Component c)
        {
            return !c.Destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        private static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        private static readonly Regex _richText = new Regex("</?(color|b|i|size)[^>]*>");

        /// <summary>The screen as a person reads it: the active objects in tree order, each
        /// Text's text, each Image's sprite as (name), a bar (an Image partly filled or scaled
        /// on x) as (name share%), named by its sprite or else its object, InputFields and
        /// Sliders as &lt;path: value&gt;, and [path] for each object that takes pointer events
        /// and is not covered.</summary>
        public static string Render()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in _roots.ToArray()) Render(root.transform, Label(_roots, root), sb);
            return sb.ToString();
        }

        private static void Render(Transform t, string path, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy) return;
            bool clickable = false;
            foreach (Component c in go.Components)
            {
                if (c.Destroyed || (c is Behaviour b && !b.enabled)) continue;
                if (c is IPointerClickHandler || c is IPointerDownHandler || c is IPointerUpHandler) clickable = true;
            }
            if (clickable && !IsCovered(go)) sb.Append('[').Append(path).Append("]\n");
            foreach (Component c in go.Components)
            {
                if (c.Destroyed || (c is Behaviour b && !b.enabled)) continue;
                if (c is Text text && !string.IsNullOrEmpty(text.text))
                    sb.Append(_richText.Replace(text.text, "").Trim()).Append('\n');
                else if (c is InputField field)
                    sb.Append('<').Append(path).Append(": ").Append(field.text).Append(">\n");
                else if (c is Slider slider)
                    sb.Append('<').Append(path).Append(": ").Append(slider.value).Append(">\n");
                else if (c is Image bar && (bar.fillAmount < 1f || t.localScale.x != 1f))
                    sb.Append('(').Append(bar.sprite != null ? bar.sprite.name : go.name).Append(' ')
                        .Append((int)Math.Round(bar.fillAmount * t.localScale.x * 100f)).Append("%)\n");
                else if (c is Image image && image.sprite != null)
                    sb.Append('(').Append(image.sprite.name).Append(")\n");
            }
            List<GameObject> children = t.Children.ConvertAll(x => x.gameObject);
            foreach (GameObject child in children) Render(child.transform, path + "/" + Label(children, child), sb);
        }

        private static string Label(List<GameObject> siblings, GameObject go)
        {
            int same = 0, index = 0;
            foreach (GameObject s in siblings)
            {
                if (s.name != go.name) continue;
                same++;
                if (s == go) index = same;
            }
            return same > 1 ? go.name + "#" + index : go.name;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal string Name;
        internal IEnumerator Routine;
        internal bool Done, AtEndOfFrame;
        internal Coroutine Wait;
        internal float ResumeAt;
        internal int ResumeFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
