// Stand-in for the Unity engine (not Unity's code): the player loop, messages, coroutines, scenes and
// the inspector fill. The host program drives it through the public members of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitWhile : YieldInstruction { internal Func<bool> predicate; public WaitWhile(Func<bool> predicate) { this.predicate = predicate; } }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float since;
        internal bool stopped, done;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static int counter, suspend, frame;
        /// <summary>How many scene loads have happened.</summary>
        public static int loads { get; private set; }
        internal static bool makingAssets, inFixed;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        private static int pendingScene = -1;
        private static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

        internal class PendingInvoke { public MonoBehaviour owner; public string method; public float at, repeat; }

        /// <summary>Build index and name of the scene now loaded.</summary>
        public static int sceneIndex { get; private set; } = -1;
        public static string sceneName => scenes.TryGetValue(sceneIndex, out var s) ? s.name : "";
        /// <summary>Set by Application.Quit; the game ends at the end of that frame.</summary>
        public static bool quitRequested { get; internal set; }
        private static bool ended;
        /// <summary>Exceptions thrown by scripts, logged as Unity logs them and kept here.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Folder whose Resources and StreamingAssets the game reads.</summary>
        public static string dataPath = AppContext.BaseDirectory;

        /// <summary>Forgets every object, scene and setting, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            // Whatever a script still holds from before compares equal to null, as after a restart.
            foreach (var g in objects)
            {
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); invokes.Clear(); scenes.Clear();
            pendingOps.Clear(); errors.Clear();
            pendingScene = -1; sceneIndex = -1; quitRequested = ended = false; suspend = 0; frame = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Resources.Reset();
            RenderSettings.ambientIntensity = 1f; Screen.orientation = ScreenOrientation.Portrait;
            AndroidJavaObject.calls.Clear(); AudioSource.started.Clear();
        }

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }

        /// <summary>Makes every object created inside build a prefab asset: outside the scene, never woken.</summary>
        public static GameObject MakeAsset(Func<GameObject> build)
        {
            bool was = makingAssets;
            makingAssets = true;
            try { return build(); } finally { makingAssets = was; }
        }

        internal static AsyncOperation RequestLoad(int index)
        {
            if (!scenes.ContainsKey(index)) { Debug.LogError("Scene with build index " + index + " couldn't be loaded"); return new AsyncOperation(); }
            pendingScene = index;
            var op = new AsyncOperation();
            pendingOps.Add(op);
            return op;
        }
        internal static AsyncOperation RequestLoad(string name)
        {
            foreach (var s in scenes) if (s.Value.name == name) return RequestLoad(s.Key);
            Debug.LogError("Scene '" + name + "' couldn't be loaded");
            return new AsyncOperation();
        }
        internal static string SceneNameOf(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";

        /// <summary>Loads a scene at once, as a load at the end of a frame does.</summary>
        public static void LoadNow(int index) { RequestLoad(index); DoPendingLoad(); }

        private static void DoPendingLoad()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            loads++;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            sceneIndex = index;
            int first = behaviours.Count;
            suspend++;
            try { scenes[index].build(); }
            catch (Exception e) { LogException(e); }
            var fresh = behaviours.Skip(first).ToList();
            foreach (var mb in fresh) if (mb.GetType().Assembly != typeof(Object).Assembly) Fill(mb, mb.GetType(), 0);
            suspend--;
            WakeFrom(first);
            foreach (var op in pendingOps) op.isDone = true;
            pendingOps.Clear();
        }

        // ---------------------------------------------------------------- inspector fill
        /// <summary>Whether a scene file would hold the field: public or [SerializeField]; the inspector shows it unless hidden.</summary>
        internal static bool Serialized(FieldInfo f, bool hiddenToo = false) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) &&
            ((f.IsPublic && (hiddenToo || !f.IsDefined(typeof(HideInInspector)))) || f.IsDefined(typeof(SerializeField)));

        private static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        private static void Fill(object target, Type type, int depth)
        {
            if (depth > 4) return;
            foreach (var f in SerializedFields(type))
            {
                var v = f.GetValue(target);
                if (v == null || (v is Object o && !o))
                {
                    v = Blank(f.FieldType, f.Name);
                    if (v != null) f.SetValue(target, v);
                }
                if (v == null || v is Object || v is string) continue;
                if (v is IList list)
                {
                    foreach (var item in list)
                        if (item != null && IsSerializableClass(item.GetType())) Fill(item, item.GetType(), depth + 1);
                }
                else if (IsSerializableClass(v.GetType())) Fill(v, v.GetType(), depth + 1);
            }
        }

        internal static bool IsSerializableClass(Type t) => t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) &&
            !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>
        /// Gives an unassigned engine-type reference a fresh object: a new GameObject named after
        /// the field, a new object carrying the component, or a blank asset. Unity leaves such a
        /// field null, so code that reads it gets an object here where Unity would fail.
        /// </summary>
        private static object Blank(Type t, string name)
        {
            if (t == typeof(GameObject)) return new GameObject(name);
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.Assembly != typeof(Object).Assembly || t.IsAbstract) return null;
                if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name).AddComponent(t);
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            if (IsSerializableClass(t)) return Activator.CreateInstance(t, true);
            return null;
        }

        // ---------------------------------------------------------------- messages
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var c = t; c != null && c != typeof(MonoBehaviour); c = c.BaseType)
            {
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methods[(t, name)] = m;
            return m;
        }

        internal static object Convert(object value, Type to)
        {
            if (value == null || to.IsInstanceOfType(value)) return value;
            if (value is string s)
            {
                if (to == typeof(int)) return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                if (to == typeof(float)) return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                if (to == typeof(long)) return long.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                if (to == typeof(bool)) return bool.Parse(s);
            }
            return System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Calls a message on a behaviour as Unity does: any access, logged when it throws.</summary>
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            if (ps.Length != (args?.Length ?? 0)) args = ps.Length == 0 ? null : new object[ps.Length];
            else for (int i = 0; i < ps.Length; i++) args[i] = Convert(args[i], ps[i].ParameterType);
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e && (name == "Start" || name.StartsWith("OnMouse") || name.StartsWith("OnTrigger") || name.StartsWith("OnCollision")))
                    StartCoroutine(mb, e, null);
                return r;
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        public static void LogException(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Sends a message to every awake behaviour on the object (not its children).</summary>
        public static void Send(GameObject go, string name, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && !mb.destroyed) Call(mb, name, args);
        }

        /// <summary>Ends the game as the engine does: OnApplicationQuit, then OnDisable and OnDestroy on every object, then the prefs are written.</summary>
        public static void Quit()
        {
            if (ended) return;
            ended = quitRequested = true;
            foreach (var mb in behaviours.ToList())
                if (mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationQuit");
            var roots = objects.Where(g => g.transform.parent == null).ToList();
            foreach (var g in roots) if (g.activeInHierarchy) HierarchyActiveChanged(g, false, true);
            foreach (var g in roots) DestroyTree(g);
            PlayerPrefs.Save();
        }

        /// <summary>Sends OnApplicationFocus to every active behaviour, as the phone does.</summary>
        public static void Focus(bool focus)
        {
            foreach (var mb in behaviours.ToList())
                if (mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationFocus", focus);
        }

        // ---------------------------------------------------------------- lifecycle
        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (suspend == 0 && c.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>Wakes the behaviours created since the given count whose objects are active.</summary>
        internal static void WakeFrom(int first)
        {
            foreach (var mb in behaviours.Skip(first).ToList())
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive, bool destroying = false)
        {
            if (suspend > 0 || go.isAsset) return;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (c.destroyed) continue;
                if (!destroying && go.activeInHierarchy != nowActive) break;
                if (nowActive)
                {
                    if (!c.awoken) Wake(c);
                    else if (c.enabled) Call(c, "OnEnable");
                }
                else
                {
                    if (c.awoken && c.enabled) Call(c, "OnDisable");
                    foreach (var co in coroutines.Where(x => x.owner == c)) co.stopped = true;
                }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) HierarchyActiveChanged(child.gameObject, nowActive, destroying);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) HierarchyActiveChanged(go, false, true);
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored here without any message; Unity refuses it
                // too, but it logs an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    if (mb.awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken) Call(mb, "OnDestroy");
                Forget(mb);
            }
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void Forget(MonoBehaviour mb)
        {
            mb.destroyed = true;
            behaviours.Remove(mb);
            foreach (var co in coroutines.Where(x => x.owner == mb)) co.stopped = true;
            invokes.RemoveAll(i => i.owner == mb);
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.stopped && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = top.Current;
                co.frame = frame;
                co.since = Time.time;
                return;
            }
            co.done = true;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds w: return Time.time - co.since >= w.seconds && frame > co.frame;
                case WaitWhile w: return !w.predicate();
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done || c.stopped;
                case WaitForFixedUpdate _: return false;
                case WaitForEndOfFrame _: return false;
                default: return frame > co.frame;
            }
        }

        private static void RunCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.stopped || co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.stopped = true; continue; }
                if (ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.stopped || c.done);
        }

        // ---------------------------------------------------------------- the player loop
        private static void ForEachActive(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && FindMethod(mb.GetType(), message) != null)
                    Call(mb, message);
        }

        /// <summary>Runs one frame of the given length (seconds of unscaled time).</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.Advance(seconds);
            foreach (var mb in behaviours.ToArray())
                if (mb.awoken && !mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                inFixed = true;
                ForEachActive("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                RunCoroutines(c => c.wait is WaitForFixedUpdate);
                inFixed = false;
            }
            ForEachActive("Update");
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || inv.at > Time.time + 1e-5f) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                if (FindMethod(inv.owner.GetType(), inv.method) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, inv.method);
            }
            RunCoroutines(Ready);
            ForEachActive("LateUpdate");
            RunCoroutines(c => c.wait is WaitForEndOfFrame);
            foreach (var d in destroyQueue.ToList())
                if (d.at <= Time.time + 1e-5f) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (quitRequested) Quit();
            else DoPendingLoad();
        }
    }
}
