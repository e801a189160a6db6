// Stand-in for the Unity engine (not Unity): the engine loop (Awake, Start, Update, coroutines, camera
// render callbacks, game time) and EngineHost, the small class a host uses to drive frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Game time that one frame moves.</summary>
        public static float Step = 0.02f;
        public static int FrameCount { get; private set; }
        /// <summary>Folder that Resources.Load reads.</summary>
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Layer names by index, as a project's layer settings give them.</summary>
        public static readonly string[] Layers = new string[32];
        /// <summary>What played: animations, sounds and particles, in order.</summary>
        public static readonly List<string> Plays = new List<string>();
        /// <summary>The errors Debug logged; script exceptions are logged as errors, as Unity does.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) go.DestroyTree();
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Plays.Clear();
            Errors.Clear();
            Array.Clear(Layers, 0, Layers.Length);
            Layers[0] = "Default";
            Time.time = 0;
            FrameCount = 0;
            SetScreen(1280, 720);
            AudioListener.volume = 1;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Marks an object tree as an asset (a prefab): never started, never drawn, only instantiated.</summary>
        public static void MakeAsset(GameObject go)
        {
            go.asset = true;
            go.transform.SetParentLocal(null);
        }

        public static void Frame()
        {
            FrameCount++;
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                // Awake runs here, at the start of the next Frame after the behaviour is listed.
                // Unity instead calls Awake as soon as an active object is created or the
                // component is added.
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                // One stopped earlier in this frame does not run.
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.Ready() && !c.Advance())
                {
                    coroutines.Remove(c);
                }
            }
            foreach (Camera cam in roots.ToList().SelectMany(Cameras).Where(k => k.enabled && k.gameObject.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().Where(k => k.enabled).ToList()) Call(b, "OnPreRender");
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().Where(k => k.enabled).ToList()) Call(b, "OnPostRender");
            }
            // Game time moves by the fixed Step every frame. Unity adds the real time the frame
            // took.
            Time.time += Step;
        }

        static IEnumerable<Camera> Cameras(GameObject go)
        {
            return go.components.OfType<Camera>().Concat(go.transform.children.SelectMany(c => Cameras(c.gameObject)));
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - Step / 2;
            while (Time.time < end) Frame();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(k => k.Name == name && k.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m != null) Call(b, m, null);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;
        int resumeFrame;
        Coroutine waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (waitFor != null) return waitFor.done || !EngineHost.coroutines.Contains(waitFor);
            return EngineHost.FrameCount > resumeFrame && Time.time >= resumeAt - 0.0001f;
        }

        // Runs the routine to its next yield; false when it has ended.
        internal bool Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return false;
            }
            object y = routine.Current;
            waitFor = y as Coroutine;
            resumeFrame = EngineHost.FrameCount;
            resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, false); }
        public static void LogWarning(object message) { Write(message, false); }
        public static void LogError(object message) { Write(message, true); }
        public static void LogException(Exception e) { Write(e, true); }

        static void Write(object message, bool error)
        {
            string text = message?.ToString();
            if (error) EngineHost.Errors.Add(text);
            Console.Error.WriteLine(text);
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(EngineHost.Layers, layerName);
        }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsWebPlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// The platform is always LinuxPlayer here. Unity reports the platform the game is actually
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is ignored. Unity uses it to place the script in the editor's Component
        /// menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
