// Stand-in for the Unity engine: the player loop that the text host drives (scene builders, frames,
// life cycle, coroutines, Invoke, Destroy, Instantiate's copy). Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Animator> animators = new List<Animator>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static double now;

        static int frameCount;
        public static bool quitRequested;
        public static readonly List<string> exceptions = new List<string>();

        /// <summary>Every change the host shows: object, property, old value, new value.</summary>
        public static event Action<Object, string, object, object> Changed;
        public static event Action<string> Logged;
        public static event Action<string> SceneLoaded;

        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Animator a) animators.Add(a);
        }

        /// <summary>Marks an object and its children as a prefab: kept outside the scenes.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>The live objects of the loaded scene, in creation order.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.IsPrefab) yield return go;
        }

        internal static void Notify(Object o, string property, object oldValue, object newValue)
        {
            if (Changed == null || building) return;
            GameObject g = o is Component c ? c.gameObject : o as GameObject;
            if (g == null || !g.IsPrefab) Changed(o, property, oldValue, newValue);
        }

        internal static void Log(string line) { if (Logged != null) Logged(line); }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            string line = e.GetType().Name + ": " + e.Message + " " + where;
            exceptions.Add(line);
            Debug.LogError(line);
        }

        /// <summary>
        /// Takes the first method of that name with at most one parameter, searching up the base
        /// types, and caches the answer, including a null.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            // A one-parameter message gets null, so OnLevelWasLoaded never receives the level
            // index that Unity passes.
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { null }); }
            catch (Exception e) { LogException(e); }
        }

        static void Awaken(GameObject go)
        {
            if (building || go.destroyed || go.IsPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!mb.awakened) { mb.awakened = true; Call(mb, "Awake"); }
                if (mb.enabled && go.activeInHierarchy) Call(mb, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static void Added(Component c)
        {
            Track(c);
            GameObject go = c.gameObject;
            if (c is MonoBehaviour mb && !building && !go.IsPrefab && go.activeInHierarchy)
            {
                mb.awakened = true;
                Call(mb, "Awake");
                if (mb.enabled) Call(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive) { Awaken(go); return; }
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) StopCoroutines(mb);
        }

        // Instantiate: copies the tree, then points references into the original at the copies.
        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            // Unity copies only serialized fields. This copy takes every instance field of the
            // behaviour's own classes, including private ones, lists, dictionaries and delegates,
            // on objects built without running constructors or field initializers.
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> copies = new List<Component>();
            List<Component> originals = new List<Component>();
            GameObject root = CloneTree(original, map, copies, originals);
            for (int i = 0; i < copies.Count; i++) CopyFields(originals[i], copies[i], map);
            root.name = original.name + "(Clone)";
            root.transform.position = position;
            foreach (Component c in copies) Track(c);
            Awaken(root);
            Notify(root, "created", false, true);
            return root;
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> map, List<Component> copies, List<Component> originals)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelfValue = original.activeSelfValue;
            copy.tag = original.tag;
            Transform ot = original.transform;
            if (ot is RectTransform rt) copy.components[0] = new RectTransform { gameObjectRef = copy, sizeDelta = rt.sizeDelta };
            Transform t = copy.transform;
            t.localPosition = ot.localPosition;
            t.localScale = ot.localScale;
            t.rotation = ot.rotation;
            map[original] = copy;
            map[ot] = t;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
                copies.Add(cc);
                originals.Add(c);
            }
            foreach (Transform child in ot.children)
            {
                GameObject cc = CloneTree(child.gameObject, map, copies, originals);
                cc.transform.parentRef = t;
                t.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        /// <summary>
        /// References to objects in the copied tree, including those inside arrays, generic lists,
        /// dictionary values and delegate targets, point at the copies; any other value is shared
        /// with the original.
        /// </summary>
        internal static object Remap(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v == null) return null;
            if (v is Object && map.TryGetValue(v, out mapped)) return mapped;
            if (v is Delegate d)
            {
                Delegate result = null;
                foreach (Delegate one in d.GetInvocationList())
                    result = Delegate.Combine(result, one.Target != null && map.TryGetValue(one.Target, out mapped)
                        ? Delegate.CreateDelegate(one.GetType(), mapped, one.Method) : one);
                return result;
            }
            if (v is Events.UnityEventBase e) return e.Copy(map);
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IDictionary dict && v.GetType().IsGenericType)
            {
                IDictionary nd = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry entry in dict) nd[entry.Key] = Remap(entry.Value, map);
                return nd;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) nl.Add(Remap(o, map));
                return nl;
            }
            return v;
        }

        internal static void ScheduleDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, double>(o, now + t)); }

        /// <summary>
        /// No OnDisable or OnDestroy is called when an object or component goes, unlike Unity.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Notify(go, "destroyed", false, true);
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            co.lastFrame = frameCount;
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds w) { co.waitUntil = now + w.seconds; return; }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                return;
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float t)
        {
            invokes.Add(new Invocation { owner = mb, method = name, due = now + t });
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.awakened && mb.gameObject.activeInHierarchy;
        }

        public static float FrameStep
        {
            // Frame time is fixed rather than measured as in Unity: 1/30 s unless targetFrameRate
            // is set, and about 0.0167 s with 60.
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        /// <summary>Runs one frame: Start, Update, coroutines, animators, then destroys and loads.</summary>
        public static void Step()
        {
            frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;

            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > now) continue;
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }

            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || !Runs(mb)) continue;
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            }

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "Update");

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.lastFrame == frameCount || co.waitUntil > now) continue;
                if (co.waitFor is Coroutine other && !other.done) continue;
                if (co.waitFor is AsyncOperation op && !op.isDone) continue;
                co.waitFor = null;
                co.lastFrame = frameCount;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (Animator a in animators.ToArray())
                if (a && a.gameObject.activeInHierarchy && !a.gameObject.IsPrefab) a.Advance(Time.deltaTime);

            EndOfFrame();
            Input.NextFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.Value > now) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingAsync != null)
            {
                // There is no allowSceneActivation. Progress climbs 0.3 a frame to 0.9 (0.3, 0.6,
                // 0.9), and the next frame finishes and loads the scene, four frames after the
                // call.
                if (pendingAsync.progress < 0.9f) pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
                else
                {
                    pendingAsync.progress = 1f;
                    pendingAsync.isDone = true;
                    pendingScene = pendingAsync.scene;
                    pendingAsync = null;
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            animators.RemoveAll(a => a.destroyed);
        }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        /// <summary>Destroys the scene's objects and builds the named scene with its builder.</summary>
        public static void LoadScene(string name)
        {
            // Every live scene object goes at once with no OnDisable or OnDestroy calls; only
            // prefabs stay, since Objects() leaves them out.
            foreach (GameObject go in Objects()) MarkDestroyed(go);
            coroutines.Clear();
            invokes.RemoveAll(i => !i.owner);
            destroys.RemoveAll(d => !d.Key);
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            animators.RemoveAll(a => a.destroyed);
            Application.loadedLevelName = name;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (GameObject go in Objects())
                if (go.transform.parentRef == null) Awaken(go);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Runs(mb)) Call(mb, "OnLevelWasLoaded");
            if (SceneLoaded != null) SceneLoaded(name);
        }

        /// <summary>Runs frames for the given seconds of unscaled frame time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        /// <summary>Quits: OnApplicationQuit on every behaviour of the scene, then PlayerPrefs written.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awakened) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            quitRequested = true;
        }

        /// <summary>Forgets every object and resets time and input, for a fresh start in one process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear(); behaviours.Clear(); animators.Clear(); coroutines.Clear();
            invokes.Clear(); destroys.Clear(); exceptions.Clear();
            pendingScene = null; pendingAsync = null; quitRequested = false;
            now = 0; frameCount = 0;
            Time.time = 0; Time.timeScale = 1;
            Changed = null; Logged = null; SceneLoaded = null;
            Input.Clear();
        }
    }

    class Invocation
    {
        internal MonoBehaviour owner;
        internal string method;
        internal double due;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil;
        internal object waitFor;
        internal bool done;
        internal int lastFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
