// Stand-in for the Unity engine (UnityEngine): not the engine, a plain host that lets the game's
// scripts run. Objects live in one scene; the host calls Engine.RunFrame to run one frame
// (Start, Update, coroutines, LateUpdate) and Engine.Reset to empty the scene and restart the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && b.Runs()) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in live) if (b.started && b.Runs()) Call(b, "Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
                if (c.stepFrame != Time.frameCount && c.Ready()) c.Step();
            }
            foreach (MonoBehaviour b in live) if (b.started && b.Runs()) Call(b, "LateUpdate");
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Object.DestroyImmediate(go);
            routines.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components) if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + "/" + name + "/" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return null; }
        }
    }

    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Clones a GameObject with its children and components; references inside the clone to
        /// objects of the original point at the clone's own objects.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = ((GameObject)original).CloneTree(null, map);
            foreach (Object o in map.Values) if (o is Component c) Remap(c, map);
            clone.name = original.name + "(Clone)";
            clone.WakeTree();
            return clone;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys at once, unlike Unity, which defers destruction until after the current frame's
        /// update loop. Here the object is already gone, and compares equal to null, by the next
        /// line.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.Drop();
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which keeps the object alive across scene loads. This
        /// host has no scene loading, and Engine.Reset destroys such objects as well.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AttachComponent(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is sent when activation changes. Deactivating
        /// also does not stop coroutines at once: RunFrame drops them only if the object is still
        /// inactive when their turn comes.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) WakeTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            // Only Awake is called, unlike Unity, which also sends OnEnable to an enabled
            // behaviour on an active object.
            if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        void AttachComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name);
            clone.active = active;
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.parent = parent;
            for (int i = 1; i < components.Count; i++)
            {
                Component copy = components[i].CloneFor(clone);
                clone.components.Add(copy);
                map[components[i]] = copy;
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneTree(clone.transform, map);
            return clone;
        }

        internal void WakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour b) b.Wake();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.WakeTree();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray()) c.Drop();
            destroyed = true;
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(transform, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components) if (c is T found) list.Add(found);
            foreach (Transform child in t.children) Collect(child, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method on each component of this GameObject that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                object[] args = value == null ? new object[0] : new[] { value };
                if (c is MonoBehaviour && (Engine.Find(c.GetType(), methodName, args.Length) != null))
                {
                    Engine.Call(c, methodName, args);
                    received = true;
                }
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
        }

        internal Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour b) b.awoken = b.started = false;
            return copy;
        }

        internal virtual void Drop() { destroyed = true; }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            // localPosition is left unchanged, unlike Unity, where assigning parent keeps the
            // world position and recomputes localPosition from it.
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Matches only a direct child's exact name, unlike Unity's Transform.Find, for which
        /// FindChild was an alias, which also accepts a slash-separated path.
        /// </summary>
        public Transform FindChild(string childName)
        {
            foreach (Transform t in children) if (t.name == childName) return t;
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal bool Runs() { return enabled && !destroyed && gameObject.activeInHierarchy; }

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        internal override void Drop()
        {
            if (!destroyed && awoken) Engine.Call(this, "OnDestroy");
            base.Drop();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object is inactive!", this);
                return null;
            }
            var c = new Coroutine { owner = this, body = routine };
            Engine.routines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            var routine = (IEnumerator)Engine.Find(GetType(), methodName, args.Length).Invoke(this, args);
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.routines) if (c.owner == this && c.body == routine) c.done = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.routines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string methodName;
        internal bool done;
        internal int stepFrame;
        object waitFor;
        float resumeAt;

        internal bool Ready()
        {
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitFor is Coroutine c) return c.done;
            if (waitFor is CustomYieldInstruction y) return !y.keepWaiting;
            return true;
        }

        internal void Step()
        {
            stepFrame = Time.frameCount;
            bool more;
            try { more = body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (!more) { done = true; return; }
            waitFor = body.Current;
            if (waitFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}
