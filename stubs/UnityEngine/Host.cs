// Stand-in for the Unity engine (UnityEngine): the host's frame loop. It runs Awake, Start, FixedUpdate with
// the trigger physics, Update, Invoke, coroutines, LateUpdate and OnGUI, then destroys and scene swaps at the
// end of the frame. The public calls (RegisterScene, LoadScene, Step, Run, Reset) are the host's own and are
// used by example/ and tests/ only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenesByName = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> scenesByIndex = new Dictionary<int, string>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static string pendingScene;
        static AsyncOperation pendingAsync;
        static bool building;
        static bool cloning;
        static float fixedTimer;

        internal static float time, unscaledTime, deltaTime, unscaledDeltaTime, timeScale = 1f;
        internal static int frameCount;
        internal static bool inFixedStep;

        // The length of one frame in seconds of unscaled time.
        public static float FrameTime = 0.02f;
        public static bool Echo = true;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> GuiLabels = new List<string>();
        public static string ActiveScene { get; private set; }

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn;
            public float resumeAt;
            public int yieldFrame;
            public Coroutine handle;
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenesByName[name] = build;
            scenesByIndex[buildIndex] = name;
        }

        // Swaps to the scene at once, outside a frame.
        public static void LoadScene(string name)
        {
            SwapScene(name);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // Runs frames until the condition holds, for at most maxSeconds; tells whether it came to hold.
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = unscaledTime + maxSeconds;
            while (!condition())
            {
                if (unscaledTime >= end)
                {
                    return false;
                }
                Step();
            }
            return true;
        }

        // A fresh world: every object, scene, timer, key and log line goes.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            scenesByName.Clear();
            scenesByIndex.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            contacts.Clear();
            pendingAwake.Clear();
            pendingScene = null;
            pendingAsync = null;
            building = false;
            fixedTimer = 0f;
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
            ActiveScene = null;
            Log.Clear();
            Errors.Clear();
            GuiLabels.Clear();
            PlayerPrefs.DeleteAll();
            ControlFreak2.CF2Input.Clear();
            Random.InitState(0);
        }

        // Keeps the object and its children out of the scene, as a prefab asset that Instantiate copies.
        public static GameObject AsPrefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        public static void Step()
        {
            frameCount++;
            unscaledDeltaTime = FrameTime;
            unscaledTime += FrameTime;
            deltaTime = FrameTime * timeScale;
            time += deltaTime;

            RunStarts();
            fixedTimer += deltaTime;
            while (fixedTimer >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTimer -= Time.fixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                inFixedStep = false;
                PhysicsStep();
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunRoutines();
            Broadcast("LateUpdate");
            GuiLabels.Clear();
            // Unity may call OnGUI several times a frame, once per GUI event. This host calls it
            // once a frame, after LateUpdate.
            Broadcast("OnGUI");
            EndFrame();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        static List<MonoBehaviour> Behaviours(bool enabledOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && (mb.enabled || !enabledOnly))
                    {
                        list.Add(mb);
                    }
                }
            }
            return list.OrderBy(b => ExecutionOrder(b.GetType())).ToList();
        }

        static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();

        static int ExecutionOrder(Type type)
        {
            if (!orders.TryGetValue(type, out int order))
            {
                DefaultExecutionOrder attribute = type.GetCustomAttribute<DefaultExecutionOrder>();
                order = attribute == null ? 0 : attribute.order;
                orders[type] = order;
            }
            return order;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> due = Behaviours(true).Where(b => !b.started).ToList();
                if (due.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour b in due)
                {
                    if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours(true))
            {
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, message);
                }
            }
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null)
                {
                    break;
                }
            }
            methods[key] = found;
            return found;
        }

        // Calls a script message by name; a throw is logged and the frame goes on, as in Unity.
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(m.IsStatic ? null : b, args);
                // Unity starts a coroutine only from messages that may be coroutines, such as
                // Start, and rejects an Update that returns IEnumerator. Here any message, or any
                // Invoke target, that returns an IEnumerator is started as a coroutine.
                if (result is IEnumerator routine)
                {
                    StartCoroutine(b, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, params object[] args)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Call(mb, name, args);
                }
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (building)
            {
                pendingAwake.Add(b);
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (cloning || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    Awake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        // Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(call) || call.due > time + 1e-5f)
                {
                    continue;
                }
                if (call.owner.destroyed)
                {
                    invokes.Remove(call);
                    continue;
                }
                if (call.repeat > 0f)
                {
                    call.due += call.repeat;
                }
                else
                {
                    invokes.Remove(call);
                }
                if (!Call(call.owner, call.method))
                {
                    Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
                }
            }
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static bool Waiting(Routine r)
        {
            object w = r.waitingOn;
            if (w == null)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return time < r.resumeAt - 1e-5f;
            }
            if (w is Coroutine c)
            {
                return !c.done;
            }
            if (w is AsyncOperation op)
            {
                return !op.isDone;
            }
            if (w is CustomYieldInstruction custom)
            {
                return custom.keepWaiting;
            }
            // Any other yield value resumes after the next frame's Update, as null does. That
            // includes WaitForEndOfFrame and WaitForFixedUpdate, which Unity resumes at the
            // frame's end or after a fixed step.
            return false;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.handle.done)
                {
                    continue;
                }
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    r.handle.done = true;
                    continue;
                }
                if (r.yieldFrame < frameCount && !Waiting(r))
                {
                    Advance(r);
                }
            }
            routines.RemoveAll(r => r.handle.done);
        }

        static void Advance(Routine r)
        {
            while (!r.handle.done)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.handle.done = true;
                    return;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        r.handle.done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.waitingOn = current;
                r.yieldFrame = frameCount;
                if (current is WaitForSeconds wait)
                {
                    r.resumeAt = time + wait.seconds;
                }
                return;
            }
        }

        // Physics: overlapping boxes of enabled colliders send the trigger messages to both sides.

        struct Box
        {
            public Collider collider;
            public Vector3 min, max;
        }

        static void PhysicsStep()
        {
            List<Box> boxes = new List<Box>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    // Unity sends trigger messages only when one of the colliders is a trigger and
                    // one side has a Rigidbody. Here every pair of overlapping enabled colliders
                    // on different objects gets them. Each box is aligned to the world axes, is
                    // BoxSize times lossyScale, and ignores rotation.
                    if (c is Collider col && col.enabled && !col.destroyed)
                    {
                        Vector3 p = go.transform.position;
                        Vector3 s = Vector3.Scale(go.transform.lossyScale, col.BoxSize);
                        Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
                        boxes.Add(new Box { collider = col, min = p - half, max = p + half });
                    }
                }
            }
            boxes.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Box a = boxes[i];
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x <= a.max.x; j++)
                {
                    Box b = boxes[j];
                    if (a.collider.gameObject == b.collider.gameObject)
                    {
                        continue;
                    }
                    if (a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z)
                    {
                        continue;
                    }
                    Collider first = a.collider.instanceId < b.collider.instanceId ? a.collider : b.collider;
                    Collider second = first == a.collider ? b.collider : a.collider;
                    long key = ((long)first.instanceId << 32) | (uint)second.instanceId;
                    now.Add(key);
                    if (!contacts.ContainsKey(key))
                    {
                        Collider[] pair = new[] { first, second };
                        contacts[key] = pair;
                        entered.Add(pair);
                    }
                    else
                    {
                        Trigger(first, second, "OnTriggerStay");
                    }
                }
            }
            foreach (Collider[] pair in entered)
            {
                Trigger(pair[0], pair[1], "OnTriggerEnter");
            }
            foreach (long key in contacts.Keys.Where(k => !now.Contains(k)).ToList())
            {
                Collider[] pair = contacts[key];
                contacts.Remove(key);
                if (Eligible(pair[0]) && Eligible(pair[1]))
                {
                    Trigger(pair[0], pair[1], "OnTriggerExit");
                }
            }
        }

        static bool Eligible(Collider c)
        {
            return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
        }

        static void Trigger(Collider a, Collider b, string message)
        {
            if (Eligible(a) && Eligible(b))
            {
                SendMessage(a.gameObject, message, b);
            }
            if (Eligible(a) && Eligible(b))
            {
                SendMessage(b.gameObject, message, a);
            }
        }

        // Destroy

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null))
            {
                pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.Detach();
                foreach (Component c in go.components)
                {
                    // No OnDisable or OnDestroy message is sent to the destroyed behaviours, as
                    // Unity would do.
                    c.destroyed = true;
                }
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                // Unity refuses to destroy a Transform component and logs an error. Here
                // destroying a Transform takes its whole GameObject.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component comp)
            {
                comp.destroyed = true;
                // The removal happens at once, with no OnDestroy call.
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void EndFrame()
        {
            foreach (KeyValuePair<Object, float> entry in pendingDestroy.ToList())
            {
                if (entry.Value <= time + 1e-5f)
                {
                    pendingDestroy.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            ControlFreak2.CF2Input.EndFrame();
            if (pendingAsync != null)
            {
                // A real load reports progress as it goes. Here progress jumps to 0.9 at the first
                // frame's end, and the swap happens at a later frame's end, once
                // allowSceneActivation is true.
                if (pendingAsync.progress < 0.9f)
                {
                    pendingAsync.progress = 0.9f;
                }
                else if (pendingAsync.allowSceneActivation)
                {
                    AsyncOperation op = pendingAsync;
                    pendingAsync = null;
                    SwapScene(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                SwapScene(name);
            }
        }

        // Scenes

        internal static string SceneName(int buildIndex)
        {
            if (!scenesByIndex.TryGetValue(buildIndex, out string name))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded.");
            }
            return name;
        }

        internal static void RequestScene(string name)
        {
            if (name == null)
            {
                return;
            }
            if (!scenesByName.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            if (!scenesByName.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return op;
            }
            pendingAsync = op;
            return op;
        }

        static void SwapScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            pendingDestroy.RemoveAll(e => e.Key.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            contacts.Clear();
            ActiveScene = name;
            Debug.Log("Loaded scene " + name);
            building = true;
            try
            {
                scenesByName[name]();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour b in pendingAwake.ToList())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Awake(b);
                }
            }
            pendingAwake.Clear();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    AwakeTree(go);
                }
            }
        }

        // Instantiate copies the object, its children and its components' fields, pointing references inside
        // the copied tree at the copies.

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            cloning = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
            }
            finally
            {
                cloning = false;
            }
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> entry in map.ToList())
            {
                if (entry.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)entry.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            if (source.transform is RectTransform)
            {
                Transform.MakeRect(copy);
            }
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Fields declared on Component, Behaviour and MonoBehaviour themselves are not copied.
            // Enabled is carried over separately below.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and non-serialized ones included.
                    // References to plain objects, and to lists of them, end up shared between
                    // original and copy. Unity's Instantiate copies only serialized fields and
                    // gives serialized plain classes and lists their own copies.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabled = b.enabled;
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                // Arrays and generic lists of Unity objects get new containers whose items point
                // into the copied tree where the map has a copy. Items the map lacks keep their
                // original references.
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
