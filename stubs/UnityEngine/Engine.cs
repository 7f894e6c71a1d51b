// Not Unity API: the Unity player's part (scenes, frame loop, message calls, held input) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behs = new List<Behaviour>();          // in the order added
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int scene = -1, next = -1, defer;
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Build index = order of registration. The build action makes the scene's objects as the scene
        // file would hold them; Awake/OnEnable run after it, in the order the components were added.
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        // Unloads the current scene and loads the named one now (null: build index 0).
        // In game code, SceneManager.LoadScene applies at the end of the frame.
        public static void Load(string name = null) => Apply(name == null ? 0 : scenes.FindIndex(s => s.name == name));

        // An inactive-in-scene root for a prefab: its hierarchy gets no messages and is not found,
        // and Instantiate makes live copies of it.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static void AddLayer(string name, int layer) => LayerMask.names[name] = layer;

        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        // One frame: Start, fixed steps (FixedUpdate, physics, triggers), Update, coroutines, end of frame.
        public static void Step()
        {
            Time.frameCount++;
            Time.ut += FrameTime;
            Time.dt = Math.Min(FrameTime * Time.timeScale, 1f / 3f); // Unity's maximumDeltaTime
            Time.t += Time.dt;
            Starts();
            Time.inFixed = true;
            while (Time.fixedDeltaTime > 0f && Time.ft + Time.fixedDeltaTime <= Time.t)
            {
                Time.ft += Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.inFixed = false;
            Starts();
            Each("Update");
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.frame != Time.frameCount && (c.wait is WaitForSeconds ? Time.t >= c.until : !(c.wait is YieldInstruction))) Resume(c);
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame) Resume(c);
            while (doomed.Count > 0)
            {
                Object[] l = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in l) Kill(o);
            }
            Sweep();
            if (next >= 0) Apply(next);
        }

        // Forgets every scene and object (references left to them read as destroyed); clock, input
        // and layers back to the start; PlayerPrefs re-read from the current persistentDataPath.
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.dead = true;
                foreach (Component c in g.comps) c.dead = true;
            }
            objects.Clear(); behs.Clear(); doomed.Clear(); scenes.Clear(); pending.Clear(); routines.Clear();
            scene = next = -1;
            defer = 0;
            Time.t = Time.ft = Time.ut = Time.dt = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.frameCount = 0;
            Physics.touching.Clear();
            Physics.colliding.Clear();
            Input.axes.Clear();
            LayerMask.Builtin();
            Application.targetFrameRate = -1;
            PlayerPrefs.Reload();
        }

        static void Apply(int index)
        {
            next = -1;
            foreach (GameObject g in objects.ToArray()) if (g.transform._parent is null) Kill(g);
            Sweep();
            scene = index;
            defer++;
            scenes[index].build();
            EndDefer();
        }

        static void Starts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (Behaviour b in behs.ToArray())
                    if (b.awoken && !b.started && !b.dead && b.enabled && b.go.activeInHierarchy)
                    {
                        b.started = again = true;
                        Send(b, "Start");
                    }
            }
        }

        static void Each(string message)
        {
            foreach (Behaviour b in behs.ToArray())
                if (b.started && !b.dead && b.enabled && b.go.activeInHierarchy) Send(b, message);
        }

        // A message method on the component's class or its bases, public or not, with at most one parameter.
        internal static void Send(Component c, string message, object arg = null)
        {
            if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(Object); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                methods[(c.GetType(), message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // A new component gets Awake (and OnEnable) now if its object is active, after a scene build or
        // Instantiate if one is under way, or else when its object first becomes active.
        internal static void Wake(Behaviour b)
        {
            if (defer > 0) pending.Add(b);
            else if (b.go.activeInHierarchy) Awake(b);
        }

        internal static void EndDefer()
        {
            if (--defer > 0) return;
            Behaviour[] l = pending.ToArray();
            pending.Clear();
            foreach (Behaviour b in l) if (!b.awoken && !b.dead && b.go.activeInHierarchy) Awake(b);
        }

        static void Awake(Behaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.go.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activity(GameObject g, bool was)
        {
            if (defer == 0 && was != g.activeInHierarchy) Walk(g, !was);
        }

        static void Walk(GameObject g, bool on)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is Behaviour b)
                {
                    if (on && !b.awoken) Awake(b);
                    else if (b.awoken && b.enabled) Send(b, on ? "OnEnable" : "OnDisable");
                }
            if (!on) routines.RemoveAll(r => r.owner.go == g);
            foreach (Transform t in g.transform.children.ToArray()) if (t.go.self) Walk(t.go, on);
        }

        static void Kill(Object o)
        {
            if (o.dead) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Walk(g, false);
                Bury(g);
                g.transform._parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && c.go.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.go.comps.Remove(c);
            }
            o.dead = true;
        }

        // OnDestroy reaches every behaviour of the hierarchy while it is still whole; then all of it is dead.
        static void Bury(GameObject g)
        {
            var all = new List<GameObject>();
            Tree(g, all);
            foreach (GameObject o in all)
                foreach (Component c in o.comps.ToArray())
                    if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            foreach (GameObject o in all)
            {
                foreach (Component c in o.comps) c.dead = true;
                o.dead = true;
            }
        }

        static void Tree(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform t in g.transform.children.ToArray()) Tree(t.go, all);
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.dead);
            behs.RemoveAll(b => b.dead);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Resume(c);
            return c;
        }

        // Runs a coroutine to its next yield; one that ends resumes the coroutine waiting for it.
        static void Resume(Coroutine c)
        {
            if (!c.owner || !c.owner.go.activeInHierarchy) { routines.Remove(c); return; }
            c.frame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                c.done = true;
                routines.Remove(c);
                if (c.waiter != null) Resume(c.waiter);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.t + w.seconds;
            else if (c.wait is Coroutine sub) { if (sub.done) c.wait = null; else sub.waiter = c; }
        }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }
}
