// Stand-in for the Unity player loop: scenes built by the host, Awake/OnEnable once the whole scene
// exists, one fixed frame of 0.02 s (Start, FixedUpdate, physics, Update, animators, tweens,
// LateUpdate, Invokes and coroutines, main-thread actions, Destroys), messages found by name on the
// runtime type. The host (example/) drives it; the game's scripts never call Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // A component that the engine advances every frame (animators, navigation agents).
    internal interface IStep
    {
        void Step(float dt);
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static Action<string> sceneBuilder;
        public static bool quit;
        internal static event Action<float> tweenStep;
        internal static event Action mainThreadStep;
        internal static int frame;
        internal static double time;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static List<MonoBehaviour> pending;
        static bool inFrame;
        static string pendingScene;
        static readonly List<(MonoBehaviour mb, string method, double due, long seq)> invokes = new List<(MonoBehaviour, string, double, long)>();
        static long invokeSeq;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Roots => roots.Where(IsLive).ToArray();

        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            RemoveRoot(go);
            return go;
        }

        public static void LoadScene(string name)
        {
            if (inFrame || pending != null) { pendingScene = name; return; }
            for (pendingScene = name; pendingScene != null && !quit;)
            {
                string scene = pendingScene;
                pendingScene = null;
                // The objects of the old scene are only flagged as destroyed, and no message
                // reaches them. Unity sends OnDisable and OnDestroy to the behaviours of a scene
                // it unloads.
                foreach (var g in objects) g.destroyed = true;
                foreach (var c in components) c.destroyed = true;
                objects.Clear(); roots.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
                Physics.Clear();
                Console.WriteLine("[scene] " + scene);
                pending = new List<MonoBehaviour>();
                sceneBuilder?.Invoke(scene);
                AwakeAll(ref pending);
            }
        }

        static void AwakeAll(ref List<MonoBehaviour> list)
        {
            var todo = list;
            list = null;
            foreach (var mb in todo)
                if (!mb.destroyed && IsLive(mb.gameObject) && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < n && !quit; i++) Step();
        }

        public static void Step()
        {
            inFrame = true;
            frame++;
            time = frame * (double)FrameTime;
            Input.BeginFrame();
            // Each frame runs exactly one FixedUpdate and one physics step before Update. Unity
            // runs as many fixed steps as the elapsed time calls for, which can be zero or
            // several.
            Message("FixedUpdate");
            Physics.Step();
            Message("Update");
            foreach (var c in LiveComponents().OfType<IStep>().ToArray())
                if (((Behaviour)c).isActiveAndEnabled && !((Object)c).destroyed) Guard(() => c.Step(FrameTime));
            tweenStep?.Invoke(FrameTime);
            Message("LateUpdate");
            RunInvokes();
            // Coroutines resume here after LateUpdate. Unity resumes a coroutine waiting on yield
            // null or WaitForSeconds after Update and before LateUpdate.
            RunCoroutines();
            mainThreadStep?.Invoke();
            RunDestroys();
            inFrame = false;
            if (pendingScene != null) LoadScene(pendingScene);
        }

        // Start runs before a behaviour's first FixedUpdate, Update or LateUpdate, in the frame it was made.
        static void Message(string name)
        {
            foreach (var mb in Behaviours())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (var mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, name);
        }

        static MonoBehaviour[] Behaviours() => LiveComponents().OfType<MonoBehaviour>().ToArray();

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }

        static MethodInfo Lookup(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        // Calls a message by name; a method declared without a parameter is called without one.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Lookup(mb.GetType(), name);
            if (m == null) return false;
            Guard(() =>
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            });
            return true;
        }

        internal static void Created(GameObject g)
        {
            objects.Add(g);
            roots.Add(g);
        }

        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);

        internal static bool IsLive(GameObject g) => g != null && !g.transform.root.gameObject.isPrefab;

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && IsLive(g));
        internal static IEnumerable<Component> LiveComponents() => components.Where(c => !c.destroyed && IsLive(c.gameObject));

        internal static IEnumerable<GameObject> Hierarchy(GameObject g)
        {
            yield return g;
            foreach (var child in g.transform.children.ToArray())
                foreach (var d in Hierarchy(child.gameObject)) yield return d;
        }

        internal static void ComponentAdded(Component c)
        {
            components.Add(c);
            if (!(c is MonoBehaviour mb)) return;
            if (pending != null) pending.Add(mb);
            else if (IsLive(c.gameObject) && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static HashSet<MonoBehaviour> ActiveBehaviours(GameObject g) =>
            new HashSet<MonoBehaviour>(Hierarchy(g).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(mb => mb.isActiveAndEnabled));

        internal static void ActivationChanged(GameObject g, HashSet<MonoBehaviour> before)
        {
            if (pending != null || !IsLive(g)) return;
            foreach (var o in Hierarchy(g).ToArray())
                foreach (var mb in o.GetComponents<MonoBehaviour>())
                {
                    if (o.activeInHierarchy && !before.Contains(mb)) Wake(mb);
                    else if (!o.activeInHierarchy && before.Contains(mb)) Call(mb, "OnDisable");
                }
        }

        internal static void EnableChanged(MonoBehaviour mb, bool enabled)
        {
            if (pending != null) return;
            if (enabled) Wake(mb);
            else Call(mb, "OnDisable");
        }

        internal static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split('/');
            return LiveObjects().FirstOrDefault(g =>
            {
                if (!g.activeInHierarchy) return false;
                Transform t = g.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != parts[i]) return false;
                return !path.StartsWith("/") || t == null;
            });
        }

        // Instantiate: the whole hierarchy with its components; references into the original
        // hierarchy point at the clone's own objects.
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var outer = pending;
            pending = new List<MonoBehaviour>();
            GameObject copy = CloneObject(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            var created = pending;
            pending = outer;
            if (outer != null) outer.AddRange(created);
            else AwakeAll(ref created);
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
                if (!c.destroyed && !(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in source.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private ones included, except literals and fields
            // marked NoClone. Unity's Instantiate copies only serialized fields.
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetCustomAttribute<NoCloneAttribute>() == null && !f.IsLiteral)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case StateMachineBehaviour smb: return smb.Copy();
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEventBase e: return e.CloneWith(x => Remap(x, map));
                case Array a when !a.GetType().GetElementType().IsValueType:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType || value is ArrayList:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                default: return value;
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, time + delay));

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.at <= time + 1e-6).ToArray();
            destroys.RemoveAll(d => d.at <= time + 1e-6);
            // Destroying here only flags the object and detaches it, with a GameObject's whole
            // hierarchy flagged. No OnDisable or OnDestroy is called, while Unity sends both to
            // each behaviour it destroys.
            foreach (var (obj, _) in due)
            {
                if (obj is GameObject g)
                {
                    if (g.destroyed) continue;
                    foreach (var o in Hierarchy(g).ToArray())
                    {
                        o.destroyed = true;
                        foreach (var c in o.components) c.destroyed = true;
                    }
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    roots.Remove(g);
                }
                else obj.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) =>
            invokes.Add((mb, method, time + delay, invokeSeq++));

        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.mb == (object)mb && i.method == method);

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ThenBy(i => i.seq).ToArray())
            {
                if (!invokes.Remove(inv) || inv.mb.destroyed) continue;
                if (!Call(inv.mb, inv.method))
                    Console.WriteLine("error: Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            Advance(co);
            if (co.stack.Count > 0) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.stopped)
            {
                IEnumerator top = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = time + w.seconds; return;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    // Any yielded value other than WaitForSeconds or an IEnumerator resumes on the
                    // next frame. This includes WaitForFixedUpdate and WaitForEndOfFrame, which
                    // Unity resumes at their own points in the loop.
                    default: co.resumeAt = time + FrameTime / 2; return;
                }
            }
            co.stack.Clear();
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.stopped || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.resumeAt > time + 1e-6) continue;
                Advance(co);
                if (co.stack.Count == 0) coroutines.Remove(co);
            }
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines) if (co.stack.Contains(routine)) co.stopped = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at the frame length in this stub. In Unity it is the measured
        /// duration of the last frame and varies.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float fixedDeltaTime => Engine.FrameTime;
    }
}
