// Plain stand-in for the Unity engine: the player loop. Not Unity API; the start (player/) and the
// tests use it to register scenes and prefabs, load a scene and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float waitUntil;
            public bool done;
        }

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
            public bool dead;
        }

        internal static bool buildingAsset, building, quitRequested;
        static bool quitSent;
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> created = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly HashSet<long> touching = new HashSet<long>();
        static int pendingLevel = -1;
        static AsyncOperation pendingOp;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        public static bool QuitRequested { get { return quitRequested; } }
        public static Action<string> Log = Console.WriteLine;

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

        // Forgets every object, timer and loaded asset: a fresh start of the player.
        public static void Reset()
        {
            objects = new List<GameObject>();
            invokes = new List<InvokeEntry>();
            created.Clear();
            toDestroy.Clear();
            touching.Clear();
            scenes.Clear();
            prefabs.Clear();
            Resources.Clear();
            PlayerPrefs.Reload();
            pendingLevel = -1;
            pendingOp = null;
            quitRequested = quitSent = false;
            Time.time = 0;
            Time.frameCount = 0;
            Time.deltaTime = FrameTime;
            Input.mouseNow = Input.mouseBefore = false;
            Input.keysNow.Clear();
            Input.keysBefore.Clear();
            Input.mousePosition = Vector3.zero;
            Application.loadedLevel = -1;
        }

        // Finds a live object by name, an active one first, else an inactive one.
        public static GameObject FindAny(string name)
        {
            GameObject inactive = null;
            foreach (GameObject go in Objects())
            {
                if (go.name != name) continue;
                if (go.active) return go;
                if (inactive == null) inactive = go;
            }
            return inactive;
        }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in objects) if (!go.destroyed) yield return go;
        }

        internal static void Register(GameObject go)
        {
            if (go.isAsset) return;
            go.live = true;
            objects.Add(go);
            created.Add(go);
        }

        // Loads a scene at once: everything not kept by DontDestroyOnLoad goes, the scene is built,
        // then its objects wake.
        public static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out Action build))
            {
                Log("Cannot load scene " + index + ": it is not registered");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.keep) DestroyNow(go);
            invokes.RemoveAll(i => i.owner.destroyed || i.dead);
            Application.loadedLevel = index;
            Log("Loaded scene " + index);
            created.Clear();
            building = true;
            try { build(); }
            finally { building = false; }
            WakeCreated();
        }

        static void WakeCreated()
        {
            GameObject[] fresh = created.ToArray();
            created.Clear();
            foreach (GameObject go in fresh)
                if (go.active && !go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) Awaken(mb);
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.CallMessage("Awake", null, false);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.active) mb.CallMessage("OnEnable", null, false);
        }

        internal static void ActiveChanged(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (go.active)
                {
                    if (!building) Awaken(mb);
                }
                else
                {
                    mb.routines.Clear();
                    if (mb.awoken && mb.enabled) mb.CallMessage("OnDisable", null, false);
                }
            }
        }

        internal static void RequestLoad(int index, AsyncOperation op)
        {
            pendingLevel = index;
            pendingOp = op;
        }

        // Runs one frame of game time.
        public static void Step()
        {
            // Every frame lasts exactly FrameTime of game time, so Run(1) takes Round(1 / (1/30))
            // = 30 frames. In Unity, deltaTime is the measured frame length.
            Time.deltaTime = FrameTime;
            Time.frameCount++;
            Time.time = Time.frameCount * FrameTime;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.active && !go.destroyed)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken) behaviours.Add(mb);
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && Alive(mb)) { mb.started = true; mb.CallMessage("Start", null, false); }
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && Alive(mb)) mb.CallMessage("Update", null, false);

            RunInvokes();
            RunRoutines();
            Triggers();
            EndOfFrame();
            Input.EndFrame();
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed && mb.gameObject.active && mb.enabled; }

        // Runs frames until the given game time has passed, or the game quits.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            objects.RemoveAll(go => go.destroyed);
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                AsyncOperation op = pendingOp;
                pendingLevel = -1;
                pendingOp = null;
                LoadScene(level);
                if (op != null) op.isDone = true;
            }
            else if (created.Count > 0) created.Clear();
            if (quitRequested) Quit();
        }

        // Sends OnApplicationQuit to every behaviour, once, as the player does when it closes.
        public static void Quit()
        {
            quitRequested = true;
            if (quitSent) return;
            quitSent = true;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) mb.CallMessage("OnApplicationQuit", null, false);
        }

        // ------------------------------------------------------------------ destroy
        internal static void Destroy(Object obj)
        {
            // Destroying an asset object is skipped silently here, while Unity refuses it with an
            // error.
            if (obj is GameObject go && go.isAsset) return;
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) mb.CallMessage("OnDestroy", null, false);
                foreach (Component c in go.components) KillComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component comp && !(comp is Transform))
            {
                if (comp is MonoBehaviour mb && mb.awoken) mb.CallMessage("OnDestroy", null, false);
                KillComponent(comp);
                comp.owner.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) mb.routines.Clear();
        }

        // ------------------------------------------------------------------ instantiate
        // Clones a hierarchy with its components; references inside the hierarchy point at the
        // clones. Serialised fields (public) are copied, the rest start fresh.
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { building = wasBuilding; }
            if (!building) WakeTree(clone);
            if (original is Component) return map[original];
            return clone;
        }

        static void WakeTree(GameObject go)
        {
            created.Remove(go);
            if (go.active)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Awaken(mb);
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            Transform t = go.transform;
            t.SetParent(parent);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = go.AddComponent(c.GetType());
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                if (!child.destroyed) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of game scripts are copied. Unity also copies private
                    // fields marked SerializeField, which start fresh on clones here.
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    bool unityType = f.DeclaringType.Namespace == "UnityEngine" && !typeof(MonoBehaviour).IsAssignableFrom(f.DeclaringType);
                    if (!unityType && !f.IsPublic) continue;
                    if (!unityType && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            // Each clone gets its own Material copy, whereas Unity's Instantiate leaves the clone
            // on the original's shared material.
            if (from is Renderer r) ((Renderer)to).material = new Material(r.material) { name = r.material.name };
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable && t.Namespace != "System" && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // A serialisable plain class instance comes back as the same object, so the clone
            // shares it with its original. Unity gives the clone its own copy.
            return value;
        }

        // ------------------------------------------------------------------ messages
        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            var key = (type, name, withValue);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo one = null, none = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsAbstract) continue;
                    int n = m.GetParameters().Length;
                    if (n == 1 && one == null) one = m;
                    if (n == 0 && none == null) none = m;
                }
            }
            found = withValue ? one ?? none : none ?? one;
            methods[key] = found;
            return found;
        }

        internal static object Convert(object value, Type to)
        {
            if (value == null || to.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (to.IsPrimitive || to.IsEnum)) return to.IsEnum ? Enum.ToObject(to, value) : System.Convert.ChangeType(value, to);
            return value;
        }

        // ------------------------------------------------------------------ invokes
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            InvokeEntry e = new InvokeEntry { owner = mb, method = method, at = Time.time + time, rate = rate };
            invokes.Add(e);
            mb.invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in mb.invokes) if (method == null || e.method == method) e.dead = true;
            mb.invokes.RemoveAll(e => e.dead);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.owner.destroyed) e.dead = true;
                if (e.dead || e.at > Time.time + 1e-4f) continue;
                if (e.rate > 0) e.at += Math.Max(e.rate, FrameTime);
                else { e.dead = true; e.owner.invokes.Remove(e); }
                e.owner.CallMessage(e.method, null, false);
            }
            invokes.RemoveAll(e => e.dead);
        }

        // ------------------------------------------------------------------ coroutines
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            Routine r = new Routine { owner = mb, name = name };
            r.stack.Push(routine);
            mb.routines.Add(r);
            Advance(r);
            return new Coroutine { routine = r };
        }

        static void RunRoutines()
        {
            List<Routine> all = new List<Routine>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) all.AddRange(mb.routines);
            foreach (Routine r in all)
            {
                if (r.done || !r.owner.routines.Contains(r) || !Ready(r)) continue;
                Advance(r);
            }
        }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds _: return Time.time >= r.waitUntil - 1e-4f;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                case Coroutine c: return c.routine.done;
                default: return true;
            }
        }

        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = current;
                if (current is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
                return;
            }
            r.done = true;
            r.owner.routines.Remove(r);
        }

        // ------------------------------------------------------------------ triggers
        static void Triggers()
        {
            // Only pairs with a side that has an OnTriggerEnter receiver are checked.
            List<Collider> all = new List<Collider>();
            HashSet<Collider> receivers = new HashSet<Collider>();
            foreach (GameObject go in objects)
                if (!go.destroyed && go.active)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.Usable)
                        {
                            all.Add(col);
                            if (HasTriggerReceiver(go)) receivers.Add(col);
                        }
            // Overlap is tested every frame on world axis-aligned boxes around the colliders, and
            // neither side needs to be a trigger or carry a Rigidbody, as Unity requires. Only
            // OnTriggerEnter is ever sent, never OnTriggerStay or OnTriggerExit.
            Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
            for (int i = 0; i < all.Count; i++) all[i].Bounds(out min[i], out max[i]);
            HashSet<long> now = new HashSet<long>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (!receivers.Contains(all[i])) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (receivers.Contains(all[j]) && j < i)) continue;
                    if (min[i].x > max[j].x || max[i].x < min[j].x || min[i].y > max[j].y || max[i].y < min[j].y || min[i].z > max[j].z || max[i].z < min[j].z) continue;
                    int a = Math.Min(all[i].id, all[j].id), b = Math.Max(all[i].id, all[j].id);
                    long key = ((long)a << 32) | (uint)b;
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((all[i], all[j]));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider x, Collider y) in entered)
            {
                SendTrigger(x, y);
                SendTrigger(y, x);
            }
        }

        static bool HasTriggerReceiver(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour && FindMethod(c.GetType(), "OnTriggerEnter", true) != null) return true;
            return false;
        }

        static void SendTrigger(Collider to, Collider other)
        {
            if (!to.Usable || !other.Usable) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) mb.CallMessage("OnTriggerEnter", other, true);
        }
    }
}
