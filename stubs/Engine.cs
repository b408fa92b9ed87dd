// Stand-in for the Unity 4 player loop: the scene's objects, lifecycle messages, coroutines,
// destruction, scene loading and time, plus Host, the few members the host program drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
        public static bool quit;

        /// <summary>Registers the builder of a scene that Application.LoadLevel may load.</summary>
        public static void Register(string scene, Action build) { builders[scene] = build; }

        /// <summary>Clears the scene and builds a new one: Awake and OnEnable run once the builder has set every field.</summary>
        public static void Build(Action build)
        {
            Engine.Clear();
            Engine.loading = true;
            try { build(); }
            finally { Engine.loading = false; }
            foreach (GameObject g in Engine.objects.ToArray()) if (g.activeInHierarchy) Engine.Activate(g);
        }

        /// <summary>A fresh start of the program: no objects, scenes, keys or cached prefs; static fields stay.</summary>
        public static void Reset()
        {
            Engine.Clear();
            builders.Clear();
            Engine.time = Engine.fixedTime = 0;
            Engine.frame = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = "";
            Engine.pendingLevel = null;
            quit = false;
            Input.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Takes a hierarchy out of the scene to serve as a prefab: nothing finds or updates it, and Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject root)
        {
            Engine.Walk(root, g =>
            {
                Engine.objects.Remove(g);
                foreach (Component c in g.components) if (c is MonoBehaviour mb) Engine.behaviours.Remove(mb);
            });
            return root;
        }

        public static void Step() { Engine.Frame(); }

        public static void Step(int frames) { for (int i = 0; i < frames && !quit; i++) Engine.Frame(); }

        public static void Hold(params KeyCode[] keys) { foreach (KeyCode k in keys) Input.held.Add(k); }

        public static void Release(params KeyCode[] keys) { foreach (KeyCode k in keys) Input.held.Remove(k); }

        public static void HoldButton(string button) { Input.heldButtons.Add(button); }

        public static void ReleaseAll() { Input.held.Clear(); Input.heldButtons.Clear(); }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool loading, inFixedUpdate;
        internal static double time, fixedTime;
        internal static int frame;
        internal static string pendingLevel;

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal string method;
            internal int frame;
            internal double until;
            internal Routine waitFor;
            internal bool done;
        }

        internal sealed class Repeat
        {
            internal string method;
            internal double next;
            internal float rate;
        }

        internal static void Walk(GameObject g, Action<GameObject> action)
        {
            action(g);
            foreach (Transform c in g.transform.children.ToArray()) Walk(c.gameObject, action);
        }

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (!loading && c.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Wake(mb);
                if (c is Animation a && a.playAutomatically && a.enabled) a.Play();
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            string key = type.FullName + "." + name + (withArgument ? "/1" : "/0");
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= (withArgument ? 1 : 0) && (found == null || m.GetParameters().Length == 1))
                        found = m;
            return methods[key] = found;
        }

        internal static void Send(MonoBehaviour mb, string name) { Send(mb, name, null); }

        internal static void Send(MonoBehaviour mb, string name, object argument)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, argument != null);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { argument } : null);
                if (r is IEnumerator e) Start(mb, e, null);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        /// <summary>Sends a message to every script of the object, enabled or not, as Unity does for physics and clip events.</summary>
        internal static void SendAll(GameObject g, string name, object argument)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && !g.destroyed) Send(mb, name, argument);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body, string method)
        {
            var r = new Routine { owner = owner, body = body, method = method };
            owner.routines.Add(r);
            routines.Add(r);
            Advance(r);
            return new Coroutine { routine = r };
        }

        internal static void Stop(Routine r)
        {
            r.done = true;
            r.owner.routines.Remove(r);
            routines.Remove(r);
        }

        static void Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { Stop(r); return; }
            }
            catch (Exception ex) { Debug.LogException(ex); Stop(r); return; }
            object y = r.body.Current;
            r.frame = frame + 1;
            r.until = 0;
            r.waitFor = null;
            // Any other yielded value resumes on the next frame's routine pass, after Update.
            // Unity instead holds WaitForFixedUpdate and WaitForEndOfFrame until their own points
            // in the frame.
            if (y is WaitForSeconds w) r.until = time + w.seconds;
            else if (y is Coroutine c) r.waitFor = c.routine;
            else if (y is IEnumerator e) r.waitFor = Start(r.owner, e, null).routine;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { Stop(r); continue; }
                if (r.frame > frame || r.until > time || r.waitFor != null && !r.waitFor.done) continue;
                Advance(r);
            }
        }

        /// <summary>
        /// Destroying sends OnDisable where it is due but never OnDestroy, which Unity sends to
        /// every destroyed script that was awoken.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            var g = obj as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy) Walk(g, x => { if (x.activeInHierarchy) Deactivate(x); });
                Walk(g, x => { foreach (Component c in x.components.ToArray()) Forget(c); x.destroyed = true; objects.Remove(x); });
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                return;
            }
            var comp = (Component)obj;
            if (comp is Transform) return;
            if (comp is MonoBehaviour mb && mb.awoken && mb.enabled && comp.go.activeInHierarchy) Send(mb, "OnDisable");
            Forget(comp);
            comp.go.components.Remove(comp);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                behaviours.Remove(mb);
            }
        }

        internal static void Clear()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            destroyQueue.Clear();
            Physics.contacts.Clear();
        }

        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) action(mb);
        }

        internal static void Frame()
        {
            frame++;
            time += Time.step * Time.timeScale;
            Input.NextFrame();
            ForEachBehaviour(mb => { if (!mb.started) { mb.started = true; Send(mb, "Start"); } });
            inFixedUpdate = true;
            while (fixedTime + Time.fixedDeltaTime <= time)
            {
                fixedTime += Time.fixedDeltaTime;
                ForEachBehaviour(mb => { if (mb.started) Send(mb, "FixedUpdate"); });
            }
            inFixedUpdate = false;
            // Physics steps once per frame, after all of that frame's FixedUpdate calls, whereas
            // Unity simulates physics after each fixed step.
            Physics.Step();
            ForEachBehaviour(mb => { if (mb.started) Send(mb, "Update"); });
            ForEachBehaviour(RunRepeats);
            RunRoutines();
            Animation.StepAll();
            ForEachBehaviour(mb => { if (mb.started) Send(mb, "LateUpdate"); });
            Camera.CheckVisibility();
            Event.current = Input.KeyEvent();
            // OnGUI runs once per frame with a single event; Unity calls it several times per
            // frame, once for each layout, repaint or input event.
            ForEachBehaviour(mb => { if (mb.started) Send(mb, "OnGUI"); });
            EndOfFrame();
        }

        static void RunRepeats(MonoBehaviour mb)
        {
            foreach (Repeat r in mb.repeats.ToArray())
                while (r.next <= time && !mb.destroyed)
                {
                    r.next += Math.Max(r.rate, Time.step);
                    Send(mb, r.method);
                }
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            if (pendingLevel == null) return;
            string level = pendingLevel;
            pendingLevel = null;
            Action build;
            // A name with no registered builder empties the scene and still becomes
            // loadedLevelName; Unity reports an error and keeps the current scene.
            if (Host.builders.TryGetValue(level, out build)) Host.Build(build);
            else Clear();
            Application.loadedLevelName = level;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame advances time by exactly this step times timeScale, whereas Unity's
        /// deltaTime follows the real elapsed time.
        /// </summary>
        internal const float step = 1f / 60f;
        public static float timeScale = 1f;
        internal static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : step * timeScale; } }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        /// <summary>
        /// Quit only sets the flag: the current frame finishes, then Host.Step runs no further
        /// frame. Unity's player closes instead.
        /// </summary>
        public static void Quit() { Host.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        internal static void LogException(Exception exception) { Console.Error.WriteLine(exception); }

        /// <summary>
        /// DrawRay draws nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Screen
    {
        public static bool showCursor = true;
    }
}
