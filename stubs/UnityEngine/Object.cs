// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour with their messages, coroutines and invokes, scenes as lists of root objects, and
// the frame loop (PlayerLoop.Step) that the host program and the tests call once per frame.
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
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }
        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clone(null, true);
            if (original is Component c)
            {
                GameObject copy = c.gameObject.Clone(null, true);
                int i = c.gameObject.components.IndexOf(c);
                return copy.components[i];
            }
            // Any other object is a shallow memberwise copy, so its reference fields are shared
            // with the original. Unity instead copies such objects through serialization.
            return (Object)original.MemberwiseClone();
        }

        public static void Destroy(Object o) { if (o) PlayerLoop.destroyQueue.Add(o); }
        public static void DestroyImmediate(Object o)
        {
            if (!o) return;
            if (o is GameObject g) g.DestroyNow();
            else if (o is Component c) c.gameObject.RemoveComponent(c);
            else o.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o is Component c ? c.gameObject : o as GameObject;
            if (g != null) g.transform.root.gameObject.scene = null;
        }
    }

    public enum Space { World, Self }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _active = true;
        // Placeholder objects hold whatever the code looks up: missing children and components are made on first lookup.
        internal bool placeholder;
        internal HashSet<string> absent;   // names a placeholder view has no child of (its code makes them, or moved them out)
        // Assets (loaded prefabs) live in no scene and get no messages.
        internal bool isAsset;
        // The scene a root object belongs to; null for DontDestroyOnLoad objects.
        internal SceneManagement.SceneData scene;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, SceneManagement.SceneManager.active, false) { }
        internal GameObject(string name, SceneManagement.SceneData sc, bool asset)
        {
            this.name = name;
            isAsset = asset;
            scene = sc;
            var t = new Transform();
            t._go = this;
            components.Add(t);
            if (!asset) PlayerLoop.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            if (was != activeInHierarchy) PlayerLoop.ActiveChanged(this, !was);
        }

        public T GetComponent<T>() { return GetComponent(typeof(T)) is T t ? t : default(T); }
        internal object GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? AddComponent(type) : null;
        }
        // Only the components the object has: placeholders make none here.
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => rc.type.IsInstanceOfType(c))) AddComponent(rc.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            components.Add(c);
            if (placeholder && isAsset) Wire(c);
            if (c is MonoBehaviour mb) PlayerLoop.Added(mb);
            return c;
        }
        // In a placeholder prefab, a script's empty inspector references (not hidden ones) point at placeholder children of their names.
        internal void Wire(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || f.IsDefined(typeof(HideInInspector), false) || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(GameObject)) f.SetValue(c, transform.Find(f.Name).gameObject);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                        f.SetValue(c, transform.Find(f.Name).gameObject.GetComponent(f.FieldType));
                }
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> list, bool inactive)
        {
            if (!inactive && !g.activeInHierarchy && !g.isAsset) return;
            foreach (var c in g.components) if (c is T t) list.Add(t);
            foreach (Transform ch in g.transform.children.ToArray()) Collect(ch.gameObject, list, inactive);
        }
        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Calls the named method on every component that has it, as Unity's SendMessage does.
        public void SendMessage(string methodName, object value = null)
        {
            // Neither this object's active state nor its parents' is checked here, and a method
            // name that no component has is passed over without a log. Unity sends no messages to
            // inactive objects, and by default it logs an error when a message has no receiver.
            foreach (var c in components.ToArray())
            {
                MethodInfo m = PlayerLoop.Message(c.GetType(), methodName);
                if (m == null || c is Behaviour b && !b.enabled) continue;
                var ps = m.GetParameters();
                // As in Unity, an exception in the receiver is logged and the sender goes on.
                try { m.Invoke(c, ps.Length == 0 ? null : new object[] { value }); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            }
        }

        public static GameObject Find(string name)
        {
            // Leading slashes are trimmed, so "/A" finds an A at any depth. In Unity, a path that
            // starts with a slash must begin at a root object.
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                GameObject g = FindIn(root, path);
                if (g != null) return g;
            }
            var sc = SceneManagement.SceneManager.active;
            if (sc == null || !sc.placeholder) return null;
            var made = new GameObject(path[0]) { placeholder = true };
            return path.Length == 1 ? made : made.transform.Find(string.Join("/", path.Skip(1))).gameObject;
        }
        static GameObject FindIn(GameObject g, string[] path)
        {
            if (!g.activeInHierarchy) return null;
            if (g.name == path[path.Length - 1] && Matches(g.transform.parent, path, path.Length - 2)) return g;
            foreach (Transform ch in g.transform.children.ToArray())
            {
                GameObject r = FindIn(ch.gameObject, path);
                if (r != null) return r;
            }
            return null;
        }
        static bool Matches(Transform t, string[] path, int i)
        {
            for (; i >= 0; i--, t = t.parent) if (t == null || t.name != path[i]) return false;
            return true;
        }

        internal void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) PlayerLoop.Removed(mb, activeInHierarchy);
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            bool active = activeInHierarchy;
            foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) if (c is MonoBehaviour mb) PlayerLoop.Removed(mb, active);
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            if (transform._parent != null) transform._parent.children.Remove(transform);
            PlayerLoop.roots.Remove(this);
        }

        // Deep copy of the hierarchy; references inside the copied hierarchy point at the copies.
        internal GameObject Clone(Transform parent, bool root)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(parent, root ? name + "(Clone)" : name, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            foreach (var c in map.Values.OfType<MonoBehaviour>().ToArray())
                if (c.gameObject.activeInHierarchy) PlayerLoop.Awaken(c);   // inactive ones wake when shown
            return copy;
        }
        GameObject CopyTree(Transform parent, string newName, Dictionary<Object, Object> map)
        {
            var g = new GameObject(newName, SceneManagement.SceneManager.active, false) { _active = _active, layer = layer, placeholder = placeholder, absent = absent };
            map[this] = g;
            map[transform] = g.transform;
            Transform t = g.transform, src = transform;
            t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
            if (parent != null) t.SetParent(parent, false);
            foreach (var c in components)
            {
                if (c is Transform) continue;
                Component cc = c.Copy();
                cc._go = g;
                g.components.Add(cc);
                map[c] = cc;
                if (cc is MonoBehaviour mb) PlayerLoop.Registered(mb);
            }
            foreach (Transform ch in src.children) ch.gameObject.CopyTree(t, ch.name, map);
            return g;
        }
        // Collections are copied too, so the copy shares none with the original; handlers are not copied.
        // A game script's hidden field holding a plain object starts as a new script's does, as Unity copies only
        // what it serializes (the Spine stand-in keeps its skeleton, which its own code builds only once).
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            Component fresh = null;
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v != null && v.GetType().IsClass && !(v is Object) && !(v is Delegate) && !(v is string) && !f.IsPublic
                        && !f.IsDefined(typeof(SerializeField), false) && c.GetType().Namespace == null
                        && v.GetType().Namespace?.StartsWith("System") != true && v.GetType().Namespace?.StartsWith("Spine") != true)
                    {
                        f.SetValue(c, f.GetValue(fresh ??= (Component)Activator.CreateInstance(c.GetType(), true)));
                        continue;
                    }
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Delegate) f.SetValue(c, null);
                    else if (v is IDictionary) f.SetValue(c, Activator.CreateInstance(v.GetType()));   // Unity serializes no dictionaries: a copy starts empty
                    else if (v is Array a) f.SetValue(c, RemapList((IList)a.Clone(), map));
                    else if (v is ICollection && v.GetType().Namespace == "System.Collections.Generic")
                        f.SetValue(c, RemapList(Activator.CreateInstance(v.GetType(), v), map));
                }
        }
        static object RemapList(object v, Dictionary<Object, Object> map)
        {
            if (v is IList l)
                for (int i = 0; i < l.Count; i++) if (l[i] is Object o && map.TryGetValue(o, out Object n)) l[i] = n;
            return v;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;
        public GameObject gameObject { get { return _go; } }
        public Transform transform { get { return _go.transform; } }
        public override string name { get { return _go.name; } set { _go.name = value; } }
        public T GetComponent<T>() { return _go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                    PlayerLoop.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    // Inspector markers: fields are copied whole on Instantiate here, so these change nothing.
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal override Component Copy() { throw new InvalidOperationException(); }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        internal Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        // A placeholder answers a child it lacks with a placeholder child named by its index.
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && children.Count <= index) MakeChild(children.Count.ToString());
            return children[index];
        }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 p = _parent == null ? Vector3.one : _parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }
        public Vector3 TransformPoint(Vector3 v)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
        }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 pos = position; Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this); else PlayerLoop.roots.Remove(gameObject);
            // A child moved out of a placeholder (as a guide lifts a button) is not made again there by Find.
            if (_parent != null && _parent.gameObject.placeholder)
                _parent.gameObject.absent = new HashSet<string>(_parent.gameObject.absent ?? new HashSet<string>()) { name };
            _parent = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) { PlayerLoop.roots.Add(gameObject); gameObject.scene = SceneManagement.SceneManager.active; }
            if (p != null && p.gameObject.isAsset != gameObject.isAsset) SetAsset(gameObject, p.gameObject.isAsset);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) PlayerLoop.ActiveChanged(gameObject, !was);
        }
        static void SetAsset(GameObject g, bool asset)
        {
            g.isAsset = asset;
            foreach (Transform ch in g.transform.children) SetAsset(ch.gameObject, asset);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetSiblingIndex(int index)
        {
            // A root object's sibling order is left unchanged here. Unity also orders root objects
            // in their scene.
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Max(0, Math.Min(index, _parent.children.Count)), this);
        }
        public void DetachChildren() { foreach (Transform ch in children.ToArray()) ch.SetParent(null, true); }

        public Transform FindChild(string n) { return Find(n); }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => c.name == part);
                if (next == null)
                {
                    if (!t.gameObject.placeholder || t.gameObject.absent?.Contains(part) == true) return null;
                    next = t.MakeChild(part);
                }
                t = next;
            }
            return t;
        }
        Transform MakeChild(string childName)
        {
            var g = new GameObject(childName, null, gameObject.isAsset) { placeholder = true };
            PlayerLoop.roots.Remove(g);
            g.transform._parent = this;
            children.Add(g.transform);
            return g.transform;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<Invocation> invokes = new List<Invocation>();

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            c.coroutines = new List<Coroutine>();
            c.invokes = new List<Invocation>();
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = PlayerLoop.Message(GetType(), methodName);
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Start(e, methodName);
        }
        /// <summary>
        /// The coroutine is registered and run to its first yield even if the object is inactive.
        /// Unity logs an error and does not start a coroutine on an inactive object.
        /// </summary>
        Coroutine Start(IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = this, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            PlayerLoop.Advance(co);
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines.Where(c => c.method == methodName).ToArray()) StopCoroutine(c); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) StopCoroutine(c); }

        public void Invoke(string methodName, float time) { invokes.Add(new Invocation { method = methodName, at = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }

    internal class Invocation
    {
        internal string method;
        internal float at, repeat;
    }

    // The player loop: one call of Step is one frame.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Action> frameStart = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        public const float FrameTime = 1f / 30f;

        internal static void AtFrameStart(Action a) { frameStart.Add(a); }
        // The root objects of the loaded scenes, for the host program.
        public static GameObject[] Roots() { return roots.ToArray(); }

        internal static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return messages[(type, name)] = m;
        }

        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Registered(MonoBehaviour mb) { behaviours.Add(mb); }
        internal static void Added(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Awaken(mb);
        }
        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
        }
        internal static void Removed(MonoBehaviour mb, bool active)
        {
            if (active && mb.enabled && mb.awoken) Send(mb, "OnDisable");
            if (mb.awoken) Send(mb, "OnDestroy");
            mb.StopAllCoroutines();
            mb.invokes.Clear();
            behaviours.Remove(mb);
        }
        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (var mb in g.GetComponentsInChildren<MonoBehaviour>(true).ToArray())
            {
                if (!mb.gameObject.activeInHierarchy == nowActive) continue;
                if (nowActive) Awaken(mb);
                else
                {
                    if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        public static void Step()
        {
            Time.Advance(FrameTime);
            foreach (var a in frameStart.ToArray()) { frameStart.Remove(a); a(); }
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && mb.awoken && Live(mb))
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            // FixedUpdate runs exactly once per Step, just before Update. In Unity, FixedUpdate
            // runs on its own fixed timestep, so it can run zero or several times in one frame.
            foreach (string msg in new[] { "FixedUpdate", "Update" })
                foreach (var mb in behaviours.ToArray()) if (mb.started && Live(mb)) Send(mb, msg);
            foreach (var mb in behaviours.ToArray())
            {
                foreach (var inv in mb.invokes.ToArray())
                {
                    if (inv.at > Time.time || !mb.gameObject.activeInHierarchy) continue;
                    if (inv.repeat < 0) mb.invokes.Remove(inv); else inv.at += Math.Max(inv.repeat, FrameTime);
                    Send(mb, inv.method);
                }
                foreach (var co in mb.coroutines.ToArray()) if (!(co.waitingFor is WaitForEndOfFrame)) Advance(co);
            }
            foreach (var mb in behaviours.ToArray()) if (mb.started && Live(mb)) Send(mb, "LateUpdate");
            foreach (var mb in behaviours.ToArray())
                foreach (var co in mb.coroutines.ToArray()) if (co.waitingFor is WaitForEndOfFrame) Advance(co);
            foreach (var o in destroyQueue.ToArray())
            {
                destroyQueue.Remove(o);
                Object.DestroyImmediate(o);
            }
        }

        // Runs a coroutine on until it yields something that is not ready yet.
        internal static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                if (!Ready(co)) return;
                co.waitingFor = null;
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogError(ex); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.waitingFor = y ?? co;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }
        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case null: return true;
                case Coroutine c when c == co: return Time.frameCount > co.yieldFrame;
                case WaitForEndOfFrame _: return true;
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-4f;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                case WWW w: return w.isDone;
                default: return Time.frameCount > co.yieldFrame;
            }
        }
    }
}
