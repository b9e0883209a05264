// Stand-in for the Unity engine core: objects, components, transforms, Instantiate/Destroy, Resources, scenes, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objName; }
        internal virtual void SetName(string value) { objName = value; }

        // True for a null reference or a destroyed object (Unity's "fake null").
        internal static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        internal Object CloneRaw() { return (Object)MemberwiseClone(); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = Dead(a), bn = Dead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        { return World.Instantiate(original, parent, false, default(Vector3)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        { return World.Instantiate(original, parent, true, position); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { if (!Dead(obj)) World.pendingDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (Dead(g)) return;
            if (g.tr.parentT != null) { Console.Error.WriteLine("DontDestroyOnLoad only works for root GameObjects: " + g.name); return; }
            g.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in World.roots.ToArray())
            {
                T found = World.FirstInChildren<T>(root, false);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public Transform transform { get { return go.tr; } }
        public GameObject gameObject { get { return go; } }
        internal override string GetName() { return go.name; }
        internal override void SetName(string value) { go.name = value; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        // Called on a fresh copy made by Instantiate, so that the copy owns its mutable state.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int resumeFrame;
        internal Coroutine waitFor;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 local, euler, scale = new Vector3(1, 1, 1);

        /// <summary>
        /// World position is the parent's world position plus localPosition, so parent rotation and
        /// scale are ignored in this stub, unlike Unity, where both transform the local offset.
        /// </summary>
        public Vector3 position
        {
            get { return parentT == null ? local : Vector3.Add(parentT.position, local); }
            set { local = parentT == null ? value : Vector3.Sub(value, parentT.position); }
        }
        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Transform parent { get { return parentT; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // Relative path of child names; inactive children included.
        public Transform Find(string n)
        {
            GameObject g = World.Walk(this, n.Split('/'), 0, false);
            return g == null ? null : g.tr;
        }
        /// <summary>
        /// Only adds to stored Euler angles that no public member exposes, whereas Unity turns the
        /// object in local space and changes its rotation.
        /// </summary>
        public void Rotate(Vector3 eulers) { euler = Vector3.Add(euler, eulers); }
        public void SetParent(Transform p) { World.SetParent(this, p, true); }
        /// <summary>
        /// The rotation argument is ignored and the stored angles are reset to zero; Unity applies
        /// the given rotation.
        /// </summary>
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; euler = default(Vector3); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
            {
                if (!World.roots.Remove(go)) return;
                World.roots.Insert(Math.Max(0, Math.Min(index, World.roots.Count)), go);
            }
            else
            {
                parentT.children.Remove(this);
                parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
            }
        }
    }

    // Every GameObject's transform is a RectTransform; anchoredPosition is the local x/y, rect is sizeDelta.
    public sealed class RectTransform : Transform
    {
        internal Vector2 size = new Vector2(100, 100);
        public Rect rect { get { return new Rect(size.x, size.y); } }
        public Vector2 anchoredPosition
        {
            get { return new Vector2(local.x, local.y); }
            set { local = new Vector3(value.x, value.y, local.z); }
        }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }
    }

    public struct Rect
    {
        float w, h;
        internal Rect(float width, float height) { w = width; h = height; }
        public float width { get { return w; } }
        public float height { get { return h; } }
    }

    public sealed class GameObject : Object
    {
        internal RectTransform tr;
        internal List<Component> comps = new List<Component>();
        internal bool activeFlag = true, isTemplate, keepOnLoad;
        string tagValue = "Untagged";

        // A new root of the scene.
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            tr = new RectTransform { go = this, awoken = true, started = true };
            comps.Add(tr);
            if (sceneRoot) World.roots.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag { get { return tagValue; } set { tagValue = value; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return !destroyed && activeFlag && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            if (value) World.WakeTree(this); else World.StopInactiveCoroutines();
        }

        internal GameObject Root { get { Transform t = tr; while (t.parentT != null) t = t.parentT; return t.go; } }
        internal bool InScene { get { return !destroyed && !Root.isTemplate; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return tr;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            comps.Add(c);
            World.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        internal Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in comps) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return World.FirstInChildren<T>(this, false); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy) World.CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        // Active objects only. A plain name is searched depth-first over the roots; "A/B/C" starts at a root named A.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject root in World.roots.ToArray())
                {
                    GameObject g = World.FindActive(root, name);
                    if (g != null) return g;
                }
                return null;
            }
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in World.roots.ToArray())
            {
                if (!root.activeFlag || root.name != parts[0]) continue;
                GameObject g = World.Walk(root.tr, parts, 1, true);
                if (g != null) return g;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined simply finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject root in World.roots.ToArray()) World.CollectTagged(root, tag, list);
            return list.ToArray();
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // "Prefabs/X" gives the host's template; any other path a blank Sprite or AudioClip named after it.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (path.StartsWith("Prefabs/") && (t == null || t == typeof(Object) || t == typeof(GameObject)))
                return World.Prefab(path.Substring("Prefabs/".Length));
            if (t == null || t == typeof(Object)) t = path.StartsWith("Sound/") ? typeof(AudioClip) : typeof(Sprite);
            // A path naming no real asset still gives a new blank Sprite or AudioClip, cached per
            // type and path, where Unity returns null. Any type other than these two gives null.
            if (t != typeof(Sprite) && t != typeof(AudioClip)) return null;
            string key = t.Name + ":" + path;
            if (!World.assets.TryGetValue(key, out Object asset))
            {
                asset = t == typeof(Sprite) ? new Sprite() : new AudioClip();
                asset.name = path;
                World.assets[key] = asset;
            }
            return asset;
        }
    }

    // The engine's state and its frame loop (driven by EngineHost).
    internal static class World
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static List<Component> deferred;   // non-null while a builder runs
        internal static string pendingScene, currentScene;
        internal static double now;
        internal static int frame;
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const double Eps = 1e-5;

        internal static void Reset()
        {
            foreach (GameObject g in roots) MarkDestroyed(g);
            foreach (GameObject g in prefabs.Values) if ((object)g != null) MarkDestroyed(g);
            roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); tweens.Clear();
            prefabs.Clear(); assets.Clear(); errors.Clear();
            deferred = null; pendingScene = null; currentScene = null; now = 0; frame = 0;
            PlayerPrefs.Drop();
            Random.InitState(Environment.TickCount);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // ---- lifecycle ----
        internal static void Added(Component c) { if (deferred != null) deferred.Add(c); else TryWake(c); }

        internal static void TryWake(Component c)
        {
            if (c.awoken || c.destroyed || !c.go.InScene || !c.go.activeInHierarchy) return;
            if (deferred != null) { if (!deferred.Contains(c)) deferred.Add(c); return; }
            c.awoken = true;
            FillFields(c);
            Send(c, "Awake");
        }

        internal static void WakeTree(GameObject g)
        {
            if (!g.activeInHierarchy || !g.InScene) return;
            foreach (Component c in g.comps.ToArray()) TryWake(c);
            foreach (Transform child in g.tr.children.ToArray()) WakeTree(child.go);
        }

        // Runs a host builder with inspector filling and Awake held back until it returns.
        internal static void RunDeferred(Action build)
        {
            List<Component> outer = deferred, mine = new List<Component>();
            deferred = mine;
            try { build(); }
            finally { deferred = outer; }
            foreach (Component c in mine) TryWake(c);
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            messages[(type, name)] = m;
            return m;
        }

        static void Send(Component c, string name)
        {
            MethodInfo m = Message(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (Exception e) { Report(e); }
        }

        // Inspector references: a null public field of a Unity object type gets the descendant named like the
        // field (case ignored), else a new child named after the field carrying that component.
        static void FillFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type ft = f.FieldType;
                bool isGo = ft == typeof(GameObject);
                if (!isGo && !typeof(Component).IsAssignableFrom(ft)) continue;
                // Unity does no such filling: an unassigned public field stays null when Awake
                // runs, while here it is found or created.
                if (f.GetValue(c) != null) continue;
                GameObject target = FindDescendant(c.go, f.Name);
                if (target == null)
                {
                    if (ft.IsAbstract && !typeof(Transform).IsAssignableFrom(ft)) continue;
                    target = new GameObject(f.Name, false);
                    SetParent(target.tr, c.go.tr, false);
                    if (ft == typeof(UI.Button))
                    {
                        var label = new GameObject("Text", false);
                        SetParent(label.tr, target.tr, false);
                        label.AddComponent(typeof(UI.Text));
                    }
                }
                object value;
                if (isGo) value = target;
                else if (typeof(Transform).IsAssignableFrom(ft)) value = target.tr;
                else value = target.GetComponent(ft) ?? (ft.IsAbstract ? null : target.AddComponent(ft));
                if (value != null) f.SetValue(c, value);
            }
        }

        static GameObject FindDescendant(GameObject g, string name)
        {
            foreach (Transform child in g.tr.children)
            {
                if (string.Equals(child.go.name, name, StringComparison.OrdinalIgnoreCase)) return child.go;
                GameObject r = FindDescendant(child.go, name);
                if (r != null) return r;
            }
            return null;
        }

        // ---- tree ----
        internal static void SetParent(Transform t, Transform p, bool keepWorld)
        {
            for (Transform a = p; a != null; a = a.parentT) if (ReferenceEquals(a, t)) return;
            Vector3 world = t.position;
            if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(t.go);
            t.parentT = p;
            if (p != null) p.children.Add(t);
            else { t.go.isTemplate = false; roots.Add(t.go); }
            if (keepWorld) t.position = world;
            WakeTree(t.go);
        }

        internal static GameObject Walk(Transform t, string[] parts, int i, bool activeOnly)
        {
            if (i == parts.Length) return t.go;
            foreach (Transform child in t.children)
            {
                if (child.go.name != parts[i] || (activeOnly && !child.go.activeFlag)) continue;
                GameObject r = Walk(child, parts, i + 1, activeOnly);
                if (r != null) return r;
            }
            return null;
        }

        internal static GameObject FindActive(GameObject g, string name)
        {
            if (!g.activeFlag) return null;
            if (g.name == name) return g;
            foreach (Transform child in g.tr.children)
            {
                GameObject r = FindActive(child.go, name);
                if (r != null) return r;
            }
            return null;
        }

        internal static T FirstInChildren<T>(GameObject g, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return default(T);
            T c = g.GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in g.tr.children)
            {
                T r = FirstInChildren<T>(child.go, includeInactive);
                if (r != null) return r;
            }
            return default(T);
        }

        internal static void CollectInChildren<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeFlag) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform child in g.tr.children) CollectInChildren(child.go, includeInactive, list);
        }

        internal static void CollectTagged(GameObject g, string tag, List<GameObject> list)
        {
            if (!g.activeFlag) return;
            if (g.tag == tag) list.Add(g);
            foreach (Transform child in g.tr.children) CollectTagged(child.go, tag, list);
        }

        static void CollectBehaviours(GameObject g, List<MonoBehaviour> list)
        {
            if (!g.activeFlag) return;
            foreach (Component c in g.comps) if (c is MonoBehaviour mb && c.awoken && !c.destroyed) list.Add(mb);
            foreach (Transform child in g.tr.children) CollectBehaviours(child.go, list);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.comps) c.destroyed = true;
            foreach (Transform child in g.tr.children) MarkDestroyed(child.go);
        }

        // ---- Instantiate ----
        internal static T Instantiate<T>(T original, Transform parent, bool worldPos, Vector3 position) where T : Object
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)(Object)original).go;
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject copy = CloneTree(src, map, made);
            copy.name = src.name + "(Clone)";
            copy.tr.parentT = parent;
            if (parent != null) parent.children.Add(copy.tr); else roots.Add(copy);
            if (worldPos) copy.tr.position = position;
            foreach (Component c in made) Remap(c, map);
            foreach (Component c in made) Added(c);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(src.name, false) { activeFlag = src.activeFlag, tag = src.tag };
            g.tr.local = src.tr.local; g.tr.euler = src.tr.euler; g.tr.scale = src.tr.scale; g.tr.size = src.tr.size;
            map[src] = g; map[src.tr] = g.tr;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, private ones included. Remap then gives the
                // copy its own arrays and List<> fields, but dictionaries and other plain objects
                // stay shared with the original. Unity's Instantiate copies only serialized
                // fields, so the rest start from their initial values.
                var k = (Component)c.CloneRaw();
                k.go = g; k.awoken = false; k.started = false;
                k.OnCloned();
                g.comps.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform child in src.tr.children)
            {
                GameObject cg = CloneTree(child.go, map, made);
                cg.tr.parentT = g.tr;
                g.tr.children.Add(cg.tr);
            }
            return g;
        }

        // Fields of the script's own classes that point into the copied tree are pointed at the copies;
        // arrays and lists are copied so that the clone does not share them with the original.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType.IsValueType) continue;
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out Object m)) f.SetValue(c, m); }
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < copy.Count; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static GameObject Prefab(string name)
        {
            if (prefabs.TryGetValue(name, out GameObject g)) return g;
            if (EngineHost.PrefabBuilder == null) return null;
            RunDeferred(() => g = EngineHost.PrefabBuilder(name));
            prefabs[name] = g;
            return g;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy || !owner.go.InScene)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.resumeFrame = frame + 1;
                co.resumeAt = y is WaitForSeconds w ? now + w.seconds : 0;
                co.waitFor = y as Coroutine;
                return;
            }
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines)
                if (Object.Dead(co.owner) || !co.owner.go.activeInHierarchy) co.done = true;
        }

        // ---- the frame ----
        internal static void Frame()
        {
            frame++;
            now += EngineHost.DeltaTime;

            var live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) CollectBehaviours(root, live);
            // Only Awake, Start and Update are ever sent. Unity also sends OnEnable, OnDisable,
            // LateUpdate, OnDestroy and other messages, none of which run in this stub.
            foreach (MonoBehaviour mb in live)
                if (!mb.started && !mb.destroyed && mb.go.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in live)
                if (mb.started && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "Update");

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (Object.Dead(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (frame < co.resumeFrame || now + Eps < co.resumeAt || (co.waitFor != null && !co.waitFor.done)) continue;
                co.waitFor = null;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (DG.Tweening.Tween tw in tweens.ToArray())
            {
                if (tw.killed || tw.paused) continue;
                if (tw.TargetDead()) { tw.killed = true; continue; }
                tw.elapsed += EngineHost.DeltaTime;
                float d = tw.Duration;
                bool end = tw.elapsed >= d - Eps;
                tw.Goto(end ? d : tw.elapsed);
                if (end) tw.done = true;
            }
            tweens.RemoveAll(t => t.killed || t.done);

            EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            coroutines.RemoveAll(c => Object.Dead(c.owner));
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                SwitchScene(s);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr); else roots.Remove(g);
                MarkDestroyed(g);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it too but logs
                // an error.
                if (c is Transform) return;
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void SwitchScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.keepOnLoad) { roots.Remove(root); MarkDestroyed(root); }
            coroutines.RemoveAll(c => Object.Dead(c.owner));
            currentScene = name;
            if (EngineHost.SceneBuilder != null) RunDeferred(() => EngineHost.SceneBuilder(name));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { World.pendingScene = sceneName; }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { World.pendingScene = sceneName; }
    }
}
