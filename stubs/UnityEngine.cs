// Stand-in for Unity's engine (UnityEngine): objects, components, the transform hierarchy, messages,
// coroutines and the frame loop, kept to what the scripts and the host call. Engine is not Unity's:
// it is the host's handle on the loop (scenes, frames, prefabs), the part Unity's player runs itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent never adds it here. Unity adds the
        /// required component together with the one that declares it.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public enum Space { World, Self }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject can be queued here, since the cast fails for a component. Unity's
        /// Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.destroyQueue.Add((GameObject)obj); }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Live().Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        // Copies the tree and the serialized fields (public or [SerializeField]) of its components,
        // pointing references inside the tree at the copies, as Unity does.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            object value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value);
                        }
                    }
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            if (!Engine.loading && clone.activeSelf)
            {
                Engine.Wake(clone);
            }
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.activeSelf = original.activeSelf;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(clone.transform, false);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!inScene || Engine.loading)
            {
                return;
            }
            if (!wasActive && activeInHierarchy)
            {
                Engine.Wake(this);
            }
            if (wasActive && !activeInHierarchy)
            {
                // Going inactive stops the tree's coroutines but sends no OnDisable. Unity sends
                // OnDisable to each enabled behaviour that becomes inactive.
                Engine.StopCoroutines(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene && !Engine.loading && activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponentInChildren(Type type)
        {
            return Engine.Tree(this).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Matches an object's own name only. Unity's GameObject.Find also accepts a path with
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// A tag that no active object carries gives null here, and an empty array in the method
        /// below. Unity throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Scaled(localPosition, parent.lossyScale, false); }
            set { localPosition = parent == null ? value : Scaled(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale, true); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

        Vector3 lossyScale { get { return parent == null ? localScale : Scaled(localScale, parent.lossyScale, false); } }

        static Vector3 Scaled(Vector3 v, Vector3 scale, bool divide)
        {
            return divide ? new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z) : new Vector3(v.x * scale.x, v.y * scale.y, v.z * scale.z);
        }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parentTransform = newParent;
            if (newParent == null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
            foreach (GameObject g in Engine.Tree(gameObject))
            {
                g.inScene = newParent == null || newParent.gameObject.inScene;
            }
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * Quaternion.Euler(eulers);
            }
            else
            {
                rotation = Quaternion.Euler(eulers) * rotation;
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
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
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, so time is frame / 60 and 120 frames make 2 s.
        /// Unity measures the real time between frames.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get { return (float)(Engine.frame / 60.0); } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive); }
        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (maxInclusive - minInclusive); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    // Kept between runs, as Unity keeps them: a line "key<TAB>int|string<TAB>value" each, in PlayerPrefs.txt in
    // the directory the program runs in, read at first use and written when a value changes.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        internal static readonly Dictionary<string, object> values = Load();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (System.IO.File.Exists(File))
            {
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    string[] parts = line.Split('\t', 3);
                    loaded[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
                }
            }
            return loaded;
        }

        static void Save()
        {
            System.IO.File.WriteAllLines(File, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
        }
    }

    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static string pendingScene;
        internal static bool loading;
        internal static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // A prefab: an object kept outside the scene, copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            roots.Remove(prefab);
            prefab.inScene = false;
            return prefab;
        }

        public static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        public static IEnumerable<GameObject> All() { return roots.ToArray().SelectMany(Tree); }
        internal static IEnumerable<GameObject> Active() { return All().Where(g => g.activeInHierarchy); }
        internal static IEnumerable<Component> Live() { return Active().SelectMany(g => g.components).Where(Running); }

        internal static bool Running(Component c)
        {
            return !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        public static void Load(string sceneName)
        {
            pendingScene = null;
            foreach (GameObject root in roots.ToArray())
            {
                Remove(root);
            }
            Physics2D.ignored.Clear();
            loading = true;
            scenes[sceneName]();
            loading = false;
            Console.WriteLine("Scene loaded: " + sceneName);
            foreach (GameObject root in roots.ToArray())
            {
                if (root.activeSelf)
                {
                    Wake(root);
                }
            }
        }

        // One frame: Start for new behaviours, FixedUpdate and the rigidbodies' step, Update, then
        // coroutines, and at the end of the frame Destroy and a scene load take effect.
        public static void Step()
        {
            frame++;
            Component[] live = Live().ToArray();
            foreach (Component c in live.Where(Running))
            {
                StartOnce(c);
                // FixedUpdate runs exactly once per frame here, before Update. Unity runs it zero
                // or more times a frame on its own fixed time step.
                Send(c, "FixedUpdate");
            }
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>().Where(Running))
            {
                body.transform.position = body.transform.position + (Vector3)body.velocity * Time.deltaTime;
            }
            foreach (Component c in live.Where(Running))
            {
                StartOnce(c);
                Send(c, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && frame > r.frame && Time.time + 1e-4f >= r.until)
                {
                    Advance(r);
                }
            }
            foreach (GameObject g in destroyQueue.ToArray())
            {
                Remove(g);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        static void StartOnce(Component c)
        {
            if (!c.started)
            {
                c.started = true;
                Send(c, "Start");
            }
        }

        internal static void Wake(GameObject root)
        {
            foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    Wake(c);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!(c is Behaviour b) || b.enabled)
            {
                Send(c, "OnEnable");
            }
        }

        internal static void Remove(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            // Neither a destroyed object nor the objects of an unloaded scene get OnDisable or
            // OnDestroy here. Unity sends both.
            StopCoroutines(root);
            foreach (GameObject g in Tree(root))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            if (root.transform.parent != null)
            {
                root.transform.parent.children.Remove(root.transform);
            }
            roots.Remove(root);
        }

        // Calls a message method, public or private, printing an exception as Unity's console does.
        internal static void Send(Component c, string message, object argument = null)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(c, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, type.Name + "." + message);
            }
        }

        public static void Report(Exception e, string where)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutines(GameObject root)
        {
            HashSet<GameObject> tree = new HashSet<GameObject>(Tree(root));
            routines.RemoveAll(r => tree.Contains(r.owner.gameObject));
        }

        static void Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e, r.owner.GetType().Name + " coroutine");
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }
}
