// Stand-in for the Unity player loop: the life cycle, frames, coroutines, Invoke, scene loads and
// the messages (SendMessage, OnApplicationPause), with the host's handle (Engine: register a scene,
// run frames, pause, quit) that the example uses in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.05f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string sceneToLoad;
        static bool building;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Func<bool> ready;
            public int frame;
        }

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        // ---- the host's handle ----

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return roots.ToList(); }
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            StartPending();
            foreach (Behaviour b in behaviours.ToList())
                if (b.live && b.started && !b.destroyed)
                    Call(b, "Update", null);
            foreach (Timer t in timers.ToList())
                if (timers.Contains(t) && Time.time >= t.due && t.owner.gameObject.activeInHierarchy)
                {
                    if (t.repeat < 0f)
                        timers.Remove(t);
                    else
                        t.due += t.repeat;
                    Call(t.owner, t.method, null);
                }
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame < frame && r.ready())
                    Step(r);
            if (sceneToLoad != null)
                LoadNow();
        }

        // Start, before a behaviour's first Update.
        static void StartPending()
        {
            foreach (Behaviour b in behaviours.ToList())
                if (b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Invoke(b, "Start", null) is IEnumerator routine)
                        StartCoroutine((MonoBehaviour)b, routine);
                }
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds; t += FrameTime)
                Frame();
        }

        public static void Pause(bool isPaused)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationPause", isPaused);
        }

        // Unity's quit: every object is disabled and destroyed, then the engine starts afresh.
        public static void Quit()
        {
            foreach (GameObject go in roots.ToList())
                Destroy(go);
            routines.Clear();
            timers.Clear();
            sceneToLoad = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            DialogManager.Instance.Close();
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            sceneToLoad = name;
        }

        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in roots.ToList())
                if (!go.persistent)
                    Destroy(go);
            List<GameObject> before = roots.ToList();
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            // The scene's objects wake once it is built, so their serialized fields are set first.
            foreach (GameObject go in roots.Except(before).ToList())
                Refresh(go);
            // The new scene is first seen after its Start calls.
            StartPending();
        }

        internal static void Register(GameObject go)
        {
            roots.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().SelectMany(Subtree);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject inner in Subtree(child.gameObject))
                    yield return inner;
        }

        // ---- the life cycle ----

        internal static void Added(Behaviour b)
        {
            behaviours.Add(b);
            Sync(b);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (GameObject inner in Subtree(go).ToList())
                foreach (Behaviour b in inner.components.OfType<Behaviour>().ToList())
                    Sync(b);
        }

        // Awake once when the object is first active, then OnEnable or OnDisable on each change.
        internal static void Sync(Behaviour b)
        {
            if (building || b.destroyed || b.gameObject == null)
                return;
            if (b.gameObject.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            bool active = b.gameObject.activeInHierarchy;
            if (!active)
                StopCoroutines(b as MonoBehaviour);
            bool live = active && b.enabled && b.awoken;
            if (live != b.live)
            {
                b.live = live;
                Call(b, live ? "OnEnable" : "OnDisable", null);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go == null)
                return;
            List<GameObject> all = Subtree(go).ToList();
            List<Behaviour> dying = all.SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in dying)
                if (b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable", null);
                }
            foreach (Behaviour b in dying)
                if (b.awoken)
                    Call(b, "OnDestroy", null);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            roots.Remove(go);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            timers.RemoveAll(t => t.owner.destroyed);
        }

        // Serialized fields that the scene leaves empty are set as Unity's serializer sets them.
        internal static void InitSerializedFields(object component)
        {
            for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type t = field.FieldType;
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (!serialized || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(component) != null)
                        continue;
                    if (t == typeof(string))
                        field.SetValue(component, string.Empty);
                    else if (t.IsArray)
                        field.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                        field.SetValue(component, Activator.CreateInstance(t));
                }
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = found;
            }
            return found;
        }

        // Calls the method if the behaviour has it; an exception is logged and the engine goes on.
        internal static bool Call(Behaviour b, string name, object value)
        {
            if (Find(b.GetType(), name) == null)
                return false;
            Invoke(b, name, value);
            return true;
        }

        static object Invoke(Behaviour b, string name, object value)
        {
            MethodInfo method = Find(b.GetType(), name);
            if (method == null)
                return null;
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                return method.Invoke(b, args);
            }
            catch (Exception e)
            {
                Debug.Log((e.InnerException ?? e).ToString());
                return null;
            }
        }

        // ---- coroutines and Invoke, on the scaled game clock ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
                routines.Remove(r);
                return;
            }
            object wait = r.body.Current;
            r.frame = frame;
            if (wait is WaitForSeconds seconds)
            {
                float due = Time.time + seconds.seconds;
                r.ready = () => Time.time >= due;
            }
            else if (wait is WWW www)
                r.ready = () => www.isDone;
            else
                r.ready = () => true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == (object)owner);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            timers.RemoveAll(t => t.owner == (object)owner);
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        // Game time: frames times their scaled length.
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return Engine.FrameTime * timeScale; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex.ToString());
        }
    }
}
