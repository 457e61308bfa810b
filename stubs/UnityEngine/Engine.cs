// Stand-in for Unity's engine: the host that runs frames, scenes, coroutines and input, and the
// static services (Time, Input, SceneManager, Debug, PlayerPrefs, Screen, Application).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scenes by build index, frames, and the objects alive.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1, pendingScene = -1;
        static bool building;
        internal static int frame;
        internal static double time;

        /// <summary>Set by Application.Quit: the host's run ends.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Destroys everything, forgets the scenes and settings in memory, and sets the clock to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            scenes.Clear();
            activeScene = pendingScene = -1;
            frame = 0;
            time = 0;
            Time.timeScale = 1f;
            QuitRequested = false;
            SceneManager.sceneLoaded = null;
            Input.Clear();
            Physics2D.contacts.Clear();
            PlayerPrefs.values = null;
        }

        /// <summary>Registers a scene at the next build index; build creates its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads a scene at once, as at the start of the program.</summary>
        public static void Start(int buildIndex)
        {
            pendingScene = buildIndex;
            LoadPending();
        }

        /// <summary>Marks an object as a prefab: kept out of the scene, a template for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>The active objects of the running scene, in the order they were made.</summary>
        public static List<GameObject> Active() => objects.Where(go => go.InScene && go.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Scripts() => Active().SelectMany(go => go.components.OfType<MonoBehaviour>());

        static bool Runs(MonoBehaviour m) => m.Alive && m.enabled && m.gameObject.activeInHierarchy && m.gameObject.InScene;

        internal static void Wake(GameObject go)
        {
            if (building || !go.InScene || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour m && !m.awoken)
                {
                    m.awoken = true;
                    m.Send("Awake");
                }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines, then destroys, a scene load and its Start.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                frame++;
                Input.NextFrame();
                Time.deltaTime = FrameTime * Time.timeScale;
                time += Time.deltaTime;
                StartPending();
                if (Time.timeScale > 0)
                {
                    Time.fixedTime = (float)time;
                    foreach (MonoBehaviour m in Scripts().ToList()) if (Runs(m) && m.started) m.Send("FixedUpdate");
                    Physics2D.Step(Time.deltaTime);
                }
                foreach (MonoBehaviour m in Scripts().ToList()) if (Runs(m) && m.started) m.Send("Update");
                foreach (Coroutine c in coroutines.ToList())
                {
                    if (!c.owner.Alive || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                    else if (c.frame < frame && time >= c.wakeAt - 1e-4 && !Advance(c)) coroutines.Remove(c);
                }
                DestroyDue();
                LoadPending();
                StartPending();
            }
        }

        /// <summary>Start for the scripts that have not started, so none is seen, or clicked, before its Start.</summary>
        static void StartPending()
        {
            List<MonoBehaviour> unstarted;
            while ((unstarted = Scripts().Where(m => !m.started && m.enabled).ToList()).Count > 0)
                foreach (MonoBehaviour m in unstarted)
                {
                    m.started = true;
                    m.Send("Start");
                }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Advance(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            c.wakeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }

        internal static void ScheduleDestroy(GameObject go, float delay) => destroys.Add((go, time + delay));

        static void DestroyDue()
        {
            foreach (var d in destroys.ToList())
                if (time >= d.due - 1e-4)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
        }

        static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void LoadPending()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToList())
                if (!go.transform.Root.gameObject.kept) DestroyNow(go);
            destroys.RemoveAll(d => d.target.destroyed);
            activeScene = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) if (go.transform.parent is null) Wake(go);
            SceneManager.sceneLoaded?.Invoke(SceneManager.GetActiveScene(), LoadSceneMode.Single);
            DestroyDue();
        }

        /// <summary>A deep copy of the object and its children; references into its own hierarchy point at the copy's.</summary>
        internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CloneTree(original, null, map, pairs);
            copy.transform.localPosition = position ?? original.transform.position;
            copy.transform.localRotation = rotation ?? original.transform.rotation;
            copy.transform.localScale = original.transform.lossyScale;
            foreach (var (from, to) in pairs)
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Engine).Assembly))
                        {
                            object value = f.GetValue(from);
                            f.SetValue(to, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                        }
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float fixedTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> next = new HashSet<string>(), down = new HashSet<string>();

        /// <summary>Host: the button or key is down in the next frame.</summary>
        public static void Press(string name) => next.Add(name);

        /// <summary>Host: holds the axis at value until changed.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void NextFrame()
        {
            down = next;
            next = new HashSet<string>();
        }

        internal static void Clear()
        {
            axes.Clear();
            next.Clear();
            down.Clear();
        }

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Settings kept in a small text file, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Host: where the settings are kept.</summary>
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "platformer", "playerprefs.txt");
        internal static Dictionary<string, float> values;

        static Dictionary<string, float> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, float>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                }
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static float GetFloat(string key) => Values().TryGetValue(key, out float v) ? v : 0f;

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class Screen
    {
        static bool full;
        public static bool fullScreen
        {
            get => full;
            set { full = value; Console.WriteLine("[screen] full screen: " + value); }
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("[application] quit");
            Engine.QuitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name => Engine.scenes[buildIndex].name;
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCountInBuildSettings => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
    }
}
