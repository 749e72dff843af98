// Stand-in for Unity's player loop: object registry, life cycle by reflection in Unity's order,
// coroutines, Invoke, end-of-frame destruction, trigger physics and scene loading. EngineHost is the
// door through which the console player (Unity's part) drives frames, input and application events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static int s_NextId;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<(MonoBehaviour owner, string method, double time, float repeat)> s_Invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        internal static string s_PendingScene;
        internal static int s_Phase; // 0 other, 1 end of frame

        internal static int NextId() => ++s_NextId;
        internal static void Register(GameObject go) => s_Objects.Add(go);
        internal static IEnumerable<GameObject> LiveObjects() => s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToList();

        /// <summary>Scene roots in creation order, then their children depth first: Unity's hierarchy order.</summary>
        internal static IEnumerable<GameObject> Hierarchy() =>
            s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset && !g.m_Loading && g.transform.parent == null).ToList()
                .SelectMany(r => r.transform.Subtree());

        internal static Component CreateComponent(Type type)
        {
            return (Component)Activator.CreateInstance(type, true);
        }

        // ---------- life cycle ----------

        internal static MethodInfo Method(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
                if (m != null) break;
            }
            return s_Methods[(type, name)] = m;
        }

        internal static void Call(object target, string name, params object[] args)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return;
            var pars = m.GetParameters();
            Run(() => m.Invoke(target, pars.Length == 0 ? null : args));
        }

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        /// <summary>Brings every behaviour under go in line with its object's active state.</summary>
        internal static void RefreshActive(GameObject go)
        {
            if (go == null || go.m_Loading || go.m_IsAsset) return;
            foreach (var g in go.transform.Subtree())
            {
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.m_Destroyed || mb.gameObject != g) continue;
                    bool active = g.activeInHierarchy;
                    if (active && !mb.m_Awoken)
                    {
                        mb.m_Awoken = true;
                        Call(mb, "Awake");
                    }
                    bool on = active && mb.enabled;
                    if (on && !mb.m_EnableCalled)
                    {
                        mb.m_EnableCalled = true;
                        Call(mb, "OnEnable");
                    }
                    else if (!on && mb.m_EnableCalled)
                    {
                        mb.m_EnableCalled = false;
                        Call(mb, "OnDisable");
                    }
                    if (!g.activeInHierarchy) mb.StopAllCoroutines();
                }
            }
        }

        // ---------- coroutines ----------

        internal static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; break; }
                var top = c.m_Stack.Peek();
                bool more = false;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.m_Done = true; break; }
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) c.m_Done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_ReadyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) c.m_ReadyTime = Time.s_Time + w.m_Seconds - 1e-5;
                if (y is WaitForEndOfFrame) c.m_ReadyFrame = s_Phase == 1 ? Time.frameCount + 1 : Time.frameCount;
                return;
            }
            c.m_Owner.m_Coroutines.Remove(c);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var mb in s_Objects.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList())
            {
                foreach (var c in mb.m_Coroutines.ToList())
                {
                    if (c.m_Done || c.m_ReadyFrame > Time.frameCount) continue;
                    bool ready = c.m_Wait switch
                    {
                        WaitForEndOfFrame _ => endOfFrame,
                        WaitForSeconds _ => !endOfFrame && Time.s_Time >= c.m_ReadyTime,
                        Coroutine other => !endOfFrame && other.m_Done,
                        _ => !endOfFrame,
                    };
                    if (ready) Step(c);
                }
            }
        }

        // ---------- Invoke ----------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) => s_Invokes.Add((mb, method, Time.s_Time + time - 1e-5, repeat));
        internal static void CancelInvoke(MonoBehaviour mb, string method) => s_Invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToList())
            {
                if (!s_Invokes.Contains(inv) || Time.s_Time < inv.time) continue;
                s_Invokes.Remove(inv);
                if (inv.owner == null) continue;
                if (inv.repeat >= 0) s_Invokes.Add((inv.owner, inv.method, inv.time + inv.repeat, inv.repeat));
                if (inv.owner.gameObject.activeInHierarchy) Call(inv.owner, inv.method);
            }
        }

        // ---------- destruction ----------

        internal static void QueueDestroy(Object obj)
        {
            if (!obj.m_Destroyed && !s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is Component comp && !(comp is Transform))
            {
                if (comp is MonoBehaviour mb && mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
                if (comp is MonoBehaviour mb2 && mb2.m_Awoken) Call(mb2, "OnDestroy");
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                if (comp is MonoBehaviour mb3) mb3.StopAllCoroutines();
                return;
            }
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null) { obj.m_Destroyed = true; return; }
            var all = go.transform.Subtree().ToList();
            foreach (var g in all)
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                    if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
            foreach (var g in all)
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            foreach (var g in all)
            {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
                s_Objects.Remove(g);
            }
        }

        // ---------- instantiation ----------

        internal static GameObject CloneObject(GameObject original, Transform parent)
        {
            GameObject clone;
            if (original.m_HasSource)
            {
                clone = SceneLoader.BuildPrefab(original.m_Source, original.name);
            }
            else
            {
                clone = CopyTree(original);
            }
            clone.name = original.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            Activate(clone);
            return clone;
        }

        static GameObject CopyTree(GameObject src)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, true)
            {
                tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf
            };
            go.transform.CopyLocal(src.transform);
            foreach (var c in src.m_Components.Where(c => !(c is Transform)))
            {
                var copy = c.ShallowCopy();
                if (copy is MonoBehaviour mb)
                {
                    mb.m_Awoken = mb.m_EnableCalled = mb.m_Started = false;
                    mb.m_Coroutines = new List<Coroutine>();
                }
                copy.Attach(go);
                go.m_Components.Add(copy);
            }
            foreach (var child in src.transform.m_Children)
                CopyTree(child.gameObject).transform.SetParent(go.transform, false);
            return go;
        }

        internal static void Activate(GameObject root)
        {
            foreach (var g in root.transform.Subtree()) g.m_Loading = false;
            RefreshActive(root);
        }

        // ---------- frame ----------

        internal static void Frame()
        {
            Time.Advance();
            s_Phase = 0;
            foreach (var mb in Behaviours())
            {
                if (mb.m_Started || !mb.m_EnableCalled || mb.m_Destroyed) continue;
                mb.m_Started = true;
                Call(mb, "Start");
            }
            foreach (var mb in Behaviours())
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            Physics.Simulate();
            s_Phase = 1;
            RunCoroutines(true);
            s_Phase = 0;
            foreach (var obj in s_PendingDestroy.ToList()) DestroyNow(obj);
            s_PendingDestroy.Clear();
            if (s_PendingScene != null)
            {
                var scene = s_PendingScene;
                s_PendingScene = null;
                LoadSceneNow(scene);
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours() => s_Objects.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();

        internal static void Broadcast(string method, params object[] args)
        {
            foreach (var mb in Behaviours())
                if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, method, args);
        }

        internal static void LoadSceneNow(string name)
        {
            foreach (var root in s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset && g.transform.parent == null && !g.m_DontDestroyOnLoad).ToList())
                DestroyNow(root);
            SceneLoader.LoadScene(name);
        }

        // ---------- triggers ----------

        internal static void SendTrigger(Collider a, Collider b)
        {
            foreach (var mb in a.gameObject.m_Components.OfType<MonoBehaviour>().ToList())
                if (!mb.m_Destroyed && mb.enabled) Call(mb, "OnTriggerEnter", b);
        }

        /// <summary>Collider pairs that overlapped at the last physics step.</summary>
        internal static HashSet<(Collider, Collider)> Touching => s_Touching;
    }

    /// <summary>What the console player uses to do Unity's part: start, frames, application events.</summary>
    public static class EngineHost
    {
        public static bool QuitRequested { get; internal set; }
        public static string PrefsPath { get => PlayerPrefs.s_Path; set => PlayerPrefs.s_Path = value; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void LoadScene(string name) => Engine.LoadSceneNow(name);
        public static void Frame() => Engine.Frame();
        public static void ApplicationPause(bool pause)
        {
            Engine.Broadcast("OnApplicationPause", pause);
            if (pause) PlayerPrefs.Save();
        }
        public static void ApplicationQuit()
        {
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
        public static IEnumerable<GameObject> Hierarchy() => Engine.Hierarchy();
        public static int CreationOrder(GameObject go) => go.m_Id;
        public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        /// <summary>Sends an event-system message (e.g. IPointerClickHandler) to go, or its nearest parent that handles it.</summary>
        public static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0) continue;
                foreach (var h in handlers) Engine.Run(() => call(h));
                return;
            }
        }
    }

    public static class Time
    {
        internal static double s_Time;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)s_Time;
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            frameCount++;
            // deltaTime is a fixed sixtieth of a second scaled by timeScale, unlike Unity, which
            // measures each frame's real duration. At timeScale 0.5, every frame adds about
            // 0.00833 to time.
            deltaTime = timeScale / 60f;
            s_Time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true here, while Unity gives true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1080 by 1920 until EngineHost.SetScreen changes it, while
        /// Unity reports the real window or device size.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11, IPhonePlayer = 8 }

    public static class Application
    {
        /// <summary>
        /// This is always Android in this stub, whatever machine it runs on; Unity reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// The value is only stored, and no frame rate is enforced, since frames run when the
        /// console player calls EngineHost.Frame. Unity paces frames to this value.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This is the process's working directory, unlike Unity, where it is the game's data
        /// folder.
        /// </summary>
        public static string dataPath => System.IO.Directory.GetCurrentDirectory();
        /// <summary>
        /// This only raises a flag for the console player. Unity quits the application itself and
        /// sends OnApplicationQuit, which here goes out only through EngineHost.ApplicationQuit.
        /// </summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Like Unity, the scene is switched at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.s_PendingScene = sceneName;
    }
}
