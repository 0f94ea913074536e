// Stand-in for the Unity engine: objects, components and their hierarchy, with only the members that the
// game's scripts and the start call. It keeps the engine's bookkeeping and draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>False for null and for what was destroyed.</summary>
        public static implicit operator bool(Object obj) { return (object)obj != null && !obj.destroyed; }

        /// <summary>
        /// This stub destroys at once, running OnDisable and OnDestroy and unlinking immediately,
        /// whereas Unity waits until after the current frame's update loop to destroy.
        /// </summary>
        public static void Destroy(Object obj) { if (obj) { obj.Kill(); } }

        /// <summary>Keeps the object's root across scene loads.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = (obj as GameObject ?? ((Component)obj).gameObject).transform;
            while (t.parent != null) { t = t.parent; }
            t.gameObject.kept = true;
        }

        internal virtual void Kill() { destroyed = true; }
    }

    public class Component : Object
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName, object value = null,
                                SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        /// <summary>Runs the method of that name, public or not, as the engine does; false when there is none.
        /// What the method throws is logged, and the frame goes on.</summary>
        internal bool Call(string methodName, object value, out object result)
        {
            result = null;
            MethodInfo method;
            if (!methods.TryGetValue((GetType(), methodName), out method))
            {
                for (Type t = GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
                                                     | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                methods[(GetType(), methodName)] = method;
            }
            if (method == null) { return false; }
            try { result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal bool Call(string methodName, object value = null)
        {
            object result;
            return Call(methodName, value, out result);
        }

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub the field changes nothing on its own: OnEnable or OnDisable run only the
        /// next time Wake reaches the object. Unity calls them as soon as enabled is set.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started, onEnabled;

        internal bool isLive { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal override void Kill()
        {
            if (onEnabled) { onEnabled = false; Call("OnDisable"); }
            if (awoken) { Call("OnDestroy"); }
            base.Kill();
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        /// <summary>While the host builds a scene, Awake and OnEnable wait until it is done.</summary>
        internal static bool building;

        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>
        /// This stub accepts any string as a tag, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            all.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
        public static GameObject FindWithTag(string tag) { return all.Find(g => g.tag == tag && g.activeInHierarchy); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (!building) { Wake(); }
            return component;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components) { if (c is T) { found.Add(c as T); } }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>The object itself first, then its active descendants in hierarchy order.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf) { found.AddRange(child.gameObject.GetComponentsInChildren<T>()); }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!building) { Wake(); }
        }

        public void SendMessage(string methodName, object value = null,
                                SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray()) { received |= c.Call(methodName, value); }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Awake, OnEnable and OnDisable for this object and its children, as their activity now stands.</summary>
        internal void Wake()
        {
            bool live = activeInHierarchy;
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) { continue; }
                if (live && !b.awoken) { b.awoken = true; b.Call("Awake"); }
                if (live && b.enabled && !b.onEnabled) { b.onEnabled = true; b.Call("OnEnable"); }
                else if (!live && b.onEnabled) { b.onEnabled = false; b.Call("OnDisable"); }
            }
            foreach (Transform child in transform.children.ToArray()) { child.gameObject.Wake(); }
        }

        internal override void Kill()
        {
            foreach (Transform child in transform.children.ToArray()) { child.gameObject.Kill(); }
            foreach (Component c in components.ToArray()) { c.Kill(); }
            transform.parent = null;
            base.Kill();
            all.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        /// <summary>
        /// In this stub a plain field with no link to the parent, so moving a parent leaves its
        /// children where they are; in Unity, child positions follow the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) { _parent.children.Remove(this); }
                _parent = value;
                if (value != null) { value.children.Add(this); }
            }
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string name) { return children.Find(c => c.name == name); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            // This stub ignores relativeTo and always turns about the local axis, whereas Unity
            // turns about the world axis for Space.World.
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>Moves along the object's own rotated axes.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        private bool playing;

        public bool isPlaying { get { return playing; } }

        /// <summary>
        /// This stub only sets a flag and prints a line, and no sound plays, unlike Unity.
        /// </summary>
        public void Play() { playing = true; Console.WriteLine("Music on " + name + " plays."); }
        public void Stop() { playing = false; Console.WriteLine("Music on " + name + " stops."); }
    }
}
