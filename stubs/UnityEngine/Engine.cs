// Stand-in for the Unity engine: the frame loop, coroutines, time, input, screen, scenes and saved
// data. The Engine class is the host's side (the Unity player's), driven by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>host: the loaded scene and its frames.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static double time;
        internal static int frame;
        private static bool building;
        private static double fixedDue;

        internal static GameObject[] Live() => objects.Where(g => g.activeInHierarchy).ToArray();

        /// <summary>host: takes an object that was built only to be copied out of the scene.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        /// <summary>host: drops the scene and builds the one at this index of the build.</summary>
        public static void Load(int index)
        {
            Application.pending = null;
            if (index < 0 || index >= Application.levelNames.Length)
            {
                Debug.Log("Level " + index + " couldn't be loaded");
                return;
            }
            foreach (var go in objects.ToArray())
                Kill(go);
            routines.Clear();
            doomed.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = Application.levelNames[index];
            building = true;
            Application.build(Application.loadedLevelName);
            building = false;
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray())
                Awaken(go);
        }

        /// <summary>host: one frame: Start, FixedUpdate steps due, Update, coroutines, OnGUI, destroys, a load.</summary>
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            for (fixedDue += Time.deltaTime; fixedDue >= 0.02 - 1e-6; fixedDue -= 0.02)
            {
                Time.fixedStep = true;
                Each("FixedUpdate");
                Time.fixedStep = false;
            }
            Each("Update");
            foreach (var routine in routines.ToArray())
                routine.Resume();
            routines.RemoveAll(r => r.done);
            GUI.drawn.Clear();
            Each("OnGUI");
            foreach (var obj in doomed.ToArray())
                Kill(obj);
            doomed.Clear();
            if (Application.pending.HasValue)
                Load(Application.pending.Value);
        }

        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (var script in go.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToArray())
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (var child in go.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static Coroutine Run(MonoBehaviour owner, string name, IEnumerator body)
        {
            var routine = new Coroutine { owner = owner, name = name, body = body };
            routine.Step();
            if (!routine.done)
                routines.Add(routine);
            return routine;
        }

        private static MonoBehaviour[] Scripts() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled && s.awoken).ToArray();

        private static void Each(string callback)
        {
            foreach (var script in Scripts())
                Call(script, callback);
        }

        private static void Call(MonoBehaviour script, string callback)
        {
            if (script && script.enabled && script.gameObject.activeInHierarchy)
                script.Call(callback, null);
        }

        private static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            foreach (var child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (var c in go.components)
                c.destroyed = true;
            objects.Remove(go);
            go.transform.parent = null;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator body;
        internal bool done;
        private object wait;
        private int since;
        private double until;

        internal void Resume()
        {
            if (!owner || !owner.gameObject.activeInHierarchy)
                done = true;
            if (done || since == Engine.frame || Engine.time + 1e-6 < until || wait is Coroutine c && !c.done)
                return;
            Step();
        }

        internal void Step()
        {
            try
            {
                done = !body.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                done = true;
            }
            wait = done ? null : body.Current;
            since = Engine.frame;
            until = wait is WaitForSeconds w ? Engine.time + w.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static bool fixedStep;

        public static float timeScale = 1f;

        /// <summary>
        /// Each frame here lasts a fixed 0.02 seconds times timeScale, and exactly 0.02 inside
        /// FixedUpdate. This differs from Unity, where deltaTime is the measured time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => fixedStep ? 0.02f : 0.02f * timeScale;
    }

    /// <summary>
    /// The screen is a fixed 1000 by 600 unless the host changes it, unlike Unity, which reports
    /// the real window or display.
    /// </summary>
    public static class Screen
    {
        /// <summary>host: the screen's size in pixels.</summary>
        public static int width = 1000, height = 600;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>host: the touches, tilt, held buttons and keys, and those pressed this frame.</summary>
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    }

    public static class Application
    {
        internal static int? pending;

        /// <summary>host: the build's scenes, the builder of a scene's objects, and whether Quit was called.</summary>
        public static string[] levelNames = new string[0];
        public static Action<string> build;
        public static bool quit;

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(int index) => pending = index;

        public static void LoadLevel(string name) => pending = Array.IndexOf(levelNames, name);

        public static void Quit() => quit = true;

        /// <summary>
        /// Only logs the file name and writes no image, unlike Unity, which saves a screenshot.
        /// </summary>
        public static void CaptureScreenshot(string filename) => Debug.Log("screenshot " + filename);
    }

    public static class PlayerPrefs
    {
        /// <summary>host: the plain text file that keeps the saved values.</summary>
        public static string path = "playerprefs.txt";

        /// <summary>host: every saved value.</summary>
        public static Dictionary<string, int> All() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => All().ContainsKey(key);

        public static int GetInt(string key) => All().TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var all = All();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
