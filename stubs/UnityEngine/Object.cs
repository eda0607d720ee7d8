// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>False for null and for a destroyed object, as in the engine.</summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0) => EngineLoop.destroys.Add(new Timed(obj, null, t));
        /// <summary>
        /// This stub can clone only a GameObject; passing a component throws InvalidCastException.
        /// Unity instead clones the component's game object and returns the matching copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)EngineLoop.Clone((GameObject)(Object)original);
        public static T[] FindObjectsOfType<T>() => EngineLoop.Scene(false).SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every new object gets a RectTransform here, where Unity gives a plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            EngineLoop.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Deactivating stops the coroutines of every behaviour below.</summary>
        public void SetActive(bool value)
        {
            active = value;
            if (!value)
            {
                foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true))
                {
                    b.routines.Clear();
                }
            }
        }

        /// <summary>The stand-in's inspector callback sets serialized fields before Awake runs.</summary>
        public T AddComponent<T>(Action<T> inspector = null) where T : Component, new() => (T)Attach(new T(), c => inspector?.Invoke((T)c));
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type), null);

        Component Attach(Component c, Action<Component> inspector)
        {
            c.gameObject = this;
            components.Add(c);
            inspector?.Invoke(c);
            EngineLoop.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            EngineLoop.Tree(this, includeInactive).SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                if (!value)
                {
                    Disabled();
                }
            }
        }

        internal virtual void Disabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Routine> routines = new List<Routine>();

        /// <summary>Runs to the first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine) => Run(new Routine { e = routine });
        public void StartCoroutine(string method) => Run(new Routine { e = (IEnumerator)EngineLoop.Call(this, method), name = method });
        public void StopCoroutine(string method) => routines.RemoveAll(r => r.name == method);
        public void Invoke(string method, float time) => EngineLoop.invokes.Add(new Timed(this, method, time));

        void Run(Routine r)
        {
            r.frame = EngineLoop.frameCount;
            routines.Add(r);
            if (!r.Step())
            {
                routines.Remove(r);
            }
        }
    }

    class Routine
    {
        public IEnumerator e;
        public string name;
        public float wait;
        public int frame;

        /// <summary>A WaitForSeconds waits scaled time; any other value waits one frame.</summary>
        public bool Step()
        {
            if (!e.MoveNext())
            {
                return false;
            }
            wait = e.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public Transform FindChild(string n) => children.FirstOrDefault(c => c.name == n);
        public void Translate(Vector3 v) => position += rotation * v;

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform is null)
            {
                EngineLoop.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p is null)
            {
                EngineLoop.roots.Add(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            // World position and rotation ignore every parent's localScale in this stub, while
            // Unity's world position also applies the parents' scale.
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
