// Stand-in for the Unity engine: the frame loop, scenes, time, input and the engine's static services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    class Timed
    {
        public Object target;
        public string method;
        public float time;
        public Timed(Object target, string method, float time) { this.target = target; this.method = method; this.time = time; }
    }

    /// <summary>
    /// Stand-in only: the driver that the host calls to run frames, and its scene registry.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Timed> invokes = new List<Timed>(), destroys = new List<Timed>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pending, sceneName = "";
        internal static int frameCount;

        public static IReadOnlyList<GameObject> Roots => roots;
        public static void Register(string scene, Action builder) => builders[scene] = builder;

        /// <summary>Keeps a prefab out of the scene: not updated, not found, kept over scene loads.</summary>
        public static void Prefab(GameObject go) => roots.Remove(go);

        /// <summary>
        /// Runs one frame: Start, the player's input (handled there, as the event system does), Update,
        /// coroutines, invokes, OnGUI, destroys, then a pending scene load.
        /// </summary>
        public static void Frame(float dt = 1 / 30f, Action input = null)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            List<MonoBehaviour> fresh;
            while ((fresh = Live(true).Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            input?.Invoke();
            Each(Live(true), b => b.started && b.enabled, b => Call(b, "Update"));
            // Coroutines of a disabled behaviour keep running, as in Unity, but those on an
            // inactive object are only skipped and go on once it is active again, while Unity
            // stops them when the object is deactivated.
            Each(Live(false), b => true, b =>
            {
                foreach (Routine r in b.routines.ToList().Where(r => r.frame < frameCount && b.routines.Contains(r)))
                {
                    if ((r.wait -= Time.deltaTime) <= 0 && !r.Step())
                    {
                        b.routines.Remove(r);
                    }
                }
            });
            foreach (Timed t in Due(invokes))
            {
                Call(t.target, t.method);
            }
            // OnGUI runs once per frame here; Unity calls it once for each GUI event, at least for
            // layout and repaint.
            Each(Live(true), b => b.enabled, b => Call(b, "OnGUI"));
            Due(destroys).ForEach(t => Kill(t.target));
            Input.EndFrame();
            if (pending != null)
            {
                sceneName = pending;
                pending = null;
                roots.ToList().ForEach(Kill);
                // A name with no registered builder throws KeyNotFoundException here after the old
                // scene is gone, while Unity logs an error for a scene missing from the build and
                // keeps the current one.
                builders[sceneName]();
            }
        }

        static List<Timed> Due(List<Timed> list)
        {
            List<Timed> due = list.Where(t => (t.time -= Time.deltaTime) <= 0 && t.target).ToList();
            list.RemoveAll(t => t.time <= 0);
            return due;
        }

        static void Each(List<MonoBehaviour> list, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour b in list.Where(b => b && b.gameObject.activeInHierarchy && when(b)))
            {
                act(b);
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.active)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject, includeInactive)));
        }

        internal static IEnumerable<GameObject> Scene(bool includeInactive) => roots.ToList().SelectMany(r => Tree(r, includeInactive));

        static List<MonoBehaviour> Live(bool enabledOnly) =>
            Scene(false).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => !enabledOnly || b.enabled).ToList();

        /// <summary>Calls a message method (Awake, Start, Update, OnGUI, ...) by name, private ones too.</summary>
        internal static object Call(object target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = m;
            }
            try
            {
                return m?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static void Kill(Object o)
        {
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = (GameObject)o;
            go.transform.SetParent(null);
            roots.Remove(go);
            foreach (GameObject g in Tree(go, true).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(k => k.destroyed = true);
            }
        }

        /// <summary>
        /// Copies the whole hierarchy with its components; references that point inside the original
        /// point at the copy. Events start empty and materials are copied, as the engine does.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every field, private ones too, is carried over here, and Remap passes lists
                    // and plain class objects through uncopied; Unity's Instantiate copies only
                    // serialized fields and builds new lists and objects for them.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(c, Remap(f.GetValue(c), map));
                    }
                }
                if (c is MonoBehaviour b)
                {
                    b.routines = new List<Routine>();
                    b.started = false;
                }
            }
            foreach (Component c in copy.GetComponentsInChildren<Component>(true))
            {
                // Awake runs here on every copied component, under inactive objects too, while
                // Unity calls it only once the object is active.
                Call(c, "Awake");
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.ContainsKey(o):
                    return map[o];
                case Object[] array:
                    Array a = (Array)array.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        a.SetValue(Remap(a.GetValue(i), map), i);
                    }
                    return a;
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case Material m:
                    return new Material { color = m.color };
            }
            return value;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { active = source.active };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Copy();
                k.gameObject = go;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform t in source.transform.children)
            {
                Copy(t.gameObject, go.transform, map);
            }
            return go;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1024 by 768 here, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>
        /// Quit only prints a line here and the run goes on, while a built Unity player closes.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) => store.TryGetValue(key, out object v) ? (T)v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => store[key] = value;
        public static void SetFloat(string key, float value) => store[key] = value;
        public static void SetString(string key, string value) => store[key] = value;
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteAll() => store.Clear();
    }

    public enum KeyCode { A, D, S, W }

    /// <summary>The host sets the state of the next frame; presses and axes last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<string> presses = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button) => presses.Contains("down" + button);
        public static bool GetMouseButtonUp(int button) => presses.Contains("up" + button);
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void SetMouseButton(int button, bool down) => presses.Add((down ? "down" : "up") + button);
        public static void SetAxis(string axis, float value) => axes[axis] = value;
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                keys.Add(key);
            }
            else
            {
                keys.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            presses.Clear();
            axes.Clear();
        }
    }

    public static class GUI
    {
        /// <summary>True in the frame in which the mouse went down inside the rect (GUI y grows downward).</summary>
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        public static void Label(Rect position, string text) { }
    }

    public static class Physics
    {
        /// <summary>Nearest hit against the scene's box colliders, taken as axis-aligned boxes.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 c = box.transform.position + box.center;
                // near starts at 0, so a ray starting inside a box hits it at its own origin,
                // whereas Unity's Raycast misses a collider that contains the origin; box scale is
                // also ignored here.
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i] - c[i], d = ray.direction[i], h = box.size[i] / 2;
                    if (Math.Abs(d) < 1e-9f)
                    {
                        far = Math.Abs(o) > h ? -1 : far;
                        continue;
                    }
                    near = Math.Max(near, Math.Min((-h - o) / d, (h - o) / d));
                    far = Math.Min(far, Math.Max((-h - o) / d, (h - o) / d));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hit.point = ray.origin + ray.direction * near;
                }
            }
            return best < float.MaxValue;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame by the builder the host registered.</summary>
        public static void LoadScene(string name) => EngineLoop.pending = name;
        public static Scene GetActiveScene() => new Scene { name = EngineLoop.sceneName };
    }
}
