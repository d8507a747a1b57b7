// Stand-in for the Unity engine: the player loop (messages, coroutines, invokes, destroys, scenes), Time,
// Application and Resources (only what the game scripts call). `Engine` is the host's side: play/ and the
// tests build scenes, register prefabs and run frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal object waitFor;
        internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum RuntimePlatform { WindowsPlayer, WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always WindowsPlayer here, whatever the host runs on; Unity reports the platform the
            // player actually runs on.
            get { return RuntimePlatform.WindowsPlayer; }
        }
        /// <summary>
        /// Always false here, while Unity gives true when running inside the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) { Engine.pendingScene = name; Engine.pendingLoad = null; }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingScene = name;
            return Engine.pendingLoad = new AsyncOperation();
        }
        /// <summary>
        /// Only raises Engine.QuitRequested for the host to read; Unity's Quit shuts the player
        /// down.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Resources
    {
        /// <summary>
        /// Unity returns null for an asset it cannot find, but here paths starting with Prefabs_,
        /// Audio/ or texture_ never give null: a missing prefab becomes an empty template cached
        /// under that path, and audio and textures come back as bare named objects. Text assets are
        /// read from .xml, .txt or .bytes files under ResourcesPath, tried in that order.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (Engine.prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
            foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
            {
                string file = Path.Combine(Engine.ResourcesPath, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("Prefabs_"))
            {
                prefab = Engine.MakePrefab(last);
                Engine.prefabs[path] = prefab;
                return prefab;
            }
            if (path.StartsWith("Audio/")) return new AudioClip { name = last };
            if (path.StartsWith("texture_")) return new Texture { name = last };
            return null;
        }
    }

    public static class Engine
    {
        public static Action<string> SceneBuilder;
        public static Action<string> Log = s => Console.WriteLine(s);
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.GetFullPath("save");
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested;
        public static readonly List<string> Errors = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> deferred;
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;

        class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsTemplate).ToArray(); }
        internal static void Register(GameObject go) { objects.Add(go); }
        /// <summary>The scene's root objects, active or not.</summary>
        public static GameObject[] Roots() { return SceneObjects().Where(g => g.transform.parent == null).ToArray(); }

        /// <summary>A fresh world: every object destroyed (OnDisable, OnDestroy), time at 0, no prefabs, PlayerPrefs read anew.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); prefabs.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Errors.Clear();
            deferred = null; pendingScene = null; pendingLoad = null; QuitRequested = false;
            Time.deltaTime = Time.time = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0; Time.timeScale = 1f;
            Application.loadedLevelName = "";
            PlayerPrefs.Reload();
            Input.Clear();
        }

        /// <summary>An inactive template outside the scene: no messages run on it until it is instantiated.</summary>
        public static GameObject MakePrefab(string name) { return new GameObject(name) { template = true }; }
        public static void RegisterPrefab(string path, GameObject template) { template.transform.root.gameObject.template = true; prefabs[path] = template; }

        /// <summary>Loads a scene at once: what LoadLevel does at the end of a frame.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.IsTemplate && !go.transform.root.gameObject.keep && go.transform.parent == null) DestroyNow(go);
            Application.loadedLevelName = name;
            deferred = new List<Component>();
            try { if (SceneBuilder != null) SceneBuilder(name); }
            finally
            {
                List<Component> list = deferred;
                deferred = null;
                foreach (Component c in list) Added(c);
            }
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Physics.Step();
            foreach (Behaviour b in Live()) if (!b.started) { b.started = true; Dispatch(b, "Start", null); }
            foreach (Behaviour b in Live()) if (b.started) Dispatch(b, "Update", null);
            RunInvokes();
            RunCoroutines();
            foreach (Behaviour b in Live()) if (b.started) Dispatch(b, "LateUpdate", null);
            foreach (var d in destroys.ToArray())
                if (d.Value <= Time.time) { destroys.Remove(d); if (d.Key) DestroyNow(d.Key); }
            Input.EndFrame();
            if (pendingLoad != null && pendingLoad.progress < 0.9f) pendingLoad.progress = Math.Min(pendingLoad.progress + 0.3f, 0.9f);
            else if (pendingScene != null)
            {
                string s = pendingScene;
                AsyncOperation op = pendingLoad;
                pendingScene = null; pendingLoad = null;
                LoadScene(s);
                if (op != null) { op.isDone = true; op.progress = 1f; }
            }
        }

        static IEnumerable<Behaviour> Live()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && c.awoken) list.Add((Behaviour)c);
            }
            return list;
        }

        // ---- lifecycle ----
        internal static void Added(Component c)
        {
            if (deferred != null) { deferred.Add(c); return; }
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            Awake(c);
            RefreshEnable(c);
        }
        static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Dispatch(c, "Awake", null);
        }
        internal static void RefreshEnable(Component c)
        {
            if (deferred != null || !c.awoken) return;
            bool on = !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
            if (on == c.enableCalled) return;
            c.enableCalled = on;
            Dispatch(c, on ? "OnEnable" : "OnDisable", null);
        }
        internal static void ActiveChanged(GameObject go)
        {
            if (go.IsTemplate) return;
            bool on = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (on) { Awake(c); RefreshEnable(c); }
                else RefreshEnable(c);
            }
            if (!on) coroutines.RemoveAll(r => r.owner != null && r.owner.gameObject == go);
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.active) ActiveChanged(ch.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = obj as Component;
                if (c == null) { obj.destroyed = true; return; }
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c.enableCalled) { c.enableCalled = false; Dispatch(c, "OnDisable", null); }
                if (c.awoken) Dispatch(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Stop(c);
                return;
            }
            foreach (Component c in go.components.ToArray())
                if (c.enableCalled) { c.enableCalled = false; Dispatch(c, "OnDisable", null); }
            foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken) Dispatch(c, "OnDestroy", null);
                c.destroyed = true;
                Stop(c);
            }
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }
        static void Stop(Component c)
        {
            coroutines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        // ---- messages ----
        static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }
        internal static bool HasMethod(Component c, string name) { return Method(c.GetType(), name) != null; }

        /// <summary>Calls a message by name on the most-derived declaration; an exception is logged, as Unity does.</summary>
        internal static void Dispatch(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            object r;
            try
            {
                r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                string msg = e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace;
                Errors.Add(msg);
                Log(msg);
                return;
            }
            // Any message that returns an IEnumerator, Update included, starts a coroutine here;
            // Unity reports an error for an Update written as a coroutine.
            if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                // Unity refuses it with an error.
                string msg = "Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive";
                Errors.Add(msg);
                Log(msg);
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        static bool Waiting(Coroutine co)
        {
            if (co.waitUntil > Time.time) return true;
            if (co.waitFor is AsyncOperation) return !((AsyncOperation)co.waitFor).isDone;
            if (co.waitFor is Coroutine) return !((Coroutine)co.waitFor).done;
            return false;
        }
        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                if (co.done || co.owner == null || co.owner.destroyed) break;
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    string msg = e.GetType().Name + ": " + e.Message + " in coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace;
                    Errors.Add(msg);
                    Log(msg);
                    break;
                }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                co.waitFor = null;
                co.waitUntil = 0f;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else co.waitFor = y;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }
        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner == null || co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
                if (!Waiting(co)) Step(co);
            }
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == owner && i.method == method);
        }
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.OrderBy(x => x.at).ToArray())
            {
                if (!invokes.Contains(i) || i.at > Time.time) continue;
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.rate >= 0f) i.at += Math.Max(i.rate, 0.0001f); else invokes.Remove(i);
                Dispatch(i.owner, i.method, null);
            }
        }
    }
}
