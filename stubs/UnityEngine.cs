// Stand-in for the Unity engine, the host that loads the scripts in src/: objects, components, the
// transform hierarchy and one frame loop, with nothing drawn, simulated or saved.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => transform.SelfAndBelow().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        // Unity's messages are found by name, private ones too; a component without one is skipped.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        /// <summary>
        /// Null lists, strings and events among the serialized fields come out empty, as Unity's
        /// serializer leaves them, before OnEnable runs.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                System.Type type = field.FieldType;
                bool empty = type == typeof(string) || type == typeof(Events.UnityEvent) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                if (empty && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                {
                    field.SetValue(component, type == typeof(string) ? "" : System.Activator.CreateInstance(type));
                }
            }
            components.Add(component);
            if (activeSelf)
            {
                component.Send("OnEnable");
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                activeSelf = value;
                foreach (Component component in components.ToArray())
                {
                    component.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    /// <summary>
    /// Position and rotation are kept local to the parent; scale is not modelled.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// Keeps the world pose, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        internal IEnumerable<Transform> SelfAndBelow() => new[] { this }.Concat(children.SelectMany(child => child.SelfAndBelow()));
    }

    /// <summary>
    /// The host's part: the scene's objects and the loop that plays them one frame at a time.
    /// </summary>
    public static class Engine
    {
        public static void NewScene()
        {
            GameObject.scene.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
        }

        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Component[] live = GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();
            foreach (Component component in live.Where(c => !c.started))
            {
                component.started = true;
                component.Send("Start");
            }
            foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
            {
                foreach (Component component in live.Where(c => c.gameObject.activeSelf))
                {
                    component.Send(message);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    /// <summary>
    /// There is no browser here: the URL is printed.
    /// </summary>
    public static class Application
    {
        public static void OpenURL(string url) => System.Console.WriteLine("OpenURL " + url);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type type) { }
    }

    /// <summary>
    /// Stands in for the values a scene saves for the inspector: sets a field by name, private
    /// ones too, and hands the target back for the next.
    /// </summary>
    public static class Inspector
    {
        public static T Set<T>(this T target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }
    }
}
