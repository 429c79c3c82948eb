// Stand-in for the Unity engine (not Unity's code): the loaded scene and the frame loop, with Time,
// Application and SceneManager. The host registers a builder for each scene, loads the first one
// and drives the frames; scripts get Awake, Start, Update, FixedUpdate, Invoke and the physics
// messages by name, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        public const float FixedStep = 0.02f;

        private static readonly Dictionary<string, (int index, Action build)> builders =
            new Dictionary<string, (int, Action)>();
        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, string method, double due)> invokes =
            new List<(MonoBehaviour, string, double)>();
        private static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        private static string pendingLoad;
        private static double fixedLeft;

        /// <summary>
        /// Name of the loaded scene, or null before the first load.
        /// </summary>
        public static string LoadedScene { get; private set; }

        /// <summary>
        /// How many scenes have been loaded so far.
        /// </summary>
        public static int LoadCount { get; private set; }

        /// <summary>
        /// Set by Application.Quit; the host ends its loop.
        /// </summary>
        public static bool QuitRequested { get; set; }

        /// <summary>
        /// Exceptions thrown by scripts, logged and passed over as Unity does.
        /// </summary>
        public static List<string> Errors { get; } = new List<string>();

        /// <summary>
        /// The loaded scene's objects, prefabs left out.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => scene;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            builders[name] = (buildIndex, build);
        }

        /// <summary>
        /// Takes an object and its children out of the scene: it is found and called only through
        /// its copies.
        /// </summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            prefab.inScene = false;
            scene.Remove(prefab);
            foreach (var child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
            return prefab;
        }

        /// <summary>
        /// Replaces the loaded scene at once: builds every object, then wakes the active ones.
        /// </summary>
        public static void Load(string name)
        {
            if (!builders.TryGetValue(name, out var entry))
            {
                throw new ArgumentException("no scene named " + name);
            }
            foreach (var go in scene.ToList())
            {
                MarkDestroyed(go);
            }
            scene.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics.Reset();
            pendingLoad = null;
            LoadedScene = name;
            LoadCount++;
            Application.loadedLevel = entry.index;
            Time.levelLoadTime = Time.frameTime;
            building = true;
            try
            {
                entry.build();
            }
            finally
            {
                building = false;
            }
            foreach (var go in scene.ToList())
            {
                Wake(go);
            }
        }

        internal static void RequestLoad(int buildIndex)
        {
            var found = builders.FirstOrDefault(b => b.Value.index == buildIndex);
            if (found.Key == null)
            {
                throw new ArgumentException("no scene with build index " + buildIndex);
            }
            RequestLoad(found.Key);
        }

        internal static void RequestLoad(string name)
        {
            if (!builders.ContainsKey(name))
            {
                throw new ArgumentException("no scene named " + name);
            }
            pendingLoad = name;
        }

        /// <summary>
        /// One frame of dt seconds: the fixed steps with physics, Update, then the end of the frame.
        /// </summary>
        public static void Frame(float dt)
        {
            StartPending();
            var scaled = dt * Time.timeScale;
            fixedLeft += scaled;
            while (fixedLeft >= FixedStep - 1e-6)
            {
                fixedLeft -= FixedStep;
                Time.fixedTime += FixedStep;
                Time.now = Time.fixedTime;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                Physics.Step(FixedStep);
            }
            Time.frameTime += scaled;
            Time.now = Time.frameTime;
            Time.deltaTime = scaled;
            StartPending();
            Broadcast("Update");
            EndOfFrame();
        }

        /// <summary>
        /// Due invokes, due destroys and a pending scene load; the host also runs it after a button
        /// call, which Unity makes inside a frame.
        /// </summary>
        public static void EndOfFrame()
        {
            var now = Time.frameTime + 1e-6;
            foreach (var due in invokes.Where(i => i.due <= now).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed && due.owner.gameObject.inScene)
                {
                    Call(due.owner, due.method);
                }
            }
            foreach (var due in destroys.Where(d => d.due <= now).ToList())
            {
                destroys.Remove(due);
                if (due.target is GameObject go)
                {
                    go.transform.parentTransform?.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else if (due.target is Component component)
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
            }
            if (pendingLoad != null)
            {
                Load(pendingLoad);
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects() =>
            scene.Where(go => go.activeInHierarchy);

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        /// <summary>
        /// An object that becomes active in the running scene wakes its scripts at once.
        /// </summary>
        internal static void Activated(GameObject go)
        {
            if (!building && go.inScene && go.activeInHierarchy)
            {
                Wake(go);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.now + delay));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == owner && i.method == method);

        internal static void Destroy(Object target, float delay)
        {
            if (target is not null)
            {
                destroys.Add((target, Time.now + delay));
            }
        }

        /// <summary>
        /// Calls a method of every active script on the object, as Unity's messages do.
        /// </summary>
        internal static void Send(GameObject go, string method, object argument)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, method, argument);
            }
        }

        private static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (var child in go.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            ActiveObjects().ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());

        private static void StartPending()
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.awoken && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        private static void Broadcast(string method)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.inScene = false;
            scene.Remove(go);
            foreach (var component in go.components)
            {
                component.destroyed = true;
            }
            foreach (var child in go.transform.children.ToList())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a script's method by name, public or private; an exception is logged and the
        /// frame goes on.
        /// </summary>
        public static void Call(MonoBehaviour behaviour, string name, params object[] arguments)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public |
                                                  BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                var message = behaviour.GetType().Name + "." + name + ": " + e.InnerException;
                Errors.Add(message);
                Console.WriteLine("Exception in " + message);
            }
        }
    }

    public static class Time
    {
        internal static double frameTime;
        internal static double fixedTime;
        internal static double levelLoadTime;
        internal static double now;

        public static float time => (float) now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad => (float) (now - levelLoadTime);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void Quit()
        {
            World.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is replaced at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => World.RequestLoad(sceneName);

        public static void LoadScene(int sceneBuildIndex) => World.RequestLoad(sceneBuildIndex);
    }
}
