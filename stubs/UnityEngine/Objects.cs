// Stand-in of the engine's object model: objects, game objects, components, transforms and
// scripts. Only the members that the game's scripts and the example's scenes use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone(original, null);
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            Engine.Wake(clone);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            GameObject clone = Engine.Clone(original, parent);
            // Only the world position is kept; Unity with instantiateInWorldSpace also keeps the
            // world rotation and scale.
            if (instantiateInWorldSpace) clone.transform.position = original.transform.position;
            Engine.Wake(clone);
            return clone;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool isAsset => transform.root.gameObject.asset;

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// No OnEnable or OnDisable is called here; activating only wakes scripts not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        /// <summary>Calls the named method, public or not, on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Objects with no script that has the method are passed over silently; Unity's default
            // for SendMessage reports an error when nothing receives it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        /// <summary>The first active scene object with this name.</summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            Relink(value);
            if (worldPositionStays) position = world;
        }

        internal void Relink(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScale;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        /// <summary>World position: the parent's position plus the parent's scale times the local position.</summary>
        public Vector3 position
        {
            // Rotation is ignored: world position comes from the parent's position and lossy scale
            // only, where Unity also applies the parent's rotation.
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 s = parentTransform.lossyScale, p = parentTransform.position;
                return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale, p = parentTransform.position;
                localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>Turns the position around point by angle degrees about axis (only the z axis is used in 2D).</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the position moves and only axis.z counts; Unity's RotateAround also turns the
            // transform's rotation.
            double rad = angle * axis.z * Math.PI / 180;
            Vector3 d = position - point;
            float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
            position = point + new Vector3(d.x * cos - d.y * sin, d.x * sin + d.y * cos, d.z);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            if (c.Step()) Engine.coroutines.Add(c);
            return c;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable is called on the new instance here, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float waitUntil;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        /// <summary>
        /// Coroutines stop here only when the owner's object is destroyed; Unity also stops them
        /// when that object is deactivated.
        /// </summary>
        internal bool Alive => owner != null && !owner.gameObject.destroyed;

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal bool Step()
        {
            steppedFrame = Time.frameCount;
            if (!routine.MoveNext()) return false;
            // Only WaitForSeconds delays; any other yielded value, including null or another
            // Coroutine, waits one frame here, whereas Unity waits for a yielded Coroutine to
            // finish.
            waitUntil = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal bool Ready => Time.frameCount > steppedFrame && Time.time + 0.0001f >= waitUntil;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
