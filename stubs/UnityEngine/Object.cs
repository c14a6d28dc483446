// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool destroyed => false;

        /// <summary>A copy of a GameObject with its components and children, at the same position, active.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            // Unlike Unity, the copy keeps the original's name without '(Clone)' and is made
            // active even when the original is inactive. Anything but a GameObject throws
            // InvalidCastException.
            GameObject copy = source.Copy();
            copy.transform.position = source.transform.position;
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys at the end of the frame; here the object goes at once, and a
            // component passed in throws instead of being removed.
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).Remove();
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || b is null) && (a is null || a.destroyed) && (b is null || b.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool isStatic;
        private bool _active = true;
        private bool _destroyed;
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            _components.Add(new Transform { gameObject = this });
        }

        internal override bool destroyed => _destroyed;
        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => !_destroyed && _active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            _active = value;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type));
            Engine.Awake(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            // Unity reads a name containing '/' as a path; here only whole names match.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined finds nothing here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, isStatic = isStatic, _active = _active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Copy().transform.Attach(copy.transform);
            }
            // Component fields are copied shallowly, so references to the original's objects are
            // not redirected to the copy's objects, as Unity does.
            Component[] copies = _components.Skip(1).Select(c => copy.Attach(c.Clone())).ToArray();
            foreach (Component component in copies)
            {
                Engine.Awake(component);
            }
            return copy;
        }

        internal void Remove()
        {
            if (_destroyed)
            {
                return;
            }
            _destroyed = true;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
            transform.Attach(null);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => gameObject.destroyed;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        /// <summary>The object's own components first, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }

        internal Component Clone()
        {
            Component copy = (Component)MemberwiseClone();
            copy.Copied();
            return copy;
        }

        /// <summary>Lets a copied component drop the state that belongs to its original.</summary>
        internal virtual void Copied()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.coroutines.Remove(routine);
        }

        internal override void Copied()
        {
            started = false;
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Quaternion rotation { get; set; } = new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>The parent's position plus localPosition times the parent's localScale, component by component.</summary>
        public Vector3 position
        {
            get
            {
                if (_parent is null)
                {
                    return localPosition;
                }
                Vector3 origin = _parent.position;
                Vector3 scale = _parent.localScale;
                return new Vector3(origin.x + localPosition.x * scale.x, origin.y + localPosition.y * scale.y, origin.z + localPosition.z * scale.z);
            }
            set
            {
                if (_parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 origin = _parent.position;
                Vector3 scale = _parent.localScale;
                localPosition = new Vector3((value.x - origin.x) / scale.x, (value.y - origin.y) / scale.y, (value.z - origin.z) / scale.z);
            }
        }

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        public Transform Find(string name)
        {
            // Only direct children are searched, by exact name; Unity's Find also takes paths with
            // '/'.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        internal void Attach(Transform parent)
        {
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
        }
    }
}
