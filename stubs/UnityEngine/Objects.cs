// A plain stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        // Copies the original's GameObject with its components and children; the copy is active.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Unity keeps the original's active state and adds a (Clone) suffix to the name; this
            // stub always activates the copy and keeps the name.
            copy.SetActive(true);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)attach(new T());

        Component attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Deactivating calls OnDisable at once; OnEnable waits for the next frame.
        public void SetActive(bool value)
        {
            active = value;
            if (!value) disable();
        }

        void disable()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b.awake))
            {
                behaviour.awake = false;
                behaviour.send("OnDisable");
            }
            foreach (Transform child in transform) child.gameObject.disable();
        }

        internal GameObject copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.components.Clear();
            foreach (Component component in components) copy.attach(component.copy());
            copy.transform = (Transform)copy.components[0];
            copy.transform.parentTransform = null;
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (Transform child in transform) child.gameObject.copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awake, started;

        internal bool runs => awake && enabled && gameObject.activeInHierarchy;

        internal override Component copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.copy();
            copy.awake = copy.started = false;
            return copy;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke() => Engine.invokes.RemoveAll(invoke => invoke.Item1 == this);

        // Messages reach private methods by name, as the engine's do.
        internal void send(string message, object argument = null)
        {
            if (!methods.TryGetValue((GetType(), message), out MethodInfo method))
                methods[(GetType(), message)] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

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

        // A child's position is its parent's plus its own local one.
        public Vector3 position
        {
            // Only positions add up: the parent's rotation and scale are ignored, whereas Unity's
            // world position applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        /// <summary>
        /// Unity's Rotate turns about the object's local axes by default; this stub just adds the
        /// angles.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public List<Transform>.Enumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
