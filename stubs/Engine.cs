// Stand-in for the core of the Unity 4 engine (UnityEngine): objects, game objects, components,
// the frame loop with its lifecycle calls, coroutines, Invoke, SendMessage, Instantiate, Destroy,
// tags, scene loading and the prefab table. It is not Unity: it holds only what the game calls, and
// the host program drives it through the Engine class below, which Unity itself keeps private.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a flat list of scene objects and runs their behaviours frame by frame through
    /// Engine.Step, in this order: posted actions, Start for awakened behaviours, FixedUpdate,
    /// Update, due Invoke calls, ready coroutines, LateUpdate, then any requested scene load.
    /// Script methods are looked up by name through reflection and cached per type and name; an
    /// exception they throw is added to errors and the frame goes on. Objects made inside Prefab
    /// stay out of the scene until Instantiate clones them, points references at the copy and sends
    /// Awake.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override string ToString() { return name; }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            // Destruction happens at once here, so the object compares equal to null straight
            // away; Unity defers it to the end of the current frame.
            if (obj is GameObject go) Engine.DestroyGameObject(go);
            else if (obj is Component c) Engine.DestroyComponent(c);
            else obj.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned: a component passed in fails the cast, while Unity
            // would clone its game object and return the copied component.
            return Engine.Clone((GameObject)original);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        readonly Transform ownTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform { gameObject = this };
            Engine.Register(this);
        }

        public Transform transform { get { return ownTransform; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            // Activation sends only Awake; OnEnable and OnDisable are never called here, whereas
            // Unity sends them as an object's enabled behaviours become active or inactive.
            if (!was && activeInHierarchy) Engine.Awaken(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            if (activeInHierarchy) Engine.Awaken(this);
            return c;
        }

        /// <summary>A new component of the type on this object, not yet awake.</summary>
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            if (type.IsInstanceOfType(transform)) return transform;
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        /// <summary>
        /// The Transform is kept apart from the components list, so GetComponents and the
        /// InChildren and InParent lookups never return it, unlike Unity, where the Transform
        /// counts as a component like the rest.
        /// </summary>
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        // Unity 4 looks only at active objects below this one, this one included.
        internal IEnumerable<GameObject> ActiveSubtree()
        {
            if (!activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.ActiveSubtree())
                    yield return go;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return ActiveSubtree().SelectMany(go => go.components.Where(type.IsInstanceOfType)).ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public Component[] GetComponentsInParent(Type type)
        {
            List<Component> found = new List<Component>();
            for (Transform t = transform; t != null; t = t.parent)
                found.AddRange(t.gameObject.components.Where(type.IsInstanceOfType));
            return found.ToArray();
        }

        public T GetComponentInParent<T>() where T : class { return GetComponentsInParent(typeof(T)).FirstOrDefault() as T; }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            // A method no behaviour defines is skipped silently, whereas Unity's default
            // SendMessage logs an error when nothing receives it.
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, methodName, value);
        }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Camera camera { get { return gameObject.camera; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitingFor;
        internal float resumeAt;
        internal int startedFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Engine.Call(this, methodName, value) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.owner == this && c.methodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(c => c.owner == this && c.routine == routine); }


        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>The engine's side that the host drives: frames, scenes, prefabs and contacts.</summary>
    public static class Engine
    {
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Queue<Action> posted = new Queue<Action>();
        static bool buildingPrefab, suspendAwake;
        static string pendingLevel;
        static AsyncOperation pendingOperation;

        public static int frameCount;
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quitRequested;

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        /// <summary>Builds a template outside the scene: never awake, never updated.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = buildingPrefab;
            buildingPrefab = true;
            try { return build(); }
            finally { buildingPrefab = was; }
        }

        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = Prefab(build); }

        /// <summary>Runs on the next frame, as Unity delivers messages sent from the Java side.</summary>
        public static void Post(Action action) { posted.Enqueue(action); }

        /// <summary>Destroys every scene object and forgets all scenes, prefabs and pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToList()) DestroyGameObject(go);
            coroutines.Clear();
            invokes.Clear();
            posted.Clear();
            sceneBuilders.Clear();
            prefabs.Clear();
            pendingLevel = null;
            quitRequested = false;
            errors.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
            Application.loadedLevelName = string.Empty;
        }

        public static IEnumerable<GameObject> SceneObjects() { return sceneObjects.ToList(); }

        internal static void Register(GameObject go)
        {
            if (buildingPrefab) go.isPrefab = true;
            else sceneObjects.Add(go);
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) { return go.components.OfType<MonoBehaviour>(); }

        internal static void Awaken(GameObject root)
        {
            if (suspendAwake || root.isPrefab) return;
            foreach (GameObject go in root.ActiveSubtree().ToList())
                foreach (MonoBehaviour mb in Behaviours(go).ToList())
                    if (!mb.awoken && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", null);
                    }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found)) methods[(type, name)] = found = LookUp(type, name);
            return found;
        }

        static MethodInfo LookUp(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static object Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null
                : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyGameObject(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.destroyed = true;
            go.transform.parent = null;
            sceneObjects.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component source && !(source is Transform)) CopyFields(source, (Component)pair.Value, map);
            copy.name = original.name + "(Clone)";
            Awaken(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool was = buildingPrefab;
            buildingPrefab = false;
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            buildingPrefab = was;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components) map[c] = go.Attach(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target).enabled = b.enabled;
            // Every instance field is copied, private and non-serialized ones included, and lists
            // or arrays of non-Object values stay shared with the original; Unity's Instantiate
            // copies only serialized fields and gives the clone its own copies of them.
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, MapValue(f.GetValue(source), map));
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Object[] array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array[i], map), i);
                return copy;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName, startedFrame = frameCount };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(match).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.startedFrame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.waitingFor = c.routine.Current;
            if (c.waitingFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.startedFrame >= frameCount) return false;
            if (c.waitingFor is WaitForSeconds) return Time.time >= c.resumeAt;
            if (c.waitingFor is AsyncOperation op) return op.isDone;
            return true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, Time.time + delay)); }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void ForEachLive(Action<MonoBehaviour> action)
        {
            foreach (GameObject go in SceneObjects())
                foreach (MonoBehaviour mb in Behaviours(go).ToList())
                    if (mb.started && Live(mb)) action(mb);
        }

        /// <summary>One frame: messages, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, then any scene load.</summary>
        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            while (posted.Count > 0) posted.Dequeue()();
            foreach (GameObject go in SceneObjects())
                foreach (MonoBehaviour mb in Behaviours(go).ToList())
                    if (!mb.started && mb.awoken && Live(mb))
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                    }
            // FixedUpdate runs once per Step whatever deltaTime is, while Unity runs it once for
            // each whole fixed timestep that has elapsed, possibly not at all.
            if (Time.timeScale > 0) ForEachLive(mb => Call(mb, "FixedUpdate", null));
            ForEachLive(mb => Call(mb, "Update", null));
            foreach (var inv in invokes.ToList())
            {
                if (Time.time < inv.at) continue;
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) StopCoroutines(x => x == c);
                else if (Ready(c)) Advance(c);
            }
            ForEachLive(mb => Call(mb, "LateUpdate", null));
            if (pendingLevel != null) LoadPendingLevel();
        }

        internal static AsyncOperation RequestLevel(string name)
        {
            pendingLevel = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        /// <summary>Loads a scene now: every scene object goes, then the host's builder makes the new one.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in sceneObjects.ToList()) DestroyGameObject(go);
            coroutines.Clear();
            invokes.Clear();
            Application.loadedLevelName = name;
            if (!sceneBuilders.TryGetValue(name, out Action build)) throw new InvalidOperationException("No scene named " + name);
            suspendAwake = true;
            try { build(); }
            finally { suspendAwake = false; }
            foreach (GameObject go in sceneObjects.Where(g => g.transform.parent == null).ToList()) Awaken(go);
        }

        static void LoadPendingLevel()
        {
            string name = pendingLevel;
            AsyncOperation op = pendingOperation;
            pendingLevel = null;
            LoadLevel(name);
            op.isDone = true;
        }

        /// <summary>A trigger contact, sent to the behaviours of both objects as the physics engine would.</summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null) return;
            // Enter, then Stay as Unity calls it while the two overlap and stay enabled.
            foreach (string message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D" })
            {
                if (!ca.enabled || !cb.enabled) return;
                if (!a.destroyed) a.SendMessage(message, cb);
                if (!b.destroyed) b.SendMessage(message, ca);
            }
        }

        /// <summary>The app goes to the background and comes back.</summary>
        public static void ApplicationPause()
        {
            foreach (bool paused in new[] { true, false })
                ForEachLive(mb => Call(mb, "OnApplicationPause", paused));
        }
    }
}
