// Stand-in for the Unity engine's player loop and its static services (time, input, screen,
// application, saved preferences, resources, logging). Engine is the host-side surface: the
// example and the tests step frames with it, reset the world and build each loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double Eps = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        internal static string levelToLoad;

        /// <summary>Raised with the scene's name once a level has loaded, for the host to build its objects.</summary>
        public static event Action<string> SceneLoaded;

        internal sealed class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly double due;
            public Pending(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
        }

        /// <summary>One frame: input edges, Start, physics, Update, due coroutines and Invokes, Destroy, LoadLevel.</summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Input.NextFrame();
            for (List<MonoBehaviour> waiting = Behaviours(false); waiting.Count > 0; waiting = Behaviours(false))
                foreach (MonoBehaviour b in waiting)
                    if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start", null); }
            Physics.Step(Time.deltaTime);
            RaycastHit hit;
            // Only OnMouseDown is sent, and only for the left button; Unity also sends OnMouseUp,
            // OnMouseDrag, OnMouseEnter and its other mouse messages.
            if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                hit.collider.gameObject.SendMessage("OnMouseDown");
            // Only Start and Update are sent each frame; Unity also calls FixedUpdate and
            // LateUpdate, which this loop never sends.
            foreach (MonoBehaviour b in Behaviours(true))
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update", null);
            foreach (Coroutine c in routines.ToList())
                if (c.frame < Time.frameCount && now + Eps >= c.until && routines.Contains(c)) Advance(c);
            foreach (Pending p in invokes.ToList())
                if (p.due <= now + Eps && invokes.Remove(p)) Send(p.owner, p.method, null);
            EndOfFrame();
        }

        /// <summary>Frames of 1/60 s, as many as the span holds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Step(1f / 60);
        }

        /// <summary>Empties the world, time, input, saved preferences and the Resources the host added.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            levelToLoad = null;
            SceneLoaded = null;
            now = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.prefs.Clear();
            Resources.assets.Clear();
            Physics.contacts.Clear();
            Screen.width = 1280;
            Screen.height = 800;
            Application.Reset();
        }

        internal static List<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.started == started && (started || b.enabled)).ToList();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name; an exception is logged and play goes on, as in the engine.</summary>
        internal static void Send(Behaviour b, string name, object arg)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            object result;
            try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Report(b, name, e); return; }
            if (result is IEnumerator) StartCoroutine((MonoBehaviour)b, (IEnumerator)result);
        }

        static void Report(Behaviour b, string name, Exception e)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            Debug.LogError(b.GetType().Name + "." + name + ": " + e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(c.owner, "coroutine", e); more = false; }
            if (!more) { routines.Remove(c); return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.frame = Time.frameCount;
            c.until = wait == null ? 0 : now + wait.seconds;
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (active) b.Activate();
                else { b.Deactivate(); Stop(b); }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        static void Stop(Behaviour b)
        {
            routines.RemoveAll(c => ReferenceEquals(c.owner, b));
            invokes.RemoveAll(p => ReferenceEquals(p.owner, b));
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                Component c = o as Component;
                // A queued Transform is passed over silently; Unity refuses to destroy a Transform
                // and logs an error saying to destroy the game object instead.
                if (o is GameObject) DestroyTree((GameObject)o);
                else if (c != null && !(c is Transform))
                {
                    if (c is Behaviour) { ((Behaviour)c).Deactivate(); Stop((Behaviour)c); }
                    c.gameObject.components.Remove(c);
                }
                o.destroyed = true;
            }
            destroyQueue.Clear();
            if (levelToLoad == null) return;
            string level = levelToLoad;
            levelToLoad = null;
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.kept && !g.asset).ToList())
                DestroyTree(root);
            Application.loadedLevelName = level;
            if (SceneLoaded != null) SceneLoaded(level);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Instantiate: clones a game object, or a component's, with its children and components.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null) return original.Copy();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.activeSelf };
            Transform t = copy.transform, s = source.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            map[source] = copy;
            map[s] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = c is MonoBehaviour ? CopyScript((MonoBehaviour)c) : (Component)c.Copy();
                k.gameObject = copy;
                Behaviour b = k as Behaviour;
                if (b != null) b.awoken = b.started = b.onEnableSent = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in s.children)
            {
                Transform ct = CopyTree(child.gameObject, map).transform;
                ct.parentTransform = t;
                t.children.Add(ct);
            }
            return copy;
        }

        /// <summary>A script's copy: a new instance of its class, given the fields the engine serializes.</summary>
        static MonoBehaviour CopyScript(MonoBehaviour source)
        {
            MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(source.GetType(), true);
            copy.enabled = source.enabled;
            // Every public field is copied here, even one marked NonSerialized or of a type Unity
            // cannot serialize; Unity's Instantiate copies neither.
            for (Type t = source.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(copy, f.GetValue(source));
            return copy;
        }

        /// <summary>Points a clone's fields at the clones of what they named inside the original.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only a field holding one Object or an array of Objects is pointed at the clones; a
            // List field keeps naming the originals, where Unity would remap its entries too.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object mapped;
                    Object[] array = value as Object[];
                    if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(c, mapped);
                    else if (array != null && array.Any(e => e != null && map.ContainsKey(e)))
                    {
                        array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] != null && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
                        f.SetValue(c, array);
                    }
                }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here by the host; in Unity the screen size can only be read.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
    }

    public static class Application
    {
        /// <summary>The addresses OpenURL was asked to open, for the host to read.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get; internal set; }
        public static NetworkReachability internetReachability { get; set; }
        /// <summary>
        /// This can be set here and starts at the program's own folder; in Unity dataPath can only
        /// be read.
        /// </summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/');

        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
        /// <summary>
        /// Always 1 here, as if every level were already fully streamed in; Unity reports the
        /// level's actual loading progress.
        /// </summary>
        public static float GetStreamProgressForLevel(string levelName) { return 1; }
        /// <summary>
        /// Nothing opens: the address is only recorded, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); }

        internal static void Reset()
        {
            OpenedURLs.Clear();
            loadedLevelName = "";
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.NotReachable;
            dataPath = AppContext.BaseDirectory.TrimEnd('/');
        }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], wasHeld = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static float lastMouseX, mouseMoveX;

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Touches are whatever the host sets here; in Unity this list can only be read and comes
        /// from the device.
        /// </summary>
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        /// <summary>"Mouse X" reads the mouse's horizontal move since the last frame; no other axis is driven.</summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseMoveX : 0; }

        /// <summary>Host side: a button held or let go; its Down or Up edge is seen in the next frame only.</summary>
        public static void SetMouseButton(int button, bool pressed) { held[button] = pressed; }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) keys.Add(key); else keys.Remove(key); }

        internal static void NextFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                down[i] = held[i] && !wasHeld[i];
                up[i] = !held[i] && wasHeld[i];
                wasHeld[i] = held[i];
            }
            mouseMoveX = mousePosition.x - lastMouseX;
            lastMouseX = mousePosition.x;
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) held[i] = wasHeld[i] = down[i] = up[i] = false;
            keys.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
            lastMouseX = mouseMoveX = 0;
        }
    }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host side: an asset under a path. A game object becomes a prefab, outside the scene.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject) ((GameObject)asset).asset = true;
            assets[path] = asset;
        }

        /// <summary>An asset the host added, else the file dataPath/Resources/path.* by its kind, else null.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset)) return asset;
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
            // Only .xml, .txt, .wav, .ogg, .png and .jpg files are found, and a sound file becomes
            // an empty clip; Unity loads any asset kind placed under Resources, such as prefabs or
            // materials.
            switch (file == null ? "" : Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": case ".txt": asset = new TextAsset(File.ReadAllText(file)); break;
                case ".wav": case ".ogg": asset = new AudioClip(); break;
                case ".png": case ".jpg": asset = Texture2D.FromBytes(File.ReadAllBytes(file)); break;
                default: return null;
            }
            asset.name = name;
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// The context object is ignored here; in Unity it ties the message to that object in the
        /// Console.
        /// </summary>
        public static void LogError(object message, Object context) { LogError(message); }
    }
}
