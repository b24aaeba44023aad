// Stand-in for the Unity engine: the player loop, messages, coroutines, Invoke, Destroy,
// Instantiate and scene loading. Engine is the stand-in-only entry that the example and the tests
// use to compose scenes, register them, reset the world and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Component> s_components = new List<Component>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> s_invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static int s_composing;
        static string s_pendingScene, s_pendingName;
        static AsyncOperation s_pendingAsync;

        public static int frameCount { get; private set; }
        public static string activeScene { get; private set; }
        /// <summary>Whether a scene load has been asked for and not yet made.</summary>
        public static bool sceneLoadPending { get { return s_pendingScene != null || s_pendingAsync != null; } }

        /// <summary>A fresh world, as at a restart: no objects, scenes, time or input; PlayerPrefs saved and read again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects) MarkDestroyed(go);
            s_objects.Clear(); s_components.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            s_scenes.Clear();
            s_composing = 0; s_pendingScene = s_pendingName = null; s_pendingAsync = null; activeScene = null; frameCount = 0;
            Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset(); AI.NavMesh.Reset();
            PlayerPrefs.Save();
            PlayerPrefs.Reload();
            RenderSettings.skybox = null; RenderTexture.active = null; ScreenCapture.requests.Clear();
            EventSystems.EventSystem.pointerOverUI = false;
        }

        /// <summary>Composes objects as scene data would: no message until the build is over.</summary>
        public static void Compose(Action build)
        {
            int start = s_components.Count;
            s_composing++;
            try { build(); }
            finally { s_composing--; }
            if (s_composing > 0) return;
            for (int i = start; i < s_components.Count; i++)
                if (s_components[i] is MonoBehaviour mb && !mb.m_destroyed && mb.gameObject.activeInHierarchy && !mb.gameObject.isAsset)
                    Wake(mb);
        }

        /// <summary>Makes an object stand for a prefab or asset: no messages, kept across scenes, not in a scene.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.m_asset = true;
            return go;
        }

        public static void RegisterScene(string name, Action builder) { s_scenes[name] = builder; }

        public static void LoadScene(string name) { LoadNow(name); }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames until the scaled time has advanced by the given seconds.</summary>
        public static void Run(float seconds, int maxFrames = 200000)
        {
            float end = Time.time + seconds;
            for (int i = 0; i < maxFrames && Time.time < end; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds; false when it never did.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 200000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Frame()
        {
            frameCount++;
            Time.Advance();
            List<Component> snapshot = new List<Component>(s_components);
            foreach (Component c in snapshot)
                if (c is MonoBehaviour mb && Live(mb) && mb.m_awoken && !mb.m_started)
                {
                    mb.m_started = true;
                    Send(mb, "Start");
                }
            foreach (Component c in snapshot)
                if (c is MonoBehaviour mb && Live(mb) && mb.m_started) Send(mb, "Update");
            foreach (Component c in snapshot)
                if (c is AI.NavMeshAgent agent && !agent.m_destroyed && agent.isActiveAndEnabled) agent.Step(Time.deltaTime);
            RunCoroutines();
            RunInvokes();
            foreach (Component c in snapshot)
                if (c is MonoBehaviour mb && Live(mb) && mb.m_started) Send(mb, "LateUpdate");
            foreach (Component c in snapshot)
                if (c is LayoutGroup lg && Live(lg)) lg.Rebuild();
            for (int i = 0; i < s_destroys.Count; i++)
                if (s_destroys[i].Value <= Time.time)
                {
                    DestroyNow(s_destroys[i].Key);
                    s_destroys.RemoveAt(i--);
                }
            s_components.RemoveAll(c => c.m_destroyed);
            s_objects.RemoveAll(o => o.m_destroyed);
            Input.EndFrame();
            PlayerPrefs.Save();
            if (s_pendingAsync != null)
            {
                s_pendingAsync.progress = Mathf.Min(0.9f, s_pendingAsync.progress + 0.3f);
                if (s_pendingAsync.progress >= 0.9f) s_pendingScene = s_pendingName;
            }
            if (s_pendingScene != null)
            {
                string name = s_pendingScene;
                AsyncOperation op = s_pendingAsync;
                s_pendingScene = null; s_pendingAsync = null;
                LoadNow(name);
                if (op != null) { op.progress = 1; op.isDone = true; }
            }
        }

        internal static void RequestScene(string name) { s_pendingScene = name; }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            s_pendingName = name;
            s_pendingAsync = new AsyncOperation();
            return s_pendingAsync;
        }

        static void LoadNow(string name)
        {
            Action builder;
            if (!s_scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in new List<GameObject>(s_objects))
                if (!go.m_destroyed && go.transform.parent == null && !go.m_asset && !go.m_kept) DestroyNow(go);
            AI.NavMesh.Reset();
            activeScene = name;
            Compose(builder);
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy && !mb.gameObject.isAsset;
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static void Added(Component c)
        {
            s_components.Add(c);
            if (c is MonoBehaviour mb && s_composing == 0 && c.gameObject.activeInHierarchy && !c.gameObject.isAsset) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        static void Hierarchy(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.m_children) Hierarchy(c.gameObject, list);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (s_composing > 0 || go.isAsset) return;
            List<GameObject> all = new List<GameObject>();
            Hierarchy(go, all);
            foreach (GameObject o in all)
                foreach (Component c in o.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    if (active && o.activeInHierarchy)
                    {
                        if (!mb.m_awoken) Wake(mb);
                        else if (mb.enabled) Send(mb, "OnEnable");
                    }
                    else if (!active && (o == go || o.m_activeSelf) && mb.m_awoken)
                    {
                        s_coroutines.RemoveAll(co => co.m_owner == mb);
                        if (mb.enabled) Send(mb, "OnDisable");
                    }
                }
        }

        internal static void ChildrenChanged(Transform parent)
        {
            if (s_composing > 0 || parent.gameObject.isAsset || !parent.gameObject.activeInHierarchy) return;
            foreach (Component c in parent.gameObject.m_components.ToArray())
                if (c is MonoBehaviour mb && mb.m_awoken && mb.enabled) Send(mb, "OnTransformChildrenChanged");
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            s_methods[key] = m;
            return m;
        }

        /// <summary>Sends a message by name, at any access level, as Unity does; exceptions are logged.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            object result = Call(mb, m);
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        static object Call(MonoBehaviour mb, MethodInfo m)
        {
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_coroutines)
                if (co.m_owner == owner) co.m_done = true;
            s_coroutines.RemoveAll(co => co.m_owner == owner);
        }

        static void Step(Coroutine co)
        {
            co.m_wait = null;
            while (co.m_stack.Count > 0)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.m_stack.Clear();
                    break;
                }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                co.m_resumeFrame = frameCount + 1;
                if (y is WaitForSeconds w) co.m_resumeTime = Time.time + w.m_seconds;
                return;
            }
            co.m_done = true;
            s_coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount < co.m_resumeFrame) return false;
            if (co.m_wait is WaitForSeconds) return Time.time >= co.m_resumeTime;
            if (co.m_wait is AsyncOperation op) return op.isDone;
            if (co.m_wait is Coroutine other) return other.m_done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy)
                {
                    co.m_done = true;
                    s_coroutines.Remove(co);
                }
                else if (Ready(co)) Step(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            s_invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(mb, new KeyValuePair<string, float>(method, Time.time + delay)));
        }

        static void RunInvokes()
        {
            foreach (var inv in s_invokes.ToArray())
            {
                if (inv.Value.Value > Time.time) continue;
                s_invokes.Remove(inv);
                if (inv.Key.m_destroyed) continue;
                MethodInfo m = FindMethod(inv.Key.GetType(), inv.Value.Key);
                if (m != null) Call(inv.Key, m);
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if ((object)obj != null) s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = new List<GameObject>();
                Hierarchy(go, all);
                bool messages = !go.isAsset;
                foreach (GameObject o in all)
                    foreach (Component c in o.m_components)
                        if (messages && c is MonoBehaviour mb && mb.m_awoken)
                        {
                            if (mb.enabled && o.activeInHierarchy) Send(mb, "OnDisable");
                            Send(mb, "OnDestroy");
                        }
                Transform parent = go.transform.parent;
                if (parent != null) parent.m_children.Remove(go.transform);
                foreach (GameObject o in all) MarkDestroyed(o);
                if (parent != null) ChildrenChanged(parent);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.m_awoken && !c.gameObject.isAsset)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else obj.m_destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components)
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour mb) s_coroutines.RemoveAll(co => co.m_owner == mb);
            }
        }

        internal static IEnumerable<Component> AllComponents { get { return s_components; } }

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                Object copy = Serialization.CopyObject(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            s_composing++;
            GameObject clone;
            try
            {
                clone = CloneTree(root, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform)) Serialization.CopyFields(c, (Component)pair.Value, map);
                clone.name = root.name + "(Clone)";
                Transform t = clone.transform;
                t.m_localPosition = placed ? position : parent == null ? root.transform.position : root.transform.localPosition;
                t.m_localRotation = placed ? rotation : parent == null ? root.transform.rotation : root.transform.localRotation;
                if (parent != null) t.SetParent(parent, placed);
            }
            finally { s_composing--; }
            if (s_composing == 0 && !clone.isAsset) ActivationChanged(clone, true);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.m_activeSelf = source.m_activeSelf;
            go.layer = source.layer;
            map[source] = go;
            Transform st = source.transform, t = go.transform;
            map[st] = t;
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            if (st is RectTransform srt) ((RectTransform)t).m_sizeDelta = srt.m_sizeDelta;
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                go.m_components.Add(copy);
                s_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_parent = t;
                t.m_children.Add(cc.transform);
            }
            return go;
        }
    }

    public static class Time
    {
        static float s_timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0 ? 0 : value; } }

        internal static void Reset() { time = deltaTime = 0; s_timeScale = 1; }

        internal static void Advance()
        {
            deltaTime = Engine.frameTime * s_timeScale;
            time += deltaTime;
        }
    }

    /// <summary>Input as the player gives it; the Press, Release, MoveMouse and PressKey calls are the stand-in's drivers.</summary>
    public static class Input
    {
        static readonly bool[] s_held = new bool[3], s_down = new bool[3], s_up = new bool[3];
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return s_held[button]; }
        public static bool GetMouseButtonDown(int button) { return s_down[button]; }
        public static bool GetMouseButtonUp(int button) { return s_up[button]; }
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }

        public static void MoveMouse(Vector3 position) { mousePosition = position; }
        public static void Press(int button = 0) { s_held[button] = true; s_down[button] = true; }
        public static void Release(int button = 0) { s_held[button] = false; s_up[button] = true; }
        public static void PressKey(KeyCode key) { s_keysDown.Add(key); }

        internal static void EndFrame()
        {
            Array.Clear(s_down, 0, 3);
            Array.Clear(s_up, 0, 3);
            s_keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(s_held, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }

        internal static void Reset() { width = 1080; height = 1920; sleepTimeout = SleepTimeout.SystemSetting; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static bool isPlaying { get; private set; }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        /// <summary>The addresses OpenURL was asked to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        internal static void Reset()
        {
            isPlaying = true;
            targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English;
            openedURLs.Clear();
        }

        internal static void Log(string message, string stack, LogType type)
        {
            Console.Error.WriteLine(message);
            logMessageReceived?.Invoke(message, stack, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message?.ToString(), "", LogType.Log); }
        public static void LogError(object message) { Application.Log(message?.ToString(), "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestSceneAsync(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
