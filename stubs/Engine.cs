// A plain stand-in for the engine's host: the frame driver, time, input, PlayerPrefs (in memory)
// and scene loading. The host builds each scene itself; Frame runs it as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float due, Action act)> pending = new List<(float, Action)>();

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static void Later(float seconds, Action act) => pending.Add((Time.time + seconds, act));

        /// <summary>Calls a method found by name, private ones included, with value when it takes a parameter.</summary>
        internal static void Call(Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>
        /// One frame of that many seconds: Awake once on every component of the active objects, then
        /// Start once on enabled behaviours, then FixedUpdate and Update, then the due Invoke calls
        /// and delayed Destroys.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Component> all = Active().SelectMany(g => g.components).ToList();
            bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;
            bool Runs(Component c) => Live(c) && c is Behaviour b && b.enabled;
            foreach (Component c in all.Where(c => !c.awoken))
                if (Live(c))
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            foreach (Component c in all.Where(c => !c.started))
                if (Runs(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (Component c in all)
                    if (c.started && Runs(c))
                        Call(c, step);
            var due = pending.Where(p => p.due <= Time.time).ToList();
            pending.RemoveAll(due.Contains);
            due.ForEach(p => p.act());
            Input.EndFrame();
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool held, down;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;

        /// <summary>The host's part: the key is pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        /// <summary>The host's part: the mouse button is held, or released.</summary>
        public static void SetMouseButton(bool hold)
        {
            down = hold && !held;
            held = hold;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            down = false;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The running scene ends: its objects are gone. Building the next one is the host's part.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.ToList().ForEach(g => Object.Destroy(g));
            Engine.pending.Clear();
            Application.loadedLevel = sceneBuildIndex;
        }
    }
}
