// Plain stand-in for the Unity engine (UnityEngine namespace): objects, components and game objects.
// Only the members that the game's scripts call, doing the engine's plain work; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return exists != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
        public static void Destroy(Object obj) { if (obj != null) Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the object's hierarchy to be kept, whereas Unity only accepts root
            // objects and warns when given a child.
            if (go != null) go.transform.root.gameObject.keep = true;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Collider collider { get { return owner.collider; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && owner.active && mb.awoken) mb.CallMessage(value ? "OnEnable" : "OnDisable", null, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
        internal readonly List<Engine.InvokeEntry> invokes = new List<Engine.InvokeEntry>();

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            // An unknown name leaves m null, so the next line throws, whereas Unity logs that the
            // coroutine couldn't be started.
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            object[] args = m.GetParameters().Length == 1 ? new[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) } : null;
            return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
        public void StopAllCoroutines() { routines.Clear(); }
        public static void print(object message) { Debug.Log(message); }

        // Calls a message method by name, private or public, with 0 or 1 argument; a method that
        // returns IEnumerator is started as a coroutine. Returns false when there is no such method.
        internal bool CallMessage(string methodName, object value, bool hasValue)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, hasValue);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 1 ? new[] { Engine.Convert(value, ps[0].ParameterType) } : null;
            object result;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) Engine.StartRoutine(this, routine, methodName);
            return true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keep, live;
        bool isActive = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            AddComponent<Transform>();
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public int layer { get; set; }

        public bool active
        {
            get { return isActive; }
            set
            {
                if (isActive == value) return;
                isActive = value;
                if (live) Engine.ActiveChanged(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }

        public Component[] GetComponentsInChildren(Type t)
        {
            List<Component> found = new List<Component>();
            Collect(this, t, found);
            return found.ToArray();
        }

        static void Collect(GameObject go, Type t, List<Component> found)
        {
            if (!go.active) return;
            foreach (Component c in go.components) if (t.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, t, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.owner = this;
            components.Add(c);
            if (live && active && c is MonoBehaviour mb && !Engine.building) Engine.Awaken(mb);
            return c;
        }

        public void SendMessage(string methodName) { Send(methodName, null, false); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

        void Send(string methodName, object value, bool hasValue)
        {
            if (!active || destroyed) return;
            // A behaviour without the named method is skipped silently, unlike Unity's default
            // SendMessage, which logs an error when no component receives the message.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.CallMessage(methodName, value, hasValue);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects()) if (go.active && go.name == name) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects()) if (go.active && go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Objects()) if (go.active && go.tag == tag) found.Add(go);
            return found.ToArray();
        }
    }
}
