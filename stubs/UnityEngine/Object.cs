// Stand-in for the Unity engine (UnityEngine), which is not on these machines: objects, components
// and scripts. It is no renderer and no physics engine. It holds what the game's scripts call; the
// few members marked "host" are the example's side (the Unity player's), not Unity's.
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

        // Unity's null: a destroyed object equals null and tests false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => (bool)a || (bool)b ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The cast to GameObject means a component or any other Object passed here throws
        /// InvalidCastException. Unity's Instantiate also takes a component, clones its whole
        /// object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject)original).Clone(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.doomed.Add(obj);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";

        /// <summary>host: a new object in the scene being built.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        /// <summary>host: active, and under active parents.</summary>
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        public void SetActive(bool value)
        {
            active = value;
            Engine.Awaken(this);
        }

        /// <summary>host: scripts and parts are added by the example, which does the editor's work.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            return c;
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

        /// <summary>
        /// Only an exact name match counts here. Unity's GameObject.Find also treats a name
        /// containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>
        /// Every MonoBehaviour on the object is called whether or not the object is active, whereas
        /// Unity sends no messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
                received |= script.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (var c in components.Where(c => !(c is Transform)))
                copy.Attach(c.Copy());
            foreach (var child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, null, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, Any, null, Type.EmptyTypes, null);
            if (method == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Invoke(method, null);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var routine in Engine.routines.Where(r => r.owner == this && r.name == methodName))
                routine.done = true;
        }

        // Calls a message or callback by name, with the value where the method takes one; a method
        // returning IEnumerator starts as a coroutine under its name.
        internal bool Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, Any);
            if (method == null || method.GetParameters().Length > 1)
                return false;
            Invoke(method, method.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        private Coroutine Invoke(MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(this, args) is IEnumerator routine ? Engine.Run(this, method.Name, routine) : null;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 place;

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        /// <summary>host: children move with their parent.</summary>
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

        public Vector3 position
        {
            get => place;
            set
            {
                foreach (var child in children)
                    child.position += value - place;
                place = value;
            }
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(Turn(rotation.euler.x), Turn(rotation.euler.y), Turn(rotation.euler.z));
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        private static float Turn(float angle) => (angle % 360 + 360) % 360;

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }
}
