// Stand-in for Unity's object model: Object, GameObject, Component, Transform and RectTransform,
// with active flags, component lookup, Instantiate (cloning a whole hierarchy and remapping the
// references inside it) and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        /// <summary>
        /// The argument is cast to GameObject, so a Component or other asset reaches Engine.Clone
        /// as null. Unity instead clones a component's whole GameObject and returns the matching
        /// component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone(original as GameObject);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        internal bool blank;

        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when it is given a tag that is
        /// not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform as its Transform at index 0, and the transform
            // property relies on that. Unity gives objects outside a canvas a plain Transform.
            AddInternal(new RectTransform());
            Engine.Register(this);
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfValue || t.gameObject.isAsset)
                    {
                        return false;
                    }
                }
                return !destroyed;
            }
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            var before = Engine.ActiveBehaviours(this);
            activeSelfValue = value;
            Engine.ActivityChanged(this, before);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            var found = components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
            // For a blank object, asking for a missing type that Engine.IsEnginePart accepts adds
            // that component and returns it, and GetComponentInChildren falls back to this too.
            // Unity's GetComponent never adds a component and gives null.
            if (found == null && blank && Engine.IsEnginePart(type))
            {
                found = AddComponent(type);
            }
            return found;
        }
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            return found == null && blank ? GetComponent<T>() : found;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var go in transform.Walk().Select(t => t.gameObject))
            {
                if (includeInactive || go.activeInHierarchy || go.isAsset)
                {
                    list.AddRange(go.GetComponents<T>());
                }
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            AddInternal(c);
            Engine.Created(c);
            return c;
        }

        internal void AddInternal(Component c)
        {
            c.gameObjectValue = this;
            components.Add(c);
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName);
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject => gameObjectValue;
        public Transform transform => gameObjectValue.transform;
        public override string name { get => gameObjectValue?.name; set => gameObjectValue.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                bool wasActive = isActiveAndEnabled;
                enabledValue = value;
                Engine.EnabledChanged(this, wasActive);
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObject != null && gameObject.activeInHierarchy;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value);
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            var before = Engine.ActiveBehaviours(gameObject);
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            // Only the world position is kept. Unlike Unity, the world rotation and scale are not
            // kept, so the child's local rotation and scale now combine with the new parent's.
            if (worldPositionStays)
            {
                position = pos;
            }
            Engine.ActivityChanged(gameObject, before);
        }

        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        internal IEnumerable<Transform> Walk()
        {
            yield return this;
            foreach (var c in children.ToList())
            {
                foreach (var t in c.Walk())
                {
                    yield return t;
                }
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
