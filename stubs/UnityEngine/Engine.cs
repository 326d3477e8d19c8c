// A plain stand-in for the part of the Unity engine that the game's scripts call; it is not Unity.
// Objects live in one scene, PlayerLoop.RunFrame drives the frames, there is no physics, and
// AudioSource prints a line in place of the speaker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        public string name { get; set; }

        /// <summary>
        /// Only GameObjects are removed when their time comes. A component passed here stays on its
        /// object, unlike Unity, which removes the component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            doomed[obj] = Time.time + t;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return live.FirstOrDefault(g => g.name == name);
        }

        internal void DestroyNow()
        {
            while (transform.childCount > 0)
                transform.GetChild(0).gameObject.DestroyNow();
            transform.SetParent(null);
            live.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // The engine calls a script's private Awake, Start and Update by name.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parent;
        /// <summary>
        /// Position is stored per object and does not follow the parent, unlike Unity, where a
        /// child moves with its parent.
        /// </summary>
        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        private readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine)
        {
            // A routine that yields null or a non-wait value resumes at the current time. If it
            // was started during Update, it runs again in the same frame, unlike Unity, which
            // waits for the next frame.
            if (routine.MoveNext())
                waiting.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
        }

        internal void ResumeCoroutines()
        {
            foreach (var due in waiting.Where(w => w.resumeAt <= Time.time).ToList())
            {
                waiting.Remove(due);
                StartCoroutine(due.routine);
            }
        }
    }

    public static class PlayerLoop
    {
        /// <summary>
        /// Runs one frame of deltaTime seconds: Start once for new scripts, then Update, then the
        /// coroutines that are due, then the Destroy calls whose time has come.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = GameObject.live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            scripts.ForEach(s => s.Send("Update"));
            scripts.ForEach(s => s.ResumeCoroutines());
            foreach (Object obj in Object.doomed.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
            {
                Object.doomed.Remove(obj);
                (obj as GameObject)?.DestroyNow();
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>The player settings, which the host sets.</summary>
    public static class Application
    {
        public static string identifier { get; set; }
        public static string productName { get; set; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        private float endTime = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => Time.time < endTime;

        public void Play()
        {
            if (clip == null)
                return;
            endTime = Time.time + clip.length;
            Console.WriteLine($"AudioSource: {clip.name} at volume {volume} on {gameObject.name}");
        }
    }

    /// <summary>
    /// No physics: a body added here never moves or falls, unlike Unity.
    /// </summary>
    public class Rigidbody2D : Component { }

    public struct Color32 { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0f)
                return target;
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * step, current.y + dy * step, current.z + dz * step);
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
