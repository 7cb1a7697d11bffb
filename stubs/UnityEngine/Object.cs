// Stand-in for the engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour. Scene bookkeeping and the frame loop live in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsDestroyed { get { return false; } }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast means only a GameObject can be cloned here; Unity also clones a component
            // along with its object, but passing one here throws InvalidCastException.
            return Engine.Instantiate((GameObject)original, position, rotation);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored, while Unity would remove it from its object.
            if (obj is GameObject) Engine.Destroy((GameObject)obj);
        }

        /// <summary>The components of this type on active objects of the running scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var found = new List<T>();
            foreach (var go in Engine.Objects)
                if (go.IsLive)
                    foreach (var c in go.components)
                        if (c is T) found.Add((T)c);
            return found.ToArray();
        }

        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsDestroyed;
            bool bNull = (object)b == null || b.IsDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool prefab;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        internal override bool IsDestroyed { get { return destroyed; } }
        internal bool IsLive { get { return !destroyed && !prefab && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.owner = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
                if (c is T) return c as T;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Active objects only: this one and its descendants, depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : class
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components)
                if (c is T) found.Add(c as T);
            foreach (var child in go.transform.children)
                Collect(child.gameObject, found);
        }

        /// <summary>The first active object with this name in the running scene.</summary>
        public static GameObject Find(string name)
        {
            // Whole names are compared only, while Unity treats a slash in the name as a path
            // through the hierarchy.
            foreach (var go in Engine.Objects)
                if (go.name == name && go.IsLive) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            var found = new List<GameObject>();
            foreach (var go in Engine.Objects)
                if (go.tag == tag && go.IsLive) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        internal override bool IsDestroyed { get { return owner.destroyed; } }
        internal virtual bool IsEnabled { get { return true; } }
        internal bool IsLive { get { return IsEnabled && owner.IsLive; } }

        public bool CompareTag(string tag) { return owner.tag == tag; }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }

        /// <summary>
        /// Inactive objects are searched too, unlike Unity, whose default returns components on
        /// active objects only.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A copy of the engine's own component for a clone; scripts are copied by Engine.</summary>
        internal Component CloneBare()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal override bool IsEnabled { get { return enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Writes to the console, while Unity passes the message to Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Only position and rotation are kept; localScale stays as it was, so world scale
            // changes, while Unity adjusts the scale to keep it.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPos : parent.TransformPoint(localPos); }
            set { localPos = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRot : parent.rotation * localRot; }
            set { localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// Write-only here, while Unity can also read the angles back.
        /// </summary>
        public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>True for parent itself and for any of its descendants.</summary>
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parent)
                if (t == parent) return true;
            return false;
        }

        public Transform FindChild(string name)
        {
            foreach (var child in children)
                if (child.gameObject.name == name) return child;
            return null;
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }
    }
}
