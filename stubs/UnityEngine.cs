// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts call,
// and what a host needs to build a scene in code and play it frame by frame with Engine.Step.
// It draws nothing and has no physics, path finding, scene files or art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> scene = new();
        internal static List<(Behaviour owner, IEnumerator routine, float at)> routines = new();

        internal static void Run(Behaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // One frame: Start once and Update for each enabled behaviour on an active object, then the
        // coroutines that are due, then what Destroy set for now or earlier, then buttons and keys let go.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in scene.ToList().SelectMany(o => o.components.OfType<Behaviour>().ToList()))
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeSelf || !scene.Contains(behaviour.gameObject)) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            foreach (var r in routines.ToList())
                if (r.at <= Time.time && routines.Remove(r) && scene.Contains(r.owner.gameObject)) Run(r.owner, r.routine);
            foreach (var o in scene.ToList())
            {
                o.components.RemoveAll(c => c.destroyAt <= Time.time);
                if (o.destroyAt <= Time.time) scene.Remove(o);
            }
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
        }
    }

    public class Object
    {
        internal float destroyAt = float.PositiveInfinity;

        // A later call never puts the removal off: the earliest time holds.
        public static void Destroy(Object obj, float t = 0f) => obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);

        // A new active object with the original's tag and a copy of each component's public fields.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Keeps the name as it is and always makes an active copy, whereas Unity adds
            // "(Clone)" to the name and gives an inactive clone of an inactive original.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = copy.AddComponent(component.GetType());
                foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(clone, field.GetValue(component));
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only sets the flag here; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // This object's components and those of objects whose parent chain reaches it.
        public T[] GetComponentsInChildren<T>() => Engine.scene
            .Where(o => { for (var t = o.transform; t != null; t = t.parent) if (t == transform) return true; return false; })
            .SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here; Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain stored value: unlike Unity, moving a parent does not move its children.
        /// </summary>
        public Vector3 position;
        public Transform parent;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        public string state;
        readonly Dictionary<string, bool> bools = new();
        readonly Dictionary<string, float> floats = new();

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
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

        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    // Keyboard and gamepads: the host fills what is down this frame and the axes' values.
    public static class Input
    {
        public static HashSet<string> buttonsDown = new();
        public static HashSet<KeyCode> keysDown = new();
        public static Dictionary<string, float> axes = new();

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public enum KeyCode { Joystick2Button0 }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight at the destination, with no mesh to follow.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? target;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        void Update()
        {
            if (target is not Vector3 to) return;
            var from = transform.position;
            float distance = Vector3.Distance(from, to), k = distance > 0 ? Math.Min(1, speed * Time.deltaTime / distance) : 0;
            transform.position = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;

        // No scene files exist here: the current scene ends, and the name is kept.
        public static void LoadScene(string sceneName)
        {
            // Clears the scene at once; Unity completes the load in the next frame and keeps
            // objects marked DontDestroyOnLoad.
            Engine.scene.Clear();
            Engine.routines.Clear();
            loadedScene = sceneName;
        }
    }
}
