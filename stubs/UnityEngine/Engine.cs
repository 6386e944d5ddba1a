// Stand-in for the Unity engine's scene and frame loop, driven by the host (example/ and tests/):
// a plain loop over the scene's objects, not the real engine. It prints each change a player would
// see or hear, starting with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        // A LoadLevel asked by a script, for the host to carry out after the frame.
        public static object requested;
        internal static double now;
        static bool quiet;

        // Clears the scene and makes buildIndex the loaded level; nothing is printed until the next frame.
        public static void Load(int buildIndex)
        {
            objects.Clear();
            routines.Clear();
            requested = null;
            Application.loadedLevel = buildIndex;
            quiet = true;
        }

        public static void Frame(float dt)
        {
            quiet = false;
            Time.deltaTime = dt * Time.timeScale;
            var due = routines.ToArray();
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            var fresh = live.Where(b => !b.started).ToArray();
            foreach (var b in fresh) { b.started = true; b.Call("Awake"); }
            foreach (var b in fresh) b.Call("Start");
            foreach (var b in live) if (b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
            foreach (var r in due)
                if (r.owner.gameObject.activeInHierarchy && now >= r.until && !r.Step()) routines.Remove(r);
            now = Math.Round(now + Time.deltaTime, 4);
            Input.mouseButtonDown = false;
            Input.keyUp = null;
        }

        internal static void Log(string line)
        {
            if (!quiet) Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public double until;

        public bool Step()
        {
            if (!steps.MoveNext()) return false;
            until = Math.Round(Engine.now + ((steps.Current as WaitForSeconds)?.seconds ?? 0), 4);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        // Set by the host for one frame.
        public static bool mouseButtonDown;
        public static KeyCode? keyUp;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Ask(index);
        public static void LoadLevel(string name) => Ask(name);

        static void Ask(object level)
        {
            Engine.requested = level;
            Engine.Log($"scene {level} asked");
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void DeleteAll() => ints.Clear();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Engine.Log($"{key} saved as {value}");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("log: " + message);
    }

    // The device's Java plug-in: no Java runs, each call is printed.
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName) => Engine.Log($"android: {className}.{methodName}()");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName)
        {
            Engine.Log($"android: {className}.{methodName}()");
            return (T)(object)new AndroidJavaObject(className);
        }
    }
}
