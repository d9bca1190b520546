// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Plain C#: the frame loop and the messages live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity-style object model in which a GameObject keeps its own component list, starting with
    /// its Transform, and registers itself with Engine when it is built. Activation, destruction,
    /// cloning, invokes, messages and coroutines are passed on to Engine. The destroyed flag makes
    /// an object compare equal to null and drops it out of component and find queries.
    /// </summary>
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return instanceId; }
        /// <summary>
        /// This stub uses the short type name, unlike Unity, which prints the full one, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, null, true, position, rotation);
        }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, null, true, position, rotation);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            Array typed = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
            return (Object[])typed;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, isAsset, activeFlag = true;
        internal Transform ownTransform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            ownTransform = types.Any(t => t == typeof(RectTransform)) ? new RectTransform() : new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Engine.Register(this);
            foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) { Engine.SetActive(this, value); }
        /// <summary>
        /// An undefined tag simply compares unequal in this stub, whereas Unity reports an error
        /// for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(ownTransform is RectTransform)) ownTransform.BecomeRect();
            if (typeof(Transform).IsAssignableFrom(type)) return ownTransform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, type, includeInactive, found);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Engine.Send(mb, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.Live().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
                {
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal virtual void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public bool CompareTag(string t) { return owner.tag == t; }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return owner.GetComponentInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
        public void SendMessage(string method) { owner.SendMessage(method); }
        public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
        public void SendMessage(string method, object value, SendMessageOptions options) { owner.SendMessage(method, value, options); }
        public void SendMessage(string method, SendMessageOptions options) { owner.SendMessage(method, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag != value) { enabledFlag = value; Engine.EnabledChanged(this); } }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && owner != null && owner.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1f); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Engine.AddInvoke(this, method, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }
        public bool IsInvoking(string method) { return Engine.IsInvoking(this, method); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            object r = Engine.CallByName(this, method, value);
            return r is IEnumerator e ? StartCoroutine(e) : null;
        }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        /// <summary>
        /// This stub stops any coroutine whose iterator class name contains "&lt;method&gt;", even
        /// one started with an IEnumerator. Unity stops by name only the coroutines that were
        /// started by name.
        /// </summary>
        public void StopCoroutine(string method) { Engine.StopCoroutines(this, c => c.routine.GetType().Name.Contains("<" + method + ">")); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
    }
}
