// Stand-in for Unity's serialization: serialized fields get their default values as the engine
// fills them, Instantiate clones a whole object tree (pointing references inside it at the
// clones), and Resources.Load reads assets written as JSON beside the game (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Reproduces Unity's serialization rules by reflection. SerializedFields walks the type chain
    /// up to the engine base classes and caches the result for each type, and every other routine
    /// reads and writes only those fields. Instantiate works in two passes: CloneTree builds the
    /// objects and a map from originals to copies, then CopyFields copies values through that map.
    /// Prefab loading likewise builds every object first and reads fields afterwards, so a $path
    /// reference can reach any object in the prefab.
    /// </summary>
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity serializes: public ones and [SerializeField] private ones,
        /// not [NonSerialized], readonly or static, of a type Unity can store.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] found;
            if (_fields.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                        && !f.Name.Contains("<") && IsSerializable(f.FieldType))
                        list.Add(f);
            return _fields[type] = list.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and lists whose elements are themselves arrays or lists pass this check,
            // though Unity does not serialize such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static bool IsPlainClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t);
        }

        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>As the engine leaves a fresh object: a null string is "", a null list or array
        /// is empty, a null [Serializable] class is a new instance filled the same way.</summary>
        internal static void FillDefaults(object obj, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(obj, Activator.CreateInstance(t));
                else if (IsPlainClass(t) && depth < 7)
                {
                    object value = New(t);
                    FillDefaults(value, depth + 1);
                    f.SetValue(obj, value);
                }
            }
        }

        // ------------------------------------------------------------ Instantiate

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a component");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            Engine.Refresh(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.SetActiveQuietly(source.activeSelf);
            if (parent != null) go.transform.SetParentQuietly(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.Components)
            {
                if (c is Transform || c.Destroyed) continue;
                Component copy = (Component)New(c.GetType());
                copy.Attach(go);
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuietly(b.enabled);
                go.Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.Children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Type t = value.GetType();
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (t.IsValueType || t == typeof(string)) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object clone = New(t);
            CopyFields(value, clone, map);
            return clone;
        }

        // ------------------------------------------------------------ assets from JSON

        private static readonly Dictionary<string, object> _assets = new Dictionary<string, object>();
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        internal static string ResourcesPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>Loads an asset once: a ScriptableObject (a JSON object of its fields, of type
        /// <paramref name="type"/>, "$type" or the file's name) or a prefab (an object with
        /// "components"), whose root GameObject is returned. Null when there is no such file.</summary>
        internal static object LoadAsset(string name, Type type)
        {
            object asset;
            if (_assets.TryGetValue(name, out asset)) return asset;
            string file = Path.Combine(ResourcesPath, name + ".json");
            if (!File.Exists(file)) return null;
            JObject json = JObject.Parse(File.ReadAllText(file));
            if (json["components"] != null || json["children"] != null)
            {
                asset = ReadPrefab(json, name);
            }
            else
            {
                Type soType = json["$type"] != null ? FindType((string)json["$type"])
                    : typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) ? type
                    : FindType(Path.GetFileName(name));
                ScriptableObject so = (ScriptableObject)New(soType);
                so.name = Path.GetFileName(name);
                _assets[name] = so;
                FillDefaults(so);
                ReadFields(so, json, null);
                return so;
            }
            return _assets[name] = asset;
        }

        internal static Type FindType(string name)
        {
            Type found;
            if (_types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                found = a.GetType(name) ?? a.GetTypes().FirstOrDefault(t => t.Name == name);
                if (found != null) break;
            }
            if (found == null) throw new InvalidOperationException("No type named " + name);
            return _types[name] = found;
        }

        private static GameObject ReadPrefab(JObject json, string name)
        {
            List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
            GameObject root = BuildObject(json, null, pending);
            if (root.name == "") root.name = Path.GetFileName(name);
            foreach (KeyValuePair<Component, JObject> p in pending) ReadFields(p.Key, p.Value, root);
            return root;
        }

        private static GameObject BuildObject(JObject json, Transform parent, List<KeyValuePair<Component, JObject>> pending)
        {
            GameObject go = new GameObject((string)json["name"] ?? "", true);
            if (json["active"] != null) go.SetActiveQuietly((bool)json["active"]);
            if (parent != null) go.transform.SetParentQuietly(parent);
            foreach (JObject c in (json["components"] as JArray ?? new JArray()).Cast<JObject>())
            {
                Type t = FindType((string)c["type"]);
                Component component = typeof(Transform).IsAssignableFrom(t) ? go.transform : (Component)New(t);
                if (!(component is Transform))
                {
                    component.Attach(go);
                    FillDefaults(component);
                    go.Components.Add(component);
                }
                pending.Add(new KeyValuePair<Component, JObject>(component, c));
            }
            foreach (JObject child in (json["children"] as JArray ?? new JArray()).Cast<JObject>()) BuildObject(child, go.transform, pending);
            return go;
        }

        private static void ReadFields(object target, JObject json, GameObject root)
        {
            FieldInfo[] fields = SerializedFields(target.GetType());
            foreach (JProperty p in json.Properties())
            {
                if (p.Name == "type" || p.Name.StartsWith("$")) continue;
                if (p.Name == "enabled" && target is Behaviour b)
                {
                    b.SetEnabledQuietly((bool)p.Value);
                    continue;
                }
                FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name) ?? fields.FirstOrDefault(x => string.Equals(x.Name, p.Name, StringComparison.OrdinalIgnoreCase));
                if (f == null) throw new InvalidOperationException(target.GetType().Name + " has no serialized field " + p.Name);
                f.SetValue(target, ReadValue(p.Value, f.FieldType, root));
            }
        }

        private static object ReadValue(JToken token, Type t, GameObject root)
        {
            if (token == null || token.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsEnum) return token.Type == JTokenType.String ? Enum.Parse(t, (string)token, true) : Enum.ToObject(t, (long)token);
            if (t.IsPrimitive || t == typeof(string)) return token.ToObject(t);
            if (t == typeof(Sprite)) return Sprite.Named((string)token);
            if (t == typeof(TextAsset)) return Resources.Load<TextAsset>((string)token);
            if (t.IsArray || t.IsGenericType)
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JToken item in (JArray)token) list.Add(ReadValue(item, element, root));
                if (!t.IsArray) return list;
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (typeof(Object).IsAssignableFrom(t)) return ReadReference((JObject)token, t, root);
            object value = New(t);
            if (!t.IsValueType) FillDefaults(value);
            ReadFields(value, (JObject)token, root);
            return value;
        }

        /// <summary>A reference to an object: {"$resource": name} is another asset, {"$path":
        /// "a/b"} an object of the same prefab ("" its root), and an object with "components" an
        /// inline prefab. The component of the field's type on that object is taken.</summary>
        private static object ReadReference(JObject json, Type t, GameObject root)
        {
            GameObject go;
            if (json["$resource"] != null)
            {
                object asset = LoadAsset((string)json["$resource"], t);
                if (asset is ScriptableObject) return asset;
                go = (GameObject)asset;
            }
            else if (json["$path"] != null)
            {
                string path = (string)json["$path"];
                go = path == "" ? root : root.transform.FindChild(path).gameObject;
            }
            else go = ReadPrefab(json, "");
            if (t == typeof(GameObject)) return go;
            foreach (Component c in go.Components)
                if (t.IsInstanceOfType(c)) return c;
            throw new InvalidOperationException(go.name + " has no " + t.Name);
        }

        internal static TextAsset LoadText(string name)
        {
            object asset;
            if (_assets.TryGetValue(name + ".txt", out asset)) return (TextAsset)asset;
            string file = Path.Combine(ResourcesPath, name + ".txt");
            if (!File.Exists(file)) return null;
            TextAsset text = new TextAsset { name = Path.GetFileName(name), text = File.ReadAllText(file) };
            _assets[name + ".txt"] = text;
            return text;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        private static Object Load(string path, Type type)
        {
            // Only a .txt file is read for a TextAsset here, while Unity also loads .json, .bytes,
            // .xml, .csv and other text files as TextAssets.
            if (type == typeof(TextAsset)) return Serialization.LoadText(path);
            object asset = Serialization.LoadAsset(path, type);
            GameObject go = asset as GameObject;
            if (go == null || type == typeof(GameObject) || type == typeof(Object)) return (Object)asset;
            foreach (Component c in go.Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }
}
