// Part of the engine stand-in: the host-facing Engine (frame loop, scenes, messages, triggers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host and the tests drive: scene builders, frames, keys, pause and quit.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<GameObject> s_Prefabs = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_Destroy = new List<Object>();
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingOp;
        internal static int s_Frame;
        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<long> s_Touching = new HashSet<long>();

        // A scene builder creates the scene's objects in code (as the engine would load them).
        public static void RegisterScene(string name, Action build)
        {
            s_Builders[name] = build;
        }

        // Loads a scene now, as SceneManager.LoadSceneAsync does on the next frame.
        public static void LoadScene(string name)
        {
            if (!s_Builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered");
                return;
            }
            foreach (GameObject g in s_Roots.ToArray())
            {
                if (!g.m_KeepOnLoad)
                {
                    DestroyNow(g);
                }
            }
            build();
        }

        // Runs one frame: Time.deltaTime = deltaTime * Time.timeScale, unscaledDeltaTime = deltaTime.
        public static void Step(float deltaTime)
        {
            s_Frame++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.s_Time += Time.deltaTime;

            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                AsyncOperation op = s_PendingOp;
                s_PendingScene = null;
                LoadScene(scene);
                op.isDone = true;
            }

            List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_Started && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            RunCoroutines(false);
            // Trigger messages are sent here, after every Update and after the coroutines resumed
            // by yield null. Unity runs its physics step, and so OnTriggerEnter2D, before Update.
            // This stub sends no FixedUpdate or LateUpdate at all.
            Triggers();
            RunCoroutines(true);
            while (s_Destroy.Count > 0)
            {
                Object[] pending = s_Destroy.ToArray();
                s_Destroy.Clear();
                foreach (Object o in pending)
                {
                    DestroyNow(o);
                }
            }
            s_Keys.Clear();
        }

        // The key reads as Input.GetKeyDown(key) == true during the next Step only.
        public static void PressKey(KeyCode key)
        {
            s_Keys.Add(key);
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Send(b, "OnApplicationPause", paused);
            }
        }

        public static void SendApplicationQuit()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Send(b, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        // A prefab: a GameObject that is never live (no messages, not a scene root, survives
        // scene loads, not found by FindObjectOfType). Object.Instantiate(prefab) makes a live copy.
        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name, false) { m_IsPrefab = true };
            s_Prefabs.Add(prefab);
            return prefab;
        }

        // The live root objects (scene roots and DontDestroyOnLoad roots), for the host's tap/show.
        public static IEnumerable<GameObject> Roots { get { return s_Roots.ToArray(); } }

        // Destroys every object and prefab (without messages), forgets scene builders, keys and
        // coroutines, resets Time (timeScale 1) and reloads PlayerPrefs from its file.
        public static void Reset()
        {
            s_Roots.AddRange(s_Prefabs);
            s_Roots.ForEach(MarkDestroyed);
            s_Roots.Clear();
            s_Prefabs.Clear();
            s_Builders.Clear();
            s_Keys.Clear();
            s_Coroutines.Clear();
            s_Destroy.Clear();
            s_Touching.Clear();
            s_PendingScene = null;
            Time.timeScale = 1f;
            Time.s_Time = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            PlayerPrefs.Reload();
        }

        /// <summary>Components of type T on live, active objects, in hierarchy order.</summary>
        internal static List<T> Live<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject g in s_Roots.ToArray())
            {
                list.AddRange(g.GetComponentsInChildren<T>());
            }
            return list;
        }

        /// <summary>Sends Awake/OnEnable or OnDisable when an object starts or stops running.</summary>
        internal static void Transition(GameObject g, bool wasRunning)
        {
            bool running = g.Running;
            if (running && !wasRunning)
            {
                Activate(g);
            }
            else if (wasRunning && !running)
            {
                Deactivate(g);
            }
        }

        private static void Activate(GameObject g)
        {
            foreach (MonoBehaviour m in g.m_Components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m.m_Destroyed && g.Running)
                {
                    Wake(m);
                }
            }
            foreach (Transform t in g.transform.m_Children.ToArray())
            {
                if (t.gameObject.Running)
                {
                    Activate(t.gameObject);
                }
            }
        }

        private static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour m in g.m_Components.OfType<MonoBehaviour>().ToArray())
            {
                Sleep(m);
            }
            foreach (Transform t in g.transform.m_Children.ToArray())
            {
                if (t.gameObject.m_ActiveSelf)
                {
                    Deactivate(t.gameObject);
                }
            }
        }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        internal static void Wake(MonoBehaviour m)
        {
            if (!m.m_Awoken)
            {
                m.m_Awoken = true;
                Send(m, "Awake");
            }
            if (m.enabled && !m.m_OnEnabled && !m.m_Destroyed && m.gameObject.Running)
            {
                m.m_OnEnabled = true;
                Send(m, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour m)
        {
            m.StopAllCoroutines();
            if (m.m_OnEnabled)
            {
                m.m_OnEnabled = false;
                Send(m, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.m_Awoken && !m.m_Destroyed && m.gameObject.Running)
            {
                if (m.enabled)
                {
                    Wake(m);
                }
                else if (m.m_OnEnabled)
                {
                    m.m_OnEnabled = false;
                    Send(m, "OnDisable");
                }
            }
        }

        /// <summary>Calls the named message if the script declares it; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            (Type, string) key = (b.GetType(), message);
            if (!s_Messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        mi => mi.Name == message && mi.GetParameters().Length == args.Length);
                }
                s_Messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                if (method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        /// <summary>An exception in a message is printed and the frame goes on, as in the engine.</summary>
        internal static void Report(Exception e)
        {
            Console.WriteLine("[Exception] " + e);
        }

        /// <summary>Runs a coroutine until its next yield; nested IEnumerators run inside it.</summary>
        internal static void Advance(Coroutine c)
        {
            try
            {
                while (c.m_Stack.Count > 0)
                {
                    IEnumerator e = c.m_Stack.Peek();
                    if (!e.MoveNext())
                    {
                        c.m_Stack.Pop();
                    }
                    else if (e.Current is IEnumerator nested)
                    {
                        c.m_Stack.Push(nested);
                    }
                    else
                    {
                        c.m_Wait = e.Current;
                        if (c.m_Wait is WaitForSeconds w)
                        {
                            c.m_ResumeTime = Time.s_Time + w.m_Seconds;
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Report(ex);
            }
            c.m_Done = true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.Running)
                {
                    c.m_Done = true;
                    continue;
                }
                bool ready = c.m_Wait is WaitForEndOfFrame ? endOfFrame : !endOfFrame && c.m_Frame < s_Frame && Ready(c);
                if (ready)
                {
                    c.m_Frame = s_Frame;
                    Advance(c);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.m_Wait)
            {
                case WaitForSeconds _: return Time.s_Time >= c.m_ResumeTime;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.m_Done;
                default: return true;
            }
        }

        /// <summary>Each pair of running colliders whose circles start to overlap gets OnTriggerEnter2D both ways.</summary>
        private static void Triggers()
        {
            List<Collider2D> colliders = Live<Collider2D>().FindAll(c => c.enabled);
            Vector3[] centres = colliders.Select(c => c.transform.position).ToArray();
            HashSet<long> touching = new HashSet<long>();
            List<Collider2D> entered = new List<Collider2D>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    float dx = centres[i].x - centres[j].x;
                    float dy = centres[i].y - centres[j].y;
                    float r = a.radius + b.radius;
                    // Overlap is tested on circles of each collider's radius around its transform
                    // position. No Rigidbody2D is needed, isTrigger is not consulted here, and no
                    // stay or exit messages are sent. In Unity's 2D physics, one of the pair must
                    // have a Rigidbody2D, non-trigger pairs get OnCollisionEnter2D instead, and
                    // OnTriggerStay2D and OnTriggerExit2D are also sent.
                    if (a.gameObject == b.gameObject || dx * dx + dy * dy >= r * r)
                    {
                        continue;
                    }
                    long key = ((long)Math.Min(a.m_Id, b.m_Id) << 32) | (uint)Math.Max(a.m_Id, b.m_Id);
                    touching.Add(key);
                    if (!s_Touching.Contains(key))
                    {
                        entered.Add(a);
                        entered.Add(b);
                    }
                }
            }
            s_Touching = touching;
            for (int i = 0; i < entered.Count; i += 2)
            {
                SendTrigger(entered[i], entered[i + 1]);
                SendTrigger(entered[i + 1], entered[i]);
            }
        }

        private static void SendTrigger(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour m in self.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
            {
                if (self.isActiveAndEnabled && other.isActiveAndEnabled)
                {
                    Send(m, "OnTriggerEnter2D", other);
                }
            }
        }

        /// <summary>Destroys at once: OnDisable, then OnDestroy, then the object and its children read as null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject g)
            {
                if (g.Running)
                {
                    Deactivate(g);
                }
                SendDestroy(g);
                Transform t = g.transform;
                if (t.m_Parent != null)
                {
                    t.m_Parent.m_Children.Remove(t);
                }
                s_Roots.Remove(g);
                s_Prefabs.Remove(g);
                MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    // Destroying a Transform quietly does nothing in this stub, while Unity
                    // refuses it with an error in the console.
                    return;
                }
                if (c is MonoBehaviour m)
                {
                    Sleep(m);
                    if (m.m_Awoken)
                    {
                        Send(m, "OnDestroy");
                    }
                }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void SendDestroy(GameObject g)
        {
            foreach (MonoBehaviour m in g.m_Components.OfType<MonoBehaviour>().ToArray())
            {
                if (m.m_Awoken)
                {
                    Send(m, "OnDestroy");
                }
            }
            foreach (Transform t in g.transform.m_Children.ToArray())
            {
                SendDestroy(t.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject g)
        {
            g.m_Destroyed = true;
            foreach (Component c in g.m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform t in g.transform.m_Children)
            {
                MarkDestroyed(t.gameObject);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        /// <summary>The scene replaces the current one at the start of the next frame; then isDone.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // The mode is ignored, so Additive also replaces the current scene through LoadScene
            // on the next Step. Unity's Additive keeps the scenes already loaded.
            AsyncOperation op = new AsyncOperation();
            Engine.s_PendingScene = sceneName;
            Engine.s_PendingOp = op;
            return op;
        }
    }
}
