// Stand-in for the Unity engine (not Unity's code): the player loop, scene loading, messages,
// coroutines, deferred Destroy and Instantiate. The start program drives it through Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool building;
        static double fixedLeft;
        static int frameCount;

        public static string ActiveScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        // Forgets every object and resets time and input, for a fresh start.
        public static void Reset()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear(); scripts.Clear(); coroutines.Clear(); doomed.Clear();
            Physics2D.contacts.Clear(); Physics2D.ignored.Clear();
            Input.Reset();
            pendingScene = null; ActiveScene = ""; QuitRequested = false; fixedLeft = 0;
            Time.timeScale = 1; Time.time = 0; Time.unscaledTime = 0; Time.deltaTime = 0;
            Cursor.visible = true;
        }

        public static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name)) pendingScene = name;
            else Console.WriteLine($"error: Scene '{name}' couldn't be loaded: it is not registered");
        }

        static void DoLoad()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var o in objects.ToList())
                if (!o.destroyed && o.transform.parent == null && !o.kept) DestroyNow(o, false);
            ActiveScene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            Woke(null);
            Flush();
        }

        // One frame of dt real seconds: fixed steps, Start, Update, coroutines.
        public static void Frame(float dt)
        {
            if (pendingScene != null) DoLoad();
            frameCount++;
            float scaled = dt * Time.timeScale;
            Time.unscaledTime += dt;
            StartPass();
            fixedLeft += scaled;
            // The number of fixed steps has no cap. Unity limits catch-up through
            // Time.maximumDeltaTime, but a long dt here runs every FixedUpdate that is owed.
            while (fixedLeft >= Time.fixedDeltaTime - 1e-7)
            {
                fixedLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var s in scripts.ToList()) if (s.started && Live(s)) Send(s, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Flush();
            }
            Time.time += scaled;
            Time.deltaTime = scaled;
            StartPass();
            // No LateUpdate pass follows Update here, unlike Unity's player loop.
            foreach (var s in scripts.ToList()) if (s.started && Live(s)) Send(s, "Update");
            foreach (var c in coroutines.ToList()) if (c.frame != frameCount) Resume(c);
            coroutines.RemoveAll(c => c.done);
            Flush();
            Input.EndFrame();
        }

        static void StartPass()
        {
            List<MonoBehaviour> ready;
            while ((ready = scripts.Where(s => !s.started && s.awoken && Live(s)).ToList()).Count > 0)
                foreach (var s in ready)
                {
                    s.started = true;
                    Send(s, "Start");
                }
        }

        public static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // Awake for every script under go (everywhere when null) that is active and not yet awake.
        internal static void Woke(GameObject go)
        {
            if (building) return;
            HashSet<GameObject> under = null;
            if (go != null) Collect(go, under = new HashSet<GameObject>());
            foreach (var s in scripts.ToList())
                if (!s.awoken && !s.destroyed && (under == null || under.Contains(s.gameObject)) && s.gameObject.activeInHierarchy)
                {
                    s.awoken = true;
                    Send(s, "Awake");
                }
        }

        static void Collect(GameObject go, HashSet<GameObject> set)
        {
            set.Add(go);
            foreach (var t in go.transform.children) Collect(t.gameObject, set);
        }

        // Calls a message by name, private ones too; an exception is logged as Unity does.
        internal static bool Send(object target, string message, params object[] args)
        {
            var key = (target.GetType(), message + args.Length);
            if (!messages.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                messages[key] = m;
            }
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Console.WriteLine($"error: {target.GetType().Name}.{message}: {ex.InnerException}"); }
            return true;
        }

        // Sends a message to every enabled script on an active object.
        public static void SendToScripts(GameObject go, string message, params object[] args)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var s in go.GetComponents<MonoBehaviour>()) if (Live(s)) Send(s, message, args);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.frame = frameCount;
            try
            {
                if (c.routine.MoveNext()) { c.wait = c.routine.Current; c.since = Time.time; }
                else c.done = true;
            }
            catch (Exception ex) { c.done = true; Console.WriteLine($"error: coroutine of {c.owner.GetType().Name}: {ex}"); }
        }

        static void Resume(Coroutine c)
        {
            if (c.done) return;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            bool ready = c.wait switch
            {
                WaitForSeconds w => Time.time - c.since >= w.seconds - 1e-5f,
                WaitUntil u => u.predicate(),
                _ => true
            };
            if (ready) Advance(c);
        }

        public static void Destroy(Object o)
        {
            if (o != null && !doomed.Contains(o)) doomed.Add(o);
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject go) DestroyNow(go, true);
                else if (o is Component c) DestroyComponent(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour m) scripts.Remove(m);
        }

        /// <summary>
        /// Unlike Unity, no OnDestroy message is sent to the object's scripts, whether the object
        /// goes by Destroy or by a scene load.
        /// </summary>
        static void DestroyNow(GameObject go, bool tellContacts)
        {
            if (tellContacts) Physics2D.Leave(go);
            foreach (var t in go.transform.children.ToList()) DestroyNow(t.gameObject, tellContacts);
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (var c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
            Physics2D.Drop(go);
        }

        internal static void Keep(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go == null) return;
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        internal static IEnumerable<T> Find<T>() where T : Object
        {
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T g) yield return g;
                foreach (var c in go.components.OfType<T>()) yield return c;
            }
        }

        // The live objects named so, active ones only unless all is set.
        public static IEnumerable<GameObject> Named(string name, bool all = false) =>
            objects.Where(o => !o.destroyed && o.name == name && (all || o.activeInHierarchy));
        public static IEnumerable<GameObject> All => objects.Where(o => !o.destroyed);

        // Copies a whole hierarchy; references into it point at the copies.
        internal static T Instantiate<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation = null) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && pair.Value is Component to) CopyFields(from, to, map);
            if (parent != null) copy.transform.SetParentQuiet(parent);
            if (position.HasValue) copy.transform.position = position.Value;
            else if (worldStays) copy.transform.position = source.transform.position;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) Woke(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentQuiet(go.transform);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        // The fields Unity's serializer keeps: public or [SerializeField], not readonly, not nullable.
        public static IEnumerable<FieldInfo> SerializedFields(Type t) => Fields(t).Where(f => !f.IsNotSerialized && !f.IsInitOnly &&
            (f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) &&
            Nullable.GetUnderlyingType(f.FieldType) == null && !f.Name.Contains("k__BackingField"));

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: case Delegate _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                    return na;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CloneValue(e, map));
                return nl;
            }
            if (!t.IsSerializable && t.Assembly != typeof(Object).Assembly) return v;
            var copy = RuntimeHelpers.GetUninitializedObject(t);
            foreach (var f in Fields(t)) f.SetValue(copy, CloneValue(f.GetValue(v), map));
            return copy;
        }

        // As Unity's serializer: empty arrays, lists and strings in place of null.
        internal static void SerializedDefaults(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
