// Stand-in engine (not Unity): Object (with Unity's "fake null"), GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform and the attributes SerializeField and RequireComponent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;

        /// <summary>Set when the object has been destroyed (at the end of the frame of Destroy).</summary>
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        /// <summary>Destroys the object at the end of the frame (a GameObject with its components and children).</summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            Engine.DestroyQueue.Add(obj);
        }

        /// <summary>A new active GameObject named original.name + "(Clone)" with fresh, wired and Awake'd components of the same types.</summary>
        public static GameObject Instantiate(GameObject original) => Engine.Instantiate(original);

        public static Object FindObjectOfType(Type type)
        {
            var objects = Engine.SceneObjects;
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (go.destroyed || !go.activeInHierarchy) continue;
                var list = go.components;
                for (int j = 0; j < list.Count; j++)
                {
                    if (!list[j].destroyed && type.IsInstanceOfType(list[j])) return list[j];
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            var objects = Engine.SceneObjects;
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : (other is null && destroyed);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isPrefab;
        private bool active = true;
        private readonly RectTransform rectTransform;

        public GameObject(string name) : this(name, false, true) { }

        internal GameObject(string name, bool prefab, bool inScene)
        {
            this.name = name;
            isPrefab = prefab;
            if (prefab) active = false;
            rectTransform = new RectTransform();
            rectTransform.gameObject = this;
            components.Add(rectTransform);
            if (inScene) Engine.SceneObjects.Add(this);
        }

        /// <summary>Always a RectTransform in this stand-in.</summary>
        public Transform transform => rectTransform;

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                Transform t = rectTransform;
                while (t != null)
                {
                    if (!t.gameObject.active) return false;
                    t = t.parentTransform;
                }
                return true;
            }
        }

        /// <summary>
        /// Only flips the flag; unlike Unity, no OnEnable or OnDisable runs on the object's scripts
        /// when it is switched on or off.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get => owner;
            internal set => owner = value;
        }

        public Transform transform => owner.transform;

        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set { if (owner != null) owner.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: unlike Unity, setting it runs no OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal Engine.Messages messages;
        internal Action startCall;
        internal Action updateCall;

        /// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;
        private Vector3 scale = Vector3.one;
        private Vector3 euler;

        /// <summary>Keeps the local position and angles (every caller passes worldPositionStays false).</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition
        {
            get => local;
            set => local = value;
        }

        /// <summary>World position: the parents' positions plus the local one (no rotation or scale).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 localScale
        {
            get => scale;
            set => scale = value;
        }

        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = value;
        }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 size = new Vector2(100f, 100f);

        /// <summary>The local position's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { Vector3 p = localPosition; localPosition = new Vector3(value.x, value.y, p.z); }
        }

        public Vector2 sizeDelta
        {
            get => size;
            set => size = value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
