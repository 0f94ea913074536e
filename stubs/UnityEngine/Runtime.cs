// Stand-in for the Unity engine: its frames, time, keys, scene loads, saved preferences and log, with only the
// members that the game's scripts call. Application.Boot, Application.RunFrame and Input.PressKey are the
// host's part, which Unity itself does: the start (example/) and the tests call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the start; a frame lasts 1/60 s times timeScale.</summary>
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The host's part: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value)); }

        /// <summary>What was not saved is lost, as when the game is closed.</summary>
        internal static void Forget() { values = null; }
    }

    public static class Application
    {
        private class Routine { public Behaviour owner; public IEnumerator steps; public float resumeAt; }

        private static readonly List<Routine> routines = new List<Routine>();
        private static Action<int> sceneBuilder;
        private static int levelToLoad = -1;

        public static int loadedLevel { get; private set; }
        /// <summary>The host's part: true once the game has quit.</summary>
        public static bool hasQuit { get; private set; }

        public static void LoadLevel(int index)
        {
            Console.WriteLine("Loading scene " + index + ".");
            levelToLoad = index;
        }

        public static void Quit()
        {
            Console.WriteLine("The game quits.");
            hasQuit = true;
        }

        public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }

        /// <summary>The host's part: starts the game anew at scene 0, with the builder that makes each scene's
        /// objects and sets their fields.</summary>
        public static void Boot(Action<int> builder)
        {
            foreach (GameObject go in GameObject.all.ToArray()) { Object.Destroy(go); }
            routines.Clear();
            Input.down.Clear();
            PlayerPrefs.Forget();
            Time.time = 0;
            Time.timeScale = 1;
            hasQuit = false;
            sceneBuilder = builder;
            Load(0);
        }

        /// <summary>The host's part: one frame. Start where it is due, then what the host delivers (touches,
        /// stick), Update, the coroutines whose wait is over, LateUpdate, and a scene load asked for.</summary>
        public static void RunFrame(Action input = null)
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Behaviours())
            {
                if (b.isLive && !b.started) { b.started = true; StartRoutine(b); }
            }
            if (input != null) { input(); }
            Call("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner) { routines.Remove(r); }
                else if (Time.time >= r.resumeAt) { Step(r); }
            }
            Call("LateUpdate");
            Input.down.Clear();
            if (levelToLoad >= 0) { Load(levelToLoad); }
        }

        private static void Load(int index)
        {
            levelToLoad = -1;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go && !go.kept && go.transform.parent == null) { Object.Destroy(go); }
            }
            loadedLevel = index;
            GameObject.building = true;
            sceneBuilder(index);
            GameObject.building = false;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null) { go.Wake(); }
            }
            // A scene runs its first frame before it shows, so nothing is seen or touched before its Start.
            RunFrame();
        }

        private static IEnumerable<Behaviour> Behaviours()
        {
            return GameObject.all.ToArray().SelectMany(g => g.GetComponents<Behaviour>());
        }

        private static void Call(string method)
        {
            foreach (Behaviour b in Behaviours().ToArray())
            {
                if (b.isLive && b.started) { b.Call(method); }
            }
        }

        private static void StartRoutine(Behaviour b)
        {
            object result;
            b.Call("Start", null, out result);
            if (result is IEnumerator)
            {
                Routine r = new Routine { owner = b, steps = (IEnumerator)result };
                routines.Add(r);
                Step(r);
            }
        }

        private static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }
    }
}
