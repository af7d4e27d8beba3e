// The host's side of the Unity engine stand-in (not a Unity API): scene builders, prefabs, the frame
// loop that runs the scripts' lifecycle and coroutines, end-of-frame destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<WWW> requests = new List<WWW>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int building;
        internal static int loading;
        internal static string pendingScene;
        internal static int mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;

        /// <summary>Exceptions that scripts threw; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static string loadedScene { get; private set; }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Registers a prefab under a Resources path; it is built once, when first loaded.</summary>
        public static void AddPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
            prefabs.Remove(path);
        }

        internal static GameObject Prefab(string path)
        {
            if (!prefabs.TryGetValue(path, out GameObject prefab) && prefabBuilders.TryGetValue(path, out Func<GameObject> build))
            {
                building++;
                try { prefab = prefabs[path] = build(); }
                finally { building--; }
            }
            return prefab;
        }

        /// <summary>All live scene objects, in the order they were made.</summary>
        public static GameObject[] Objects()
        {
            return objects.ToArray();
        }

        /// <summary>One frame: Start, Update, coroutines, OnGUI, then destruction and a pending scene load.</summary>
        public static void Frame()
        {
            mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            foreach (WWW request in requests.ToArray()) request.Wait();
            requests.Clear();
            Action[] posted = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in posted) action();

            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour script && script.enabled) scripts.Add(script);
                }
            }
            // A frame here runs no FixedUpdate or LateUpdate, unlike Unity. It also calls OnGUI
            // once, where Unity calls it once per GUI event, often several times a frame.
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script) && !script.started)
                {
                    script.started = true;
                    // The return value is dropped, so a Start written as an IEnumerator never runs
                    // its body here, where Unity runs such a Start as a coroutine.
                    Call(script, "Start", null, false);
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script) && script.started) Call(script, "Update", null, false);
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.destroyed && script.gameObject.activeInHierarchy) script.ResumeCoroutines();
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script)) Call(script, "OnGUI", null, false);
            }
            Input.touches.Clear();
            GUI.pressed = null;
            GUI.typed = null;
            FlushDestroy();
            if (pendingScene != null) Load();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        /// <summary>Empties the engine: every object (kept ones too), the player prefs, input and clock.</summary>
        public static void Reset()
        {
            mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            foreach (GameObject go in objects.ToArray()) DestroyTree(go);
            objects.Clear();
            toDestroy.Clear();
            nextFrame.Clear();
            requests.Clear();
            errors.Clear();
            pendingScene = null;
            loadedScene = null;
            PlayerPrefs.values.Clear();
            Input.touches.Clear();
            Time.now = 0;
            Time.frameCount = 0;
        }

        /// <summary>The next frame has one touch that moved by that many pixels.</summary>
        public static void Drag(float deltaY)
        {
            Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, deltaY) });
        }

        /// <summary>In the next frame the OnGUI button with this text is pressed.</summary>
        public static void PressGuiButton(string text)
        {
            GUI.pressed = text;
        }

        /// <summary>In the next frame the OnGUI text field holds this text.</summary>
        public static void TypeGuiText(string text)
        {
            GUI.typed = text;
        }

        static bool Running(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build settings");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!Root(go).keep) DestroyTree(go);
            }
            loadedScene = name;
            loading++;
            try { build(); }
            finally { loading--; }
            foreach (GameObject go in objects.ToArray()) WakeOne(go);
        }

        static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go;
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject> { root };
            for (int i = 0; i < tree.Count; i++)
            {
                foreach (Transform child in tree[i].transform.children) tree.Add(child.gameObject);
            }
            return tree;
        }

        /// <summary>Whether the object is named name, or its path of names ends with "Parent/Name".</summary>
        public static bool PathEndsWith(GameObject go, string path)
        {
            string[] names = path.Split('/');
            Transform t = go.transform;
            for (int i = names.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != names[i]) return false;
                t = t.parent;
            }
            return true;
        }

        // ---- lifecycle ----

        internal static void Wake(GameObject root)
        {
            foreach (GameObject go in Tree(root)) WakeOne(go);
        }

        /// <summary>Awake and OnEnable for the scripts of an object that is now active.</summary>
        internal static void WakeOne(GameObject go)
        {
            if (go.asset || loading > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour script) || script.destroyed) continue;
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake", null, false);
                }
                EnabledChanged(script);
            }
        }

        internal static void EnabledChanged(MonoBehaviour script)
        {
            if (!script.awoken) return;
            bool on = script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
            if (on == script.onEnableCalled) return;
            script.onEnableCalled = on;
            Call(script, on ? "OnEnable" : "OnDisable", null, false);
        }

        /// <summary>Applies a change of activation or parent and then wakes or stops what it turned on or off.</summary>
        internal static void ChangeActive(GameObject root, Action change)
        {
            List<GameObject> tree = Tree(root);
            bool[] before = tree.ConvertAll(go => go.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i]) WakeOne(tree[i]);
                if (!now && before[i]) Sleep(tree[i]);
            }
        }

        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour script)) continue;
                script.StopAllCoroutines();
                EnabledChanged(script);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        found = m;
                        break;
                    }
                }
            }
            return methods[key] = found;
        }

        internal static object Invoke(object target, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        /// <summary>Calls a script's method by name; false when it has none.</summary>
        internal static bool Call(Component target, string name, object value, bool message)
        {
            MethodInfo method = Method(target.GetType(), name);
            if (method == null || (!message && method.GetParameters().Length > 0)) return false;
            Invoke(target, method, value);
            return true;
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            string[] lines = e.ToString().Split('\n');
            Debug.LogError(lines[0].Trim() + (lines.Length > 1 ? " " + lines[1].Trim() : string.Empty));
        }

        // ---- destruction ----

        static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject go) DestroyTree(go);
                    else if (obj is Component c && !c.destroyed) DestroyComponent(c);
                }
            }
        }

        static void DestroyTree(GameObject root)
        {
            if (root.destroyed) return;
            root.transform.SetParentOnly(null);
            foreach (GameObject go in Tree(root))
            {
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                objects.Remove(go);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour script)
            {
                script.StopAllCoroutines();
                if (script.onEnableCalled) Call(script, "OnDisable", null, false);
                if (script.awoken) Call(script, "OnDestroy", null, false);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.go.components.Remove(c);
        }

        // ---- copies (Instantiate) ----

        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.layer = source.layer;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component component = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(component);
                copies[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParentOnly(copy.transform);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes (public fields and [SerializeField] ones), pointing
        /// references into the copied tree at the copies.</summary>
        internal static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Public fields marked [NonSerialized] are copied too, though Unity leaves
                    // them out of Instantiate.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(copy, CopyValue(f.GetValue(source), copies));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), copies), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, copies));
                return copy;
            }
            // Any other reference, such as a [Serializable] class instance or a Dictionary, is
            // shared between the original and the copy. Unity gives the copy its own values of
            // serialized classes and does not serialize dictionaries.
            return value;
        }
    }
}
