// Stand-in for the Unity engine, written from this game's calls, not from Unity's sources:
// the frame loop, time, saved prefs, scene loads and the log. Engine is for the host only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What a host needs to drive the stand-in: scene builders by name, frames, a reset.
    /// </summary>
    public static class Engine
    {
        /// <summary>Game seconds per frame at timeScale 1.</summary>
        public const float FrameTime = 1f / 64f;
        public static Action<string> Log = Console.WriteLine;
        public static IEnumerable<GameObject> Objects => objects;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<string> reported = new HashSet<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string activeScene = "", pendingScene;
        internal static double time;
        static int frame;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        public static void Reset()
        {
            foreach (var o in objects.ToList()) DestroyNow(o);
            invokes.Clear();
            destroys.Clear();
            routines.Clear();
            reported.Clear();
            activeScene = "";
            pendingScene = null;
            time = 0;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Random.generator = new System.Random(0);
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Advertisements.Advertisement.isInitialized = false;
        }

        /// <summary>Frames for that many game seconds at timeScale 1; at timeScale 0 time stands still.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Step();
        }

        /// <summary>
        /// One frame: Awake, then Start (all of a scene's Awakes before any Start), Update, due
        /// invokes and coroutines, then destroys and a pending scene load.
        /// </summary>
        public static void Step()
        {
            time += FrameTime * Time.timeScale;
            frame++;
            Func<List<MonoBehaviour>> live = () => objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
            // Again while a Start brings more objects to life, so they start in this frame too.
            for (List<MonoBehaviour> fresh; ; )
            {
                // Awake runs here, at the next frame, unlike Unity, which calls Awake as soon as
                // an active object is created or its component is added.
                foreach (var b in live().Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if ((fresh = live().Where(b => !b.started && b.enabled).ToList()).Count == 0) break;
                foreach (var b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in live().Where(b => b.started && b.enabled))
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            foreach (var call in invokes.ToList())
            {
                if (call.target.destroyed) invokes.Remove(call);
                else if (call.due <= time)
                {
                    if (call.repeat < 0f) invokes.Remove(call);
                    else call.due += call.repeat;
                    Send(call.target, call.method);
                }
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.destroyed) routines.Remove(routine);
                else if (routine.frame < frame && routine.until <= time)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            foreach (var d in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(o);
                activeScene = name;
                scenes[name]();
            }
        }

        static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                foreach (var c in go.components) c.destroyed = true;
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }

        /// <summary>Calls a message by name at any visibility; an exception is logged and the frame goes on.</summary>
        public static object Send(MonoBehaviour target, string methodName, params object[] args)
        {
            var key = (target.GetType(), methodName, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        /// <summary>Logs an exception as Unity's console does; a repeat is not printed again.</summary>
        public static void Report(Exception e)
        {
            var line = $"{e.GetType().Name}: {e.Message} (in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name})";
            if (reported.Add(line)) Log(line);
        }

        internal static void Resume(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            routine.frame = frame;
            // Any other yield, including null and WaitForEndOfFrame, sets until to 0 and resumes
            // in the next frame through the frame check. Unity resumes WaitForEndOfFrame at the
            // end of the same frame.
            routine.until = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        internal class Call
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public double due;
            public readonly float repeat;

            public Call(MonoBehaviour target, string method, double due, float repeat)
            {
                this.target = target;
                this.method = method;
                this.due = due;
                this.repeat = repeat;
            }
        }

        internal class Routine
        {
            public readonly MonoBehaviour owner;
            public readonly IEnumerator steps;
            public int frame;
            public double until;

            public Routine(MonoBehaviour owner, IEnumerator steps)
            {
                this.owner = owner;
                this.steps = steps;
            }
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// A fixed step of FrameTime times timeScale, 1/64 second at scale 1, unlike Unity, where
        /// deltaTime is the measured length of the last frame scaled by timeScale.
        /// </summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Resumes in the next frame.</summary>
    public class WaitForEndOfFrame
    {
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, double> values = new Dictionary<string, double>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        /// <summary>
        /// Does nothing, unlike Unity, where Save writes the prefs to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>Opens nothing: it logs the address.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        public static void LogError(object message) => Engine.Log("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// A plain field with no effect here; in Unity, setting it controls when the device screen
        /// dims.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        /// <summary>
        /// Plain fields with no audio behind them; in Unity they change or pause the sound actually
        /// played.
        /// </summary>
        public static float volume = 1f;
        public static bool pause;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.HasScene(sceneName)) Engine.pendingScene = sceneName;
            else Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
