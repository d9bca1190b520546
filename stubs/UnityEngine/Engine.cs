// Stand-in for the Unity engine's player loop: object registry, messages by name, Invoke, coroutines, Instantiate, Destroy,
// scene loading and contacts. EngineHost is the host-facing side (not Unity's API): the play host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class Pending { public MonoBehaviour owner; public string method; public double time; public float repeat; }
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int building;
        internal static string sceneName = "";

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToArray(); }
        static bool CanActivate(Behaviour b) { return building == 0 && !b.transform.root.gameObject.isAsset && b.owner.activeInHierarchy; }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name)
        {
            (Type, string) key = (type, name);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }
        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(m.IsStatic ? null : mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }
        // A message as Unity sends it: a Start that returns IEnumerator runs as a coroutine.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            if (Find(mb.GetType(), name) == null) return false;
            object r = CallByName(mb, name, arg);
            if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e);
            return true;
        }
        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) yield return mb;
        }
        internal static void SendToObject(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Send(mb, name, arg);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Send(mb, "OnEnable");
        }
        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && CanActivate(mb)) Activate(mb);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !CanActivate(b)) return;
            if (b.enabled) Activate(mb); else Send(mb, "OnDisable");
        }
        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform c in go.transform.children.ToArray()) all.AddRange(Tree(c.gameObject));
            return all;
        }
        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeFlag == value) return;
            List<GameObject> tree = Tree(go);
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            go.activeFlag = value;
            Changed(tree, before);
        }
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (wasActive != go.activeInHierarchy) Changed(Tree(go), Tree(go).Select(g => wasActive).ToArray());
        }
        static void Changed(List<GameObject> tree, bool[] before)
        {
            if (building > 0) return;
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject g = tree[i];
                if (g.transform.root.gameObject.isAsset || before[i] == g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        if (g.activeInHierarchy) Activate(mb);
                        else if (mb.enabled) Send(mb, "OnDisable");
                    }
            }
        }

        // ---- scenes ----
        internal static void Build(Action builder)
        {
            building++;
            try { builder(); }
            finally { building--; }
            if (building == 0)
                foreach (GameObject go in Live())
                    if (go.activeInHierarchy)
                        foreach (Component c in go.components.ToArray())
                            if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) Activate(mb);
        }
        internal static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action builder)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); return; }
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
            sceneName = name;
            Build(builder);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t) { pendingDestroy.Add(new KeyValuePair<Object, double>(o, Time.clock + t)); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && active && mb.enabled && mb.awoken) Send(mb, "OnDisable");
                    if (c is MonoBehaviour mb2 && mb2.awoken) Send(mb2, "OnDestroy");
                    c.destroyed = true;
                }
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken && c.owner.activeInHierarchy)
                {
                    if (mb.enabled) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- Invoke and coroutines, in scaled game time ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Pending { owner = mb, method = method, time = Time.clock + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(p => p.owner == mb && (method == null || p.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Any(p => p.owner == mb && p.method == method); }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == mb && which(c)).ToArray()) { co.done = true; coroutines.Remove(co); }
        }
        static bool Waiting(object y)
        {
            switch (y)
            {
                case WaitForSeconds w: return !Time.Reached(w.until);
                case Coroutine c: return !c.done;
                case AsyncOperation a: return !a.isDone;
                default: return false;
            }
        }
        static readonly object nextFrame = new object();
        static void Resume(Coroutine co)
        {
            if (co.done) return;
            bool alive = co.owner != null && co.owner.owner.activeInHierarchy;
            if (alive && co.waiting != null && Waiting(co.waiting)) return;
            co.waiting = null;
            while (alive)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!more) { co.stack.Pop(); if (co.stack.Count == 0) break; continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.clock + w.seconds;
                co.waiting = y ?? nextFrame;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // ---- Instantiate: the whole hierarchy, inner references pointed at their copies ----
        internal static Object Clone(Object original, Transform parent, bool place = false, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (place) { copy.transform.position = pos; copy.transform.rotation = rot; }
            }
            finally { building--; }
            if (building == 0 && copy.activeInHierarchy)
                foreach (GameObject g in Tree(copy))
                    if (g.activeInHierarchy)
                        foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) Activate(mb);
            return map[original];
        }
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag; copy.layer = source.layer; copy.activeFlag = source.activeFlag;
            if (source.transform is RectTransform) copy.transform.BecomeRect();
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            map[st] = ct;
            if (st is RectTransform sr) CopyFields(sr, ct, map);
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.Attach(copy);
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            foreach (Transform child in st.children.ToArray())
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(ct, false);
            }
            return copy;
        }
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour && from.GetType().Assembly != typeof(Engine).Assembly;
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
            for (Type t = from.GetType(); t != null && !engineBases.Contains(t) && t != typeof(Behaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (v is Array a && !t.GetElementType().IsPrimitive)
            {
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (v is Array p) return p.Clone();
            if (v is IList list && t.IsGenericType)
            {
                IList c = (IList)Activator.CreateInstance(t);
                foreach (object e in list) c.Add(CopyValue(e, map));
                return c;
            }
            // Any other value is assigned as it is. A plain class, dictionary or list-free
            // collection field therefore ends up as the same instance in the original and the
            // copy. Unity deep-copies serializable class fields and leaves types it cannot
            // serialize at their defaults.
            return v;
        }

        // ---- the frame ----
        internal static void Step()
        {
            // Every frame here lasts exactly fixedDeltaTime scaled by timeScale. In Unity,
            // deltaTime is the measured real frame time, so it varies from frame to frame. For
            // example, with fixedDeltaTime 0.02 and timeScale 0.5, each Step advances the clock by
            // 0.01.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.clock += Time.deltaTime;
            MonoBehaviour[] running = Running().ToArray();
            foreach (MonoBehaviour mb in running)
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            // A renderer counts as visible as soon as it is enabled, with no camera or view test,
            // unlike Unity. It leaves the visible set only when it is destroyed, disabled or its
            // object goes inactive.
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
                if (r.enabled && visible.Add(r)) SendToObject(r.gameObject, "OnBecameVisible", null);
            foreach (Renderer r in visible.ToArray())
                if (r == null || !r.enabled || !r.gameObject.activeInHierarchy)
                {
                    visible.Remove(r);
                    if (r != null) SendToObject(r.gameObject, "OnBecameInvisible", null);
                }
            if (Time.timeScale > 0f)
            {
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                // Exactly one FixedUpdate pass and one physics step run per frame, as long as
                // timeScale is above 0. Unity runs as many fixed steps as the elapsed time calls
                // for, which can be zero or several in one frame.
                foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled && !mb.destroyed) Send(mb, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }
            foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled && !mb.destroyed && mb.started) Send(mb, "Update");
            foreach (Pending p in invokes.ToArray())
            {
                if (!invokes.Contains(p) || !Time.Reached(p.time)) continue;
                if (p.owner == null) { invokes.Remove(p); continue; }
                if (!p.owner.owner.activeInHierarchy) continue;
                if (p.repeat < 0f) invokes.Remove(p); else p.time += Mathf.Max(p.repeat, Time.fixedDeltaTime);
                CallByName(p.owner, p.method, null);
            }
            foreach (Coroutine co in coroutines.ToArray()) if (!co.done) Resume(co);
            foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled && !mb.destroyed && mb.started) Send(mb, "LateUpdate");
            // The two render messages are sent back to back with nothing drawn between them,
            // unlike Unity, where the camera renders the scene between OnPreRender and
            // OnPostRender.
            foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            {
                SendToObject(cam.gameObject, "OnPreRender", null);
                SendToObject(cam.gameObject, "OnPostRender", null);
            }
            foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled && !mb.destroyed) Send(mb, "OnGUI");
            GUI.clickedLabel = null;
            Input.EndFrame();
            // Scheduled destroys take effect only at the very end of the frame, after OnGUI and
            // the render messages. In Unity, destruction happens after the Update loop but before
            // rendering.
            foreach (KeyValuePair<Object, double> d in pendingDestroy.ToArray())
                if (Time.Reached(d.Value)) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            // A scene loads over a few frames: its progress rises to 0.9, then it is loaded and done.
            if (nextScene != null && nextOp.progress < 0.9f) nextOp.progress = Mathf.Min(0.9f, nextOp.progress + 0.1f);
            else if (nextScene != null) { string s = nextScene; nextScene = null; LoadScene(s); nextOp.isDone = true; nextOp.progress = 1f; }
        }
        internal static string nextScene;
        internal static AsyncOperation nextOp;

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); visible.Clear();
            scenes.Clear(); prefabs.Clear(); nextScene = null; sceneName = "";
        }
    }

    // The host's side of the engine (not Unity's API): the play host and the tests drive the game through it.
    public static class EngineHost
    {
        public static string ResourcesRoot = "Assets/Resources";
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.file = value; PlayerPrefs.Load(); } }
        public static bool QuitRequested { get { return Application.quitRequested; } }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.isAsset = true;
            Engine.prefabs[path] = prefab;
        }
        public static void LoadScene(string name) { Engine.LoadScene(name); }
        // Every object of the loaded scenes, active or not (the host's `show` and `call` look them up by name).
        public static GameObject[] Objects { get { return Engine.Live().ToArray(); } }
        public static void Step() { Engine.Step(); }
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Step();
        }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void PressKey(KeyCode key) { Input.down.Add(Input.NameOf(key.ToString())); }
        public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }
        public static void SetMouseButton(int button, bool held)
        {
            if (held && !Input.mouse.Contains(button)) Input.mouseDown.Add(button);
            if (held) Input.mouse.Add(button); else Input.mouse.Remove(button);
        }
        // Fingers held on the screen; the first moves the mouse and holds its button, as in Unity.
        public static void SetTouches(Touch[] touches)
        {
            Input.touches = touches ?? new Touch[0];
            if (Input.touches.Length > 0) Input.mousePosition = Input.touches[0].position;
            SetMouseButton(0, Input.touches.Length > 0);
        }
        public static Vector3 Acceleration { get { return Input.acceleration; } set { Input.acceleration = value; } }
        public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }
        public static void ClickGUI(string label) { GUI.clickedLabel = label; }

        // Stands in for contact detection: a trigger collider on either side gets OnTriggerEnter/Exit, otherwise both get
        // OnCollisionEnter/Exit with the other object and the relative velocity. None where a side has no enabled collider:
        // that side is returned.
        public static GameObject Contact(GameObject a, GameObject b, bool enter, Vector3 relativeVelocity)
        {
            Collider ca = a.GetComponents<Collider>().FirstOrDefault(c => c.enabled), cb = b.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            if (ca == null || cb == null) return ca == null ? a : b;
            if (ca.isTrigger || cb.isTrigger)
            {
                Engine.SendToObject(a, enter ? "OnTriggerEnter" : "OnTriggerExit", cb);
                Engine.SendToObject(b, enter ? "OnTriggerEnter" : "OnTriggerExit", ca);
                return null;
            }
            Engine.SendToObject(a, enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(b, cb, relativeVelocity));
            Engine.SendToObject(b, enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(a, ca, relativeVelocity));
            return null;
        }

        // Everything back to a fresh start: for the tests, which share the engine's global state.
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.file = null;
            PlayerPrefs.DeleteAll();
            Application.quitRequested = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Screen.width = 1280; Screen.height = 720;
            QualitySettings.Reset(); RenderSettings.Reset(); AudioListener.Reset();
        }
    }
}
