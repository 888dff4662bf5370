// Stand-in for the Unity engine, which cannot be had here: the player loop that a host drives (scenes,
// frames, messages found by name, coroutines), with Time, Application and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What a host calls to run the engine: start the world empty, register and load scenes, run frames.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        // Components added while a scene is built; they wake once the whole scene stands.
        private static List<Component> waiting;
        private static double now;
        private static int frame;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            routines.Clear();
            pendingScene = null;
            SceneName = null;
            QuitRequested = false;
            now = 0;
            frame = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Input.Reset();
            Physics2D.Reset();
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Objects not kept by DontDestroyOnLoad go, then the scene is built and woken.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException($"Scene '{name}' is not registered.");

            foreach (GameObject go in objects.ToArray())
            {
                if (!IsKept(go))
                    DestroyNow(go);
            }

            SceneName = name;
            waiting = new List<Component>();
            build();
            List<Component> built = waiting;
            waiting = null;
            foreach (Component component in built)
                Wake(component);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
                Frame();
        }

        public static void Frame()
        {
            // Every frame here lasts a fixed 0.02 seconds times timeScale, and FixedUpdate runs
            // once per frame while time moves. Unity measures the real frame time and runs
            // FixedUpdate zero or more times per frame on its own fixed step.
            Time.deltaTime = FrameTime * Time.timeScale;
            RunStarts();
            if (Time.timeScale > 0f)
            {
                Send("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
                RunStarts();
            }
            Send("Update");
            RunRoutines();
            Input.EndFrame();

            frame++;
            now += Time.deltaTime;
            Time.time = (float)now;

            Object[] destroyed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in destroyed)
                DestroyNow(obj);

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static void Added(Component component)
        {
            if (waiting != null)
                waiting.Add(component);
            else
                Wake(component);
        }

        internal static void Activated(GameObject root)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy || !IsUnder(go, root))
                    continue;
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour.awoken)
                        Enabled(behaviour);
                    else
                        Wake(component);
                }
            }
        }

        internal static void Enabled(MonoBehaviour behaviour)
        {
            if (behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable");
        }

        private static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || behaviour.awoken || behaviour.destroyed)
                return;
            if (!behaviour.gameObject.activeInHierarchy)
                return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
            Enabled(behaviour);
        }

        private static bool Runs(MonoBehaviour behaviour) =>
            behaviour.awoken && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour behaviour)
                        all.Add(behaviour);
                }
            }
            return all;
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Runs(behaviour) && behaviour.started)
                    Send(behaviour, message);
            }
        }

        /// <summary>Trigger messages reach every behaviour of an active object, enabled or not.</summary>
        internal static void SendToObject(GameObject go, string message, object argument)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                    Send(behaviour, message, argument);
            }
        }

        /// <summary>Calls the named method, private ones too, declared anywhere below MonoBehaviour.</summary>
        private static void Send(MonoBehaviour target, string message, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, flags);
                if (method != null)
                {
                    // Stops at the first method with that name; unlike Unity, a message method
                    // that is not found in the chain is skipped without any check of its
                    // signature.
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        /// <summary>yield return null waits for the next frame; WaitForSeconds for scaled time.</summary>
        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            routine.frame = frame + 1;
            routine.until = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        private static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                bool alive = !routine.owner.destroyed && routine.owner.gameObject.activeInHierarchy;
                if (alive && (frame < routine.frame || now + 1e-6 < routine.until))
                    continue;
                if (!alive || !Advance(routine))
                    routines.Remove(routine);
            }
        }

        /// <summary>
        /// Unlike Unity, destroying an object here sends no OnDisable or OnDestroy, including to
        /// behaviours removed by a scene load.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component component in go.components)
                    component.destroyed = true;
                foreach (GameObject child in objects.ToArray())
                {
                    if (child.transform.parent == go.transform)
                        DestroyNow(child);
                }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        private static bool IsKept(GameObject go) =>
            go.keptOnLoad || (go.transform.parent != null && IsKept(go.transform.parent.gameObject));

        private static bool IsUnder(GameObject go, GameObject root) =>
            go == root || (go.transform.parent != null && IsUnder(go.transform.parent.gameObject, root));
    }

    public static class Time
    {
        /// <summary>Scaled time at the start of this frame.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
