// Stand-in for the Unity engine, which these machines lack: the objects, components and frame
// loop that the game's scripts call, and the few members the host (example/) needs to drive them.
// No rendering and no physics beyond trigger overlap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the build list, the loaded scene's objects, and one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string SceneName;
        public static bool QuitRequested;
        internal static int pendingLevel = -1;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static void Print(string line) => Console.WriteLine(line);

        /// <summary>Replaces the scene's objects with those that the scene's builder makes, then wakes them.</summary>
        public static void Load(int index)
        {
            foreach (var o in Objects) o.destroyed = true;
            Objects.Clear();
            touching.Clear();
            pendingLevel = -1;
            Application.loadedLevel = index;
            SceneName = Scenes[index].name;
            Print("scene: " + SceneName);
            Scenes[index].build();
            AwakeActive();
        }

        internal static void AwakeActive()
        {
            foreach (var b in Behaviours())
                if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void SendAll(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Send(message);
        }

        /// <summary>
        /// Runs one frame: Start, trigger entries, the mouse messages given (only through an active
        /// object's enabled collider), Update, Invoke timers and coroutines, animation, LateUpdate;
        /// then this frame's input ends, destroyed objects go and a requested level loads and runs
        /// its first frame, as Unity shows a scene before input can reach it.
        /// </summary>
        public static void Frame(params (GameObject target, string message)[] mouse)
        {
            foreach (var b in Behaviours())
                if (!b.started && b.enabled) { b.started = true; b.Send("Start"); }
            Triggers();
            foreach (var (target, message) in mouse)
                if (target.activeInHierarchy && target.components.OfType<Collider>().Any(c => c.enabled))
                    foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) b.Send(message);
            SendAll("Update");
            foreach (var b in Behaviours()) b.Tick(Time.deltaTime);
            foreach (var a in Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animation>()).ToList())
                a.Tick(Time.deltaTime);
            SendAll("LateUpdate");
            Input.EndFrame();
            Objects.RemoveAll(o => o.destroyed);
            if (pendingLevel >= 0)
            {
                int index = pendingLevel;
                pendingLevel = -1;
                Load(index);
                Frame();
            }
        }

        /// <summary>OnTriggerEnter to both objects when a collider's box first overlaps a trigger's box.</summary>
        static void Triggers()
        {
            var boxes = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var trigger in boxes.Where(c => c.isTrigger))
                foreach (var other in boxes.Where(c => !c.isTrigger && trigger.gameObject.activeInHierarchy && Overlap(trigger, c)))
                {
                    now.Add((trigger, other));
                    if (touching.Contains((trigger, other))) continue;
                    foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send("OnTriggerEnter", other);
                    foreach (var b in other.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send("OnTriggerEnter", trigger);
                }
            touching = now;
        }

        /// <summary>
        /// Boxes are compared as world-axis boxes at their transforms' positions, ignoring rotation
        /// and scale, unlike Unity, whose boxes turn and scale with their transforms.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj)
        {
            // Takes effect at once: the object tests false and Find misses it straight away, and a
            // destroyed component stays in its object's list. Unity keeps both until the end of
            // the frame and then removes the component too.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is not null) obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        /// <summary>A new object in the loaded scene, under parent when one is given.</summary>
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (parent is not null) transform.parent = parent.transform;
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Awake is not sent here; an added behaviour gets it only at the next Load or
        /// SetActive(true), unlike Unity, which calls Awake inside AddComponent on an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.AwakeActive();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Animation animation => GetComponent<Animation>();

        /// <summary>
        /// Matches whole names only, unlike Unity, which reads a name containing a slash as a path.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        /// <summary>
        /// Any tag string is accepted and gives null when nothing carries it, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        internal void DestroyTree()
        {
            destroyed = true;
            foreach (var child in transform.children) child.gameObject.DestroyTree();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Timer> timers = new List<Timer>();

        class Timer
        {
            public float left;
            public string method;
            public IEnumerator routine;
        }

        public void Invoke(string methodName, float time) => timers.Add(new Timer { left = time, method = methodName });

        public void StartCoroutine(IEnumerator routine)
        {
            var t = new Timer { routine = routine };
            timers.Add(t);
            Step(t);
        }

        void Step(Timer t)
        {
            if (t.routine.MoveNext()) t.left = (t.routine.Current as WaitForSeconds)?.seconds ?? 0;
            else timers.Remove(t);
        }

        /// <summary>
        /// Runs only for behaviours on active objects, so a coroutine on a deactivated object
        /// pauses and resumes when the object is shown again, unlike Unity, which stops it.
        /// </summary>
        internal void Tick(float dt)
        {
            foreach (var t in timers.ToList())
            {
                if ((t.left -= dt) > 0) continue;
                if (t.routine != null) Step(t);
                else { timers.Remove(t); Send(t.method); }
            }
        }

        internal void Send(string message, params object[] args)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the local position and rotation, as the host sets it only while building.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Transform target) => forward = target.position - position;
    }
}
