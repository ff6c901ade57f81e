// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts,
// the example and the tests call, doing what Unity does with them (objects and components with
// their messages, deferred Destroy, scenes, coroutines, PlayerPrefs in memory). Host.Frame is
// the engine's frame; there is no renderer, and sound and images are named placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Host.pendingDestroys.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        public static Object[] FindObjectsOfType(Type type) =>
            Host.objects.Where(go => go.activeSelf).SelectMany(go => go.components.Where(type.IsInstanceOfType)).ToArray();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
                Host.Awake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only Awake runs on activation here; Unity also sends OnEnable on activation and
        /// OnDisable on SetActive(false).
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                foreach (Component component in components.ToArray())
                    Host.Awake(component);
        }

        /// <summary>
        /// A message no component has is silently ignored here, where Unity's SendMessage by
        /// default logs a no-receiver error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                Host.Send(component, methodName, value);
        }

        /// <summary>
        /// Matches the bare name only; Unity's Find also accepts a path such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(go => go.activeSelf && go.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(go => go.activeSelf && go.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// The yielded value is ignored, so every yield waits one frame, where Unity's
        /// WaitForSeconds would wait that long; Unity also returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // As in Unity, the routine runs to its first yield at once, then one step a frame.
            if (routine.MoveNext())
                Host.coroutines.Add((this, routine, Host.frameCount));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get; set; }
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Component { }
    public class CanvasRenderer : Component { }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource on " + gameObject.name + " plays " + clip.name);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Turns a's direction toward b's by the fraction t of the angle between them, and
        // interpolates the length linearly, as Unity's Slerp does.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float lengthA = a.magnitude, lengthB = b.magnitude;
            if (lengthA == 0 || lengthB == 0)
                return a + (b - a) * t;
            Vector3 from = a * (1 / lengthA), to = b * (1 / lengthB);
            float cos = Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1f, 1f);
            Vector3 across = to - from * cos;
            float acrossLength = across.magnitude;
            double angle = Math.Acos(cos) * t;
            Vector3 direction = acrossLength < 1e-6f ? from
                : from * (float)Math.Cos(angle) + across * (float)(Math.Sin(angle) / acrossLength);
            return direction * (lengthA + (lengthB - lengthA) * t);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Stand-in member: true once the game has called Quit.
        public static bool hasQuit { get; internal set; }

        /// <summary>
        /// Only sets hasQuit and the frames go on, where a built Unity player would close.
        /// </summary>
        public static void Quit()
        {
            hasQuit = true;
            Debug.Log("Application.Quit: the game quits");
        }
    }

    public static class Time
    {
        public const float frameStep = 0.02f;
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// A fixed 0.02 seconds scaled by timeScale, where Unity measures the real frame time;
        /// timeScale 0 still gives 0 in both.
        /// </summary>
        public static float deltaTime => frameStep * timeScale;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 here; Unity reports the real screen height.
        /// </summary>
        public static int height => 1920;
    }

    // Stand-in member: the engine's host. Frame runs one frame of the scene as Unity does.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly List<Action> queued = new List<Action>();
        internal static int frameCount;
        internal static event Action Resetting;

        // An SDK's callback that runs at the start of the next frame.
        public static void NextFrame(Action callback) => queued.Add(callback);

        public static void Frame()
        {
            DestroyPending();
            frameCount++;
            Action[] due = queued.ToArray();
            queued.Clear();
            foreach (Action callback in due)
                callback();
            MonoBehaviour[] running = objects.Where(go => go.activeSelf)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray();
            foreach (MonoBehaviour behaviour in running)
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in running)
                if (Running(behaviour))
                    Send(behaviour, "Update");
            foreach (var coroutine in coroutines.ToArray())
                if (coroutine.frame < frameCount && (!Running(coroutine.owner) || !coroutine.routine.MoveNext()))
                    coroutines.Remove(coroutine);
            foreach (MonoBehaviour behaviour in running)
                if (Running(behaviour))
                    Send(behaviour, "OnGUI");
            DestroyPending();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        // Clears the engine, the SDK stand-ins and PlayerPrefs, as a new run of the game would.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                Kill(go);
            pendingDestroys.Clear();
            coroutines.Clear();
            queued.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Application.hasQuit = false;
            SceneManagement.SceneManager.Reset();
            Resetting?.Invoke();
        }

        static bool Running(MonoBehaviour behaviour) => behaviour && behaviour.gameObject.activeSelf;

        internal static void Awake(Component component)
        {
            if (component.awoken)
                return;
            component.awoken = true;
            Send(component, "Awake");
        }

        internal static void Send(Component component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void DestroyPending()
        {
            Object[] due = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object obj in due)
                Kill(obj);
        }

        // Destroys at once: a GameObject goes with its children and components, each component's
        // OnDestroy running first.
        internal static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                    Kill(go.transform.GetChild(i).gameObject);
                go.transform.SetParent(null);
                foreach (Component component in go.components.ToArray())
                    Kill(component);
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                Send(component, "OnDestroy");
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; }
    public class Button : Component { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Destroys every object that DontDestroyOnLoad did not keep, then lets the host build the
        // new scene's objects.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                Transform root = go.transform;
                while (root.parent != null)
                    root = root.parent;
                if (!root.gameObject.keep)
                    Host.Kill(go);
            }
            // The new scene is active and built at once, where Unity's LoadScene finishes on the
            // next frame.
            active = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            sceneLoaded = null;
        }
    }
}
