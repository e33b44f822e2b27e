// A plain stand-in for the Unity engine, its renderer, physics and sound: not Unity itself. It has
// only the members that the scripts in src/ call, and Engine, the small frame loop that runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The loaded scene's objects and the frame loop. Scenes are registered by name and built in code.
    /// </summary>
    public static class Engine
    {
        public const float FrameLength = 0.02f;

        public static readonly Dictionary<string, Action> scenes = new();

        public static List<GameObject> objects = new();

        public static string scene;

        internal static string next;

        public static void Load(string name)
        {
            scene = name;
            next = null;
            objects = new List<GameObject>();
            scenes[name]();
        }

        public static void Frame()
        {
            Time.deltaTime = FrameLength * Time.timeScale;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            if (Time.timeScale > 0)
            {
                Collider[] colliders = Active().SelectMany(o => o.components.OfType<Collider>()).ToArray();
                for (int i = 0; i < colliders.Length; i++)
                    for (int j = i + 1; j < colliders.Length; j++)
                    {
                        Collider a = colliders[i], b = colliders[j];
                        // Here any pair in which one collider is a trigger gets OnTriggerStay each
                        // frame while inside the sum of the radii; Unity also needs a Rigidbody on
                        // one of the two and uses the colliders' real shapes.
                        if ((a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        {
                            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>())
                                Send(script, "OnTriggerStay", b);
                            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>())
                                Send(script, "OnTriggerStay", a);
                        }
                    }
            }
            foreach (MonoBehaviour script in Scripts())
                if (script.gameObject.activeSelf)
                    Send(script, "Update");
            foreach (AudioSource sound in objects.SelectMany(o => o.components.OfType<AudioSource>()))
                sound.left -= FrameLength;
            Input.before = new HashSet<KeyCode>(Input.held);
            if (next != null)
                Load(next);
        }

        static GameObject[] Active() => objects.Where(o => o.activeSelf).ToArray();

        static List<MonoBehaviour> Scripts() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Unity's messages are called by name, so private ones run too.
        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class GameObject
    {
        public string name;

        public string tag = "Untagged";

        public bool activeSelf = true;

        public readonly Transform transform = new Transform();

        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Puts a copy of a blank placeholder in the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity's Instantiate copies the original with all its components and children; this
            // stub makes a new empty object and carries over only the name, position and rotation.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.objects.Add(copy);
            return copy;
        }

        /// <summary>
        /// Removed at once here; Unity destroys the object at the end of the current frame.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
    }

    /// <summary>
    /// A sphere around the object's position.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;

        public float radius = 0.5f;

        public string tag => gameObject.tag;
    }

    public class Rigidbody : Component
    {
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    /// <summary>
    /// Its clip is blank and lasts half a second of real time.
    /// </summary>
    public class AudioSource : Component
    {
        internal float left;

        public bool isPlaying => left > 0;

        public void Play() => left = 0.5f;

        public void Stop() => left = 0;
    }

    public class Transform
    {
        public Vector3 position;

        public Quaternion rotation = new Quaternion { facing = new Vector3(0, 0, 1) };

        /// <summary>
        /// A zero vector leaves the facing as it is.
        /// </summary>
        public Vector3 forward
        {
            get => rotation.facing;
            set { if (value != Vector3.zero) rotation.facing = value.normalized; }
        }
    }

    /// <summary>
    /// Keeps a rotation as the way it faces.
    /// </summary>
    public struct Quaternion
    {
        internal Vector3 facing;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object obj) => obj is Vector3 v && v == this;

        /// <summary>
        /// Every vector hashes to 0 in this stub; Unity computes the hash from the components.
        /// </summary>
        public override int GetHashCode() => 0;

        /// <summary>
        /// Turns a toward b by the share t of the angle between them, and scales its length likewise.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float from = a.magnitude, to = b.magnitude;
            if (from == 0 || to == 0)
                return a * (1 - t) + b * t;
            Vector3 dirA = a.normalized, dirB = b.normalized;
            float cos = Math.Clamp(dirA.x * dirB.x + dirA.y * dirB.y + dirA.z * dirB.z, -1f, 1f);
            float angle = MathF.Acos(cos) * t;
            Vector3 side = (dirB - dirA * cos).normalized;
            if (side == new Vector3(0, 0, 0))
                side = new Vector3(-dirA.z, 0, dirA.x);
            return (dirA * MathF.Cos(angle) + side * MathF.Sin(angle)) * (from + (to - from) * t);
        }
    }

    public enum KeyCode { W, A, S, D, E, C, Escape }

    public static class Input
    {
        /// <summary>
        /// The keys held in this frame, set by the host. Those not held in the frame before went down in it.
        /// </summary>
        public static HashSet<KeyCode> held = new();

        internal static HashSet<KeyCode> before = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(string name)
        {
            KeyCode key = Enum.Parse<KeyCode>(name, true);
            return held.Contains(key) && !before.Contains(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static bool hasQuit;

        /// <summary>
        /// Only raises the flag that Host.Main checks; Unity closes the running player.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped in at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
