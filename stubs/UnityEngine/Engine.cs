// Stand-in of the engine's runtime: the frame loop, scene loading, time, input, logging and the
// lifecycle calls of scripts. The host (example/) drives it through the Engine class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: loads scenes, presses keys and runs frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static bool building;
        internal static string pendingScene;
        internal static Scene activeScene;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseAfterFrame = new HashSet<KeyCode>();

        /// <summary>Scene names in build order; LoadScene by index reads it.</summary>
        public static string[] buildOrder = new string[0];
        /// <summary>Builds the objects of the named scene; set by the host.</summary>
        public static Action<string> sceneBuilder;
        /// <summary>Set by Application.Quit; the host ends after the frame.</summary>
        public static bool quitRequested;
        /// <summary>Exceptions thrown by scripts; each is printed and the frame goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Runs after the coroutines of each frame; the tween library hooks in here.</summary>
        public static event Action tweens;

        /// <summary>Forgets every object, key, timer and request, as at the program's start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); held.Clear(); down.Clear();
            releaseAfterFrame.Clear(); errors.Clear();
            pendingScene = null; quitRequested = false;
            Time.time = 0; Time.frameCount = 0;
        }

        /// <summary>Marks a built object as a prefab asset: never awake, updated or found.</summary>
        public static GameObject MakeAsset(GameObject prefab)
        {
            prefab.asset = true;
            return prefab;
        }

        public static void Press(KeyCode key) { Hold(key); releaseAfterFrame.Add(key); }
        public static void Hold(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) => held.Remove(key);

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToList();

        static IEnumerable<MonoBehaviour> Live(Func<MonoBehaviour, bool> ready) =>
            SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => !b.destroyed && !b.gameObject.destroyed && b.enabled && b.gameObject.activeInHierarchy && ready(b));

        /// <summary>Unloads the scene's objects (assets stay) and builds the named one at once.</summary>
        public static void LoadNow(string name)
        {
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null)) DestroyNow(g);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            activeScene = new Scene { name = name, buildIndex = Array.IndexOf(buildOrder, name) };
            building = true;
            try { sceneBuilder(name); }
            finally { building = false; }
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null)) Wake(g);
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, tweens, destruction, scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live(b => b.awoken && !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, with one 0.02 second physics step;
            // Unity runs it zero or more times per frame as fixed time builds up.
            foreach (MonoBehaviour b in Live(b => b.started)) Call(b, "FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour b in Live(b => b.started)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.Alive) coroutines.Remove(c);
                else if (c.Ready && !Guard(c.Step)) coroutines.Remove(c);
            }
            tweens?.Invoke();
            foreach (var d in destroyQueue.Where(d => d.time <= Time.time + 0.0001f).ToList())
            {
                destroyQueue.Remove(d);
                if (!d.obj.destroyed) DestroyNow(d.obj);
            }
            down.Clear();
            held.ExceptWith(releaseAfterFrame);
            releaseAfterFrame.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        static bool Guard(Func<bool> step)
        {
            try { return step(); }
            catch (Exception e) { Report(e); return false; }
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Console.WriteLine($"[error] {e.GetType().Name}: {e.Message}");
        }

        /// <summary>Calls a method by name, public or not, with no argument or one; a thrown exception is reported.</summary>
        internal static void Call(object target, string methodName, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, arg);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static MethodInfo FindMethod(Type type, string name, object arg)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && arg == null) return m;
                    if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) return m;
                }
            return null;
        }

        /// <summary>Awakes the object's scripts and its children's, once, if it is an active scene object.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy || g.isAsset) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                // Only Awake is called; Unity also calls OnEnable on an enabled script right after
                // its Awake.
                Call(b, "Awake");
            }
            foreach (Transform child in g.transform) Wake(child.gameObject);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroyQueue.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToList()) DestroyNow(c);
                g.transform.Relink(null);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Copies a hierarchy with its components. Public and [SerializeField] fields are copied
        /// (lists into new lists, button calls anew); references into the copied hierarchy point at
        /// the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, parent, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            return root;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name, from.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
            {
                tag = from.tag,
                layer = from.layer
            };
            if (!from.activeSelf) to.SetActive(false);
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.Relink(parent);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localScale = from.transform.localScale;
            to.transform.localRotation = from.transform.localRotation;
            if (from.transform is RectTransform r) ((RectTransform)to.transform).rect = r.rect;
            foreach (Component c in from.components.Where(c => !(c is Transform)))
                map[c] = to.AddComponent(c.GetType());
            foreach (Transform child in from.transform) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        /// <summary>
        /// Generic lists get new copies, but arrays and other class values are shared with the
        /// original as they stand, since arrays are not generic types; Unity's serialization gives
        /// the copy its own arrays and serializable class instances.
        /// </summary>
        internal static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copied.Add(MapValue(item, map));
                return copied;
            }
            if (value is Events.UnityEvent e) return e.Copy(map);
            return value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds for every frame; in Unity it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Space, A, C, D, F, G, K, L, R, S, T, V, W, X, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        /// <summary>
        /// Only the button named Jump exists here, held through Space; Unity reads buttons from its
        /// input settings.
        /// </summary>
        public static bool GetButton(string button) => button == "Jump" && GetKey(KeyCode.Space);

        /// <summary>
        /// Only Horizontal and Vertical exist here, from the arrow keys or WASD, and give -1, 0 or
        /// 1; any other axis name gives 0.
        /// </summary>
        public static float GetAxisRaw(string axis)
        {
            if (axis == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            if (axis == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            return 0;
        }

        static float Axis(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag that the host reads after the frame; in Unity this closes the running
        /// player.
        /// </summary>
        public static void Quit() => Engine.quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }

        /// <summary>
        /// Gives the root objects of whatever is loaded, not of the scene this value names.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            Engine.SceneObjects().Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildOrder.Length)
                Debug.Log($"Scene with build index {sceneBuildIndex} is not in the build");
            else Engine.pendingScene = Engine.buildOrder[sceneBuildIndex];
        }

        public static void LoadScene(string sceneName)
        {
            if (Array.IndexOf(Engine.buildOrder, sceneName) < 0) Debug.Log($"Scene '{sceneName}' is not in the build");
            else Engine.pendingScene = sceneName;
        }
    }
}
