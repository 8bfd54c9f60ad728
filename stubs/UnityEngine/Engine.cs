// Stand-in for the Unity engine (not Unity itself): the player loop that the host drives. The
// host registers scene builders, loads a scene and calls RunFrame; the engine runs Awake, OnEnable,
// Start, Update, LateUpdate, Invoke and coroutines on a simulated clock, and destroys objects and
// swaps scenes at the end of the frame. Exceptions thrown by scripts are logged and kept in
// Exceptions, as Unity logs them and goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Running> coroutines = new List<Running>();
        static readonly List<Tween> tweens = new List<Tween>();
        static string pendingScene;

        /// <summary>Exceptions that scripts threw, in order (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>The name of the scene loaded last.</summary>
        public static string ActiveScene { get; private set; } = "";

        class InvokeEntry { public MonoBehaviour mb; public string method; public float at, repeat; }

        class Tween { public Transform t; public Vector3 from, to; public float start, duration; }

        class Running
        {
            public MonoBehaviour mb;
            public Coroutine handle;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float waitUntil;
        }

        /// <summary>Registers the builder that creates a scene's root objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        /// <summary>Forgets every object, timer and registered scene, and resets the clock.</summary>
        public static void Reset()
        {
            roots.Clear(); scenes.Clear(); toDestroy.Clear(); invokes.Clear();
            coroutines.Clear(); tweens.Clear(); Exceptions.Clear(); pendingScene = null; ActiveScene = "";
            Time.Reset(); Input.Reset();
        }

        /// <summary>Creates a root object with these components, made as a scene would: every
        /// component is attached (null engine-typed Inspector fields get blank objects) before
        /// the object wakes.</summary>
        public static GameObject CreateObject(string name, Transform parent, params Type[] types)
        {
            return CreateObject(name, "Untagged", parent, types);
        }

        public static GameObject CreateObject(string name, string tag, Transform parent, params Type[] types)
        {
            var go = new GameObject(name, false) { tag = tag };
            go.activeSelfFlag = false;
            if (parent != null) go.transform.SetParent(parent, false); else AddRoot(go);
            foreach (Type type in types) Attach(go, type, true);
            go.SetActive(true);
            return go;
        }

        /// <summary>Attaches a component as the host or a prefab does: null engine-typed
        /// Inspector fields get blank objects.</summary>
        public static Component AddComponent(GameObject go, Type type) { return Attach(go, type, true); }

        /// <summary>Loads a scene at once (the host's own load).</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            SwapScene();
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            pendingScene = name;
        }

        /// <summary>Runs one frame of deltaTime seconds (before timeScale).</summary>
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects(false))
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledFlag && mb.awoken) behaviours.Add(mb);
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && Alive(mb)) { mb.started = true; object r = Call(mb, "Start"); if (r is IEnumerator e) StartCoroutine(mb, e, null); }
            foreach (GameObject go in AllObjects(false))
                foreach (Component c in go.components.ToArray())
                    if (c is Rigidbody2D body) body.Move(Time.deltaTime);
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && Alive(mb)) Call(mb, "Update");
            RunTweens();
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && Alive(mb)) Call(mb, "LateUpdate");
            RunDestroys();
            Input.EndFrame();
            if (pendingScene != null) SwapScene();
        }

        /// <summary>Runs frames until seconds of simulated time have passed.</summary>
        public static void Wait(float seconds, float deltaTime = 1f / 30f)
        {
            float end = Time.time + seconds;
            int guard = 0;
            do { RunFrame(deltaTime); } while (Time.time < end - 1e-4f && Time.timeScale > 0 && ++guard < 1000000);
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.owner.activeInHierarchy;
        }

        static void SwapScene()
        {
            string name = pendingScene;
            pendingScene = null;
            // Every root is destroyed on a swap; Unity keeps objects marked DontDestroyOnLoad
            // across scene loads.
            foreach (GameObject go in roots.ToArray())
                DestroyNow(go);
            toDestroy.Clear();
            ActiveScene = name;
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded");
        }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static bool IsInScene(GameObject root) { return roots.Contains(root); }
        internal static int RootIndex(GameObject go) { return roots.IndexOf(go); }

        /// <summary>The root objects of the loaded scene, in order.</summary>
        public static IList<GameObject> Roots { get { return roots.AsReadOnly(); } }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in root.transform.Walk(includeInactive)) yield return go;
        }

        internal static Component Attach(GameObject go, Type type, bool fill)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (fill) Blanks.Fill(c);
            if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledFlag && !mb.destroyed && mb.owner.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            var list = new List<MonoBehaviour>();
            Collect(go, list);
            foreach (MonoBehaviour mb in list)
            {
                if (mb.destroyed) continue;
                if (active) { if (mb.owner.activeInHierarchy) Wake(mb); }
                else
                {
                    coroutines.RemoveAll(r => r.mb == mb);
                    if (mb.awoken && mb.enabledFlag) Call(mb, "OnDisable");
                }
            }
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelfFlag) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) return m;
            return null;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null) return null;
            return Run(() => m.Invoke(mb, null));
        }

        /// <summary>Calls a method by name, with the value where it takes one (SendMessage,
        /// Inspector wiring).</summary>
        public static object CallByName(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                return Run(() => m.Invoke(mb, new[] { value }));
            m = Find(mb.GetType(), name, 0);
            if (m == null) return null;
            return Run(() => m.Invoke(mb, null));
        }

        static object Run(Func<object> f)
        {
            try { return f(); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { mb = mb, method = method, at = Time.time + Math.Max(0f, delay), repeat = repeat });
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Exists(i => i.mb == mb && i.method == method);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.at > Time.time + 1e-5f) continue;
                if (e.mb.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat > 0) e.at += e.repeat; else invokes.Remove(e);
                Call(e.mb, e.method); // as in Unity, the overload without parameters
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            var handle = new Coroutine(routine, methodName);
            // On an inactive object the handle comes back already done and nothing is logged;
            // Unity logs an error and starts no coroutine.
            if (routine == null || !mb.owner.activeInHierarchy) { handle.done = true; return handle; }
            var r = new Running { mb = mb, handle = handle };
            r.stack.Push(routine);
            coroutines.Add(r);
            Step(r);
            return handle;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Running r in coroutines.ToArray())
                if (r.mb == mb && which(r.handle)) { r.handle.done = true; coroutines.Remove(r); }
        }

        static void RunCoroutines()
        {
            foreach (Running r in coroutines.ToArray())
            {
                if (!coroutines.Contains(r)) continue;
                if (r.mb.destroyed) { coroutines.Remove(r); r.handle.done = true; continue; }
                if (Waiting(r)) continue;
                Step(r);
            }
        }

        static bool Waiting(Running r)
        {
            switch (r.wait)
            {
                case null: return false;
                case WaitForSeconds _: return Time.time < r.waitUntil - 1e-5f;
                case WaitWhile w: return w.predicate();
                case WaitUntil u: return !u.predicate();
                case Coroutine c: return !c.done;
                case WWW w: return !w.isDone;
                // Any other yielded object resumes on the next frame's coroutine pass; Unity
                // resumes WaitForEndOfFrame at the end of the same frame and WaitForFixedUpdate
                // after physics.
                default: return false;
            }
        }

        static void Step(Running r)
        {
            r.wait = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(r); return; }
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = y;
                if (y is WaitForSeconds s) r.waitUntil = Time.time + s.seconds;
                if (y is WWW w) w.Begin();
                return;
            }
            Finish(r);
        }

        static void Finish(Running r)
        {
            r.handle.done = true;
            coroutines.Remove(r);
        }

        /// <summary>Moves t to a position over duration seconds of game time (a tween, as GoKit's
        /// positionTo); a new tween of the same transform replaces the one running.</summary>
        internal static void AddTween(Transform t, Vector3 to, float duration)
        {
            tweens.RemoveAll(w => w.t == t);
            tweens.Add(new Tween { t = t, from = t.position, to = to, start = Time.time, duration = duration });
        }

        static void RunTweens()
        {
            foreach (Tween w in tweens.ToArray())
            {
                if (w.t.destroyed) { tweens.Remove(w); continue; }
                float k = w.duration <= 0 ? 1f : Math.Min(1f, (Time.time - w.start) / w.duration);
                w.t.position = Vector3.Lerp(w.from, w.to, k);
                if (k >= 1f) tweens.Remove(w);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            toDestroy.Add((obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in toDestroy.ToArray())
                if (d.at <= Time.time + 1e-5f) { toDestroy.Remove(d); DestroyNow(d.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                foreach (GameObject g in go.transform.Walk(true))
                    foreach (Component c in g.components.ToArray()) Kill(c);
                foreach (GameObject g in go.transform.Walk(true)) g.destroyed = true;
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform); else roots.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform destroys its whole object here; Unity refuses to destroy
                // a Transform and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb && mb.awoken && mb.enabledFlag && c.owner.activeInHierarchy) Call(mb, "OnDisable");
                Kill(c);
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Call(mb, "OnDestroy");
                invokes.RemoveAll(i => i.mb == mb);
                coroutines.RemoveAll(r => r.mb == mb);
            }
            c.destroyed = true;
        }
    }
}
