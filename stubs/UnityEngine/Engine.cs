// Stand-in for the Unity engine (UnityEngine): the player loop, scenes and prefabs, driven by calls from the
// host (frames of a fixed step, never the wall clock). Not part of Unity's API: this is the panel through
// which the host program does what the Unity player and editor do (project settings, scenes, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The length of one frame and of one physics step, in seconds.</summary>
        public const float FrameTime = 0.02f;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> builtPrefabs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<List<Component>> deferred = new List<List<Component>>();
        static readonly HashSet<Component> pending = new HashSet<Component>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static string sceneToLoad;
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static float fixedClock;

        internal static bool BuildingAsset;

        /// <summary>The project's layer names (Unity's tag and layer settings), indexed by layer.</summary>
        public static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static bool IsEditor;

        /// <summary>Set by Application.Quit.</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>The Resources folder shipped beside the game's assembly.</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Where Debug.Log lines go.</summary>
        public static Action<string> Log = Console.WriteLine;

        /// <summary>The file PlayerPrefs are kept in; setting it reads the file.</summary>
        public static string PrefsPath
        {
            get { return PlayerPrefs.path; }
            set { PlayerPrefs.Open(value); }
        }

        public static void Scene(string name, Action build) { scenes[name] = build; }

        /// <summary>A prefab for Resources.Load, built on first use.</summary>
        public static void Prefab(string path, Func<GameObject> build) { prefabs[path] = build; builtPrefabs.Remove(path); }

        /// <summary>Builds an asset (a prefab outside Resources): it is never awake nor in a scene.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { return build(); }
            finally { BuildingAsset = was; }
        }

        internal static GameObject LoadPrefab(string path)
        {
            if (builtPrefabs.TryGetValue(path, out GameObject built)) return built;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
            return builtPrefabs[path] = Asset(build);
        }

        public static IEnumerable<GameObject> LiveObjects() { return live.Where(g => !g.destroyed).ToArray(); }

        // ---- the loop ----

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            // realtimeSinceStartup grows by FrameTime each frame, whatever timeScale is, so it
            // counts the frames run rather than the time that has passed; Unity reads it from the
            // real clock.
            Time.realtimeSinceStartup += FrameTime;
            // deltaTime is always FrameTime times timeScale, for example 0.01 s at timeScale 0.5
            // and 0 while paused; Unity measures it from the real length of each frame and caps it
            // at Time.maximumDeltaTime.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();

            foreach (MonoBehaviour mb in Snapshot()) if (mb.isActiveAndEnabled) EnsureStarted(mb);

            fixedClock += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Time.timeScale > 0f && fixedClock >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Snapshot()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.deltaTime = frameDelta;
            }

            foreach (MonoBehaviour mb in Snapshot())
                if (mb.isActiveAndEnabled && mb.awoken) { EnsureStarted(mb); Call(mb, "Update"); }
            foreach (MonoBehaviour mb in Snapshot()) RunTimers(mb);
            foreach (MonoBehaviour mb in Snapshot())
                if (mb.isActiveAndEnabled && mb.started) Call(mb, "LateUpdate");

            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
            Input.EndFrame();
        }

        static MonoBehaviour[] Snapshot()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.ToArray();
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started || !mb.awoken) return;
            mb.started = true;
            Call(mb, "Start");
        }

        static void RunTimers(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            foreach (Invocation inv in mb.invocations.ToArray())
            {
                if (inv.at > Time.time || !mb.invocations.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat;
                else mb.invocations.Remove(inv);
                Call(mb, inv.method);
                if (mb.destroyed) return;
            }
            foreach (Routine r in mb.routines.ToArray())
                if (mb.routines.Contains(r) && r.Ready()) Step(r);
        }

        internal class Invocation
        {
            public string method;
            public float at;
            public float repeat;
        }

        internal class Routine
        {
            public IEnumerator body;
            public MonoBehaviour owner;
            public readonly Coroutine handle = new Coroutine();
            public object wait;
            public int frame;
            public float until;

            public bool Ready()
            {
                if (wait == null) return Time.frameCount > frame;
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is AsyncOperation op) return op.isDone;
                if (wait is Coroutine c) return c.done;
                // Any yielded value other than null, WaitForSeconds, AsyncOperation or Coroutine
                // resumes on the next frame, unlike Unity, which resumes WaitForEndOfFrame late in
                // the same frame and WaitForFixedUpdate after the next physics step.
                return Time.frameCount > frame;
            }
        }

        internal static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                r.owner.routines.Remove(r);
                r.handle.done = true;
                return;
            }
            r.wait = r.body.Current;
            r.frame = Time.frameCount;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        // ---- scenes ----

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the registered scene.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in live.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            BeginDefer();
            try { build(); }
            finally { EndDefer(); }
            // Every pending async load is marked done as soon as the scene has been built, inside
            // that same Frame; Unity's asynchronous loads report progress and finish on later
            // frames.
            foreach (AsyncOperation op in loads) op.isDone = true;
            loads.Clear();
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            sceneToLoad = name;
            if (op != null) loads.Add(op);
        }

        /// <summary>Destroys every object and clears time, input and the loop's state; registrations stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            live.Clear();
            behaviours.Clear();
            deferred.Clear();
            pending.Clear();
            destroys.Clear();
            sceneToLoad = null;
            loads.Clear();
            builtPrefabs.Clear();
            Resources.Clear();
            Physics.Clear();
            Input.Clear();
            Application.loadedLevelName = string.Empty;
            HasQuit = false;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = Time.unscaledDeltaTime = fixedClock = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            // Random starts from seed 0 after each Reset, so runs repeat; Unity seeds its
            // generator differently at each start.
            Random.seed = 0;
        }

        // ---- objects ----

        internal static void Register(GameObject go) { if (!go.isAsset) live.Add(go); }

        internal static void AddBehaviour(MonoBehaviour mb) { if (!mb.gameObject.isAsset) behaviours.Add(mb); }

        internal static void BeginDefer() { deferred.Add(new List<Component>()); }

        internal static void EndDefer()
        {
            List<Component> list = deferred[deferred.Count - 1];
            deferred.RemoveAt(deferred.Count - 1);
            foreach (Component c in list) pending.Remove(c);
            foreach (Component c in list) Wake(c);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (deferred.Count > 0) { deferred[deferred.Count - 1].Add(c); pending.Add(c); }
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !(c is MonoBehaviour mb) || mb.awoken || !c.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || go.activeInHierarchy == wasActive) return;
            Walk(go, go, !wasActive);
        }

        static void Walk(GameObject root, GameObject go, bool now)
        {
            if (go != root && !go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || pending.Contains(mb)) continue;
                if (now)
                {
                    if (!mb.awoken) Wake(mb);
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
                else if (mb.awoken)
                {
                    mb.routines.Clear();
                    if (mb.enabled) Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Walk(root, child.gameObject, now);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) Dispose(c, active);
                go.transform.Detach();
                go.destroyed = true;
                live.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                Dispose(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Dispose(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken && !mb.gameObject.isAsset)
            {
                if (active && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                mb.routines.Clear();
                mb.invocations.Clear();
            }
            c.destroyed = true;
        }

        // ---- messages ----

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
            return methods[key] = found;
        }

        /// <summary>Calls a message method by name, as Unity does; an exception is logged and the loop goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong argument type");
                return true;
            }
            try
            {
                object result = m.Invoke(mb, ps.Length == 1 ? new[] { arg } : null);
                // Any message method that returns an IEnumerator is started as a coroutine, Update
                // and LateUpdate included; Unity does this only for messages such as Start and the
                // collision ones, and logs an error for a coroutine Update.
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        internal static bool Deliver(GameObject go, string method, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Call(mb, method, arg);
            return received;
        }

        // ---- input, as a device feeds it ----

        public static void KeyDown(string key) { Input.Press(key); }
        public static void KeyUp(string key) { Input.Lift(key); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }

        /// <summary>A finger's state for the next frame.</summary>
        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.queuedTouches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }
    }
}
