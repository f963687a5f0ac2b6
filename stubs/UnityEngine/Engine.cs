// Stand-in for the Unity engine (not Unity's code): the player loop. Host is what the program that
// plays the Unity player's part (Player/, and the tests) calls: scene builders, frames, input,
// gizmos. Engine holds the life cycle, coroutines, Invoke, Instantiate, Destroy, scene loading and
// the filling of scene and prefab content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Length of a filled array field, by "Type.field"; 16 when not named.
        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
        public static Action OnQuit;

        public static void RegisterScene(int index, Action build) { Engine.builders[index] = build; }
        public static int loadedScene { get { return Engine.loadedScene; } }

        // A root object of the loaded scene, standing for scene content.
        public static GameObject SceneObject(string name) { return Engine.NewContent(name, null).gameObject; }

        public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }

        public static void Key(KeyCode key) { Input.Press(key); }

        // A touch (phase down, drag or up) on that object, at that screen position.
        public static void Touch(GameObject target, string phase, Vector2 position) { EventSystems.Pointer.Touch(target, phase, position); }

        public static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy) yield return go;
        }

        public static void DrawGizmos()
        {
            foreach (MonoBehaviour b in Engine.behaviours.ToArray())
                if (b.isActiveAndEnabled)
                {
                    Gizmos.color = Color.white;
                    Engine.Send(b, "OnDrawGizmos");
                }
        }

        // OnApplicationQuit of the active behaviours, sent once as the player quits.
        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour b in Engine.behaviours.ToArray())
                if (b.isActiveAndEnabled) Engine.Send(b, "OnApplicationQuit");
        }

        // OnGUI of the active behaviours: the labels they lay out.
        public static List<string> RunGUI()
        {
            GUILayout.labels.Clear();
            foreach (MonoBehaviour b in Engine.behaviours.ToArray())
                if (b.isActiveAndEnabled) Engine.Send(b, "OnGUI");
            return new List<string>(GUILayout.labels);
        }

        // As at the start of a run, before any scene: what is not kept across scene loads is
        // destroyed, and input, preferences and scene builders are cleared. Time goes on.
        public static void Reset()
        {
            Engine.Unload();
            Engine.builders.Clear();
            Engine.loadedScene = -1;
            ArrayLengths.Clear();
            Input.Clear();
            PlayerPrefs.DeleteAll();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int loadedScene = -1;
        static int pendingScene = -1;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float rate;
        }

        // ---- frames ----

        internal static void Frame(float dt)
        {
            if (pendingScene >= 0) LoadNow();
            Time.Advance(dt);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in all)
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in all)
                if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
                if (d.Value <= Time.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
            Input.EndFrame();
        }

        // ---- messages ----

        static MethodInfo Message(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                byName[name] = m;
            }
            return m;
        }

        // A message such as Awake or Update, when the behaviour's class has it; a Start that is an
        // IEnumerator runs as a coroutine.
        internal static void Send(Behaviour b, string name)
        {
            MethodInfo m = Message(b.GetType(), name);
            if (m == null) return;
            object r = Run(m, b, new object[0]);
            if (r is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)r, null);
        }

        // A method called by name (Invoke, StartCoroutine(string)): any access, matched by argument count.
        internal static object Call(object target, string name, object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length) return Run(m, target, args);
            Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + ": it couldn't be found.");
            return null;
        }

        // Like Unity, an exception in a script is logged and the frame goes on.
        internal static object Run(MethodBase m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // ---- components and activity ----

        internal static Component Add(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            // Unity leaves a component added at run time with its fields as the class sets them.
            // Here, one added to scene or prefab content gets its empty serialized object fields
            // filled, as Fill does for scene content.
            if (go.content) Fill(c);
            if (go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
        }

        static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static List<GameObject> ActiveBelow(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            if (go.activeInHierarchy) AddActive(go, list);
            return list;
        }

        static void AddActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform) AddActive(child.gameObject, list);
        }

        // After a SetActive or SetParent: Awake / OnEnable for what came alive, OnDisable for what
        // went dark (whose coroutines stop, as in Unity).
        internal static void ActivityChanged(List<GameObject> before, GameObject root)
        {
            List<GameObject> after = ActiveBelow(root);
            foreach (GameObject go in before)
                if (!after.Contains(go))
                    foreach (Component c in go.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b == null || !b.awoken) continue;
                        if (b.enabled) Send(b, "OnDisable");
                        if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null);
                    }
            foreach (GameObject go in after)
                if (!before.Contains(go))
                    foreach (Component c in go.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b == null) continue;
                        if (!b.awoken) Wake(b);
                        else if (b.enabled) Send(b, "OnEnable");
                    }
        }

        // ---- destroying ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Unity refuses to destroy a Transform component: it logs an error and keeps it.
                // Here, destroying a transform destroys its whole object.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Dispose(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) Dispose(c);
            go.destroyed = true;
            objects.Remove(go);
            Transform parent = go.transform.parent;
            if (parent != null) parent.children.Remove(go.transform);
        }

        static void Dispose(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken)
            {
                if (b.isActiveAndEnabled) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
            // Unity's DontDestroyOnLoad keeps only root objects, and for a child it warns and
            // keeps nothing. Here, a child or one of its components marks its whole root as kept
            // across loads.
            go.transform.root.gameObject.keep = true;
        }

        // ---- scenes ----

        internal static void LoadScene(int index) { pendingScene = index; }

        internal static void Unload()
        {
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep && !go.asset) DestroyNow(go);
        }

        static void LoadNow()
        {
            int index = pendingScene;
            Unload();
            loadedScene = index;
            Action build;
            if (builders.TryGetValue(index, out build)) build();
        }

        // ---- scene and prefab content ----

        internal static Transform NewContent(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.content = true;
            if (parent != null) go.transform.SetParent(parent, false);
            return go.transform;
        }

        // The serialized object fields of a component on scene or prefab content, filled as the
        // scene would: a field whose component type (other than a transform) is on this object or
        // an ancestor gets that; otherwise each is a new child named after the field, carrying
        // that component.
        static void Fill(Component c)
        {
            int depth = 0;
            for (Transform t = c.transform; t.parent != null; t = t.parent) depth++;
            if (depth > 12) return;
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(c) != null || f.IsDefined(typeof(HideInInspector), false)) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && Fillable(ft.GetElementType()))
                    {
                        int n;
                        if (!Host.ArrayLengths.TryGetValue(type.Name + "." + f.Name, out n)) n = 16;
                        Array a = Array.CreateInstance(ft.GetElementType(), n);
                        for (int i = 0; i < n; i++) a.SetValue(Child(c.transform, f.Name + "[" + i + "]", ft.GetElementType()), i);
                        f.SetValue(c, a);
                    }
                    else if (Fillable(ft))
                    {
                        object found = null;
                        if (ft != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(ft))
                            for (Transform t = c.transform; t != null && found == null; t = t.parent)
                                foreach (Component other in t.gameObject.components)
                                    if (ft.IsInstanceOfType(other) && !other.destroyed) { found = other; break; }
                        f.SetValue(c, found ?? Child(c.transform, f.Name, ft));
                    }
                }
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        // The child of that name (made if missing), carrying the component.
        static object Child(Transform parent, string name, Type type)
        {
            Transform t = parent.Find(name);
            return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        // ---- Instantiate: a copy of the object, its children and components with their fields ----

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (parent == null) copy.transform.localPosition = src.transform.position;
            copy.transform.SetParent(parent, false);
            foreach (GameObject go in ActiveBelow(copy))
                foreach (Component c in go.components.ToArray()) Wake(c);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.content = src.content;
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeFlag = src.activeFlag;
            map[src] = go;
            RectTransform from = (RectTransform)src.transform, to = (RectTransform)go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            to.pivot = from.pivot;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    Attach(go, cc);
                    if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                    map[c] = cc;
                }
            foreach (Transform child in src.transform)
                if (!child.destroyed) Copy(child.gameObject, map).transform.Link(to);
            return go;
        }

        // Serialized fields of the game's scripts; every field of the stand-in's own components.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (type.Assembly == typeof(Object).Assembly || Serialized(f))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null) return map.ContainsKey(o) ? map[o] : o;
            Array a = value as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, method);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, at once.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) continue;
                if ((co.wait is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready;
                if (co.wait is WaitForSeconds) ready = Time.time >= co.until;
                else if (co.wait is Coroutine) ready = ((Coroutine)co.wait).done;
                else ready = endOfFrame || co.frame < Time.frameCount;
                if (ready) Step(co);
            }
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);
        }

        // key: null for all of the owner's, else the IEnumerator, the Coroutine or the method name
        // it was started with.
        internal static void StopCoroutines(MonoBehaviour owner, object key)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (key == null || key == co || key == co.routine || (key is string && (string)key == co.method)))
                    co.done = true;
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => i.owner == owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate;
                else invokes.Remove(i);
                Call(i.owner, i.method, new object[0]);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal int frame;
        internal float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
