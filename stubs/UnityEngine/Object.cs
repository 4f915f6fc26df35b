// Stand-in for the Unity engine (not Unity's code): objects, GameObjects, components and transforms,
// with Unity's fake null, delayed Destroy, Instantiate of whole hierarchies and Find by name, path or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public string name
        {
            get { Component c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objectName; }
            set { Component c = this as Component; if (c != null && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns only the name. Unity appends the type in brackets, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Engine.Clone(original);
            GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return clone;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        /// <summary>
        /// Marks the root of whatever hierarchy holds obj. Unity keeps only root objects and warns
        /// when it is given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.Root().gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Accepts any string. Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        /// <summary>
        /// Has no range check. Unity rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        /// <summary>Host: active with all its parents, as the player would see it.</summary>
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.AwakeAll(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform) transform = (Transform)c;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(list);
            return list.ToArray();
        }
        void Collect<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            foreach (Transform child in transform.children) child.gameObject.Collect(list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return transform is RectTransform ? transform : Engine.ToRect(this);
            if (typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type)) Engine.ToRect(this);
            Component c = Attach((Component)Activator.CreateInstance(type));
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Engine.Awaken(mb);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy && go.transform.Matches(name)) return go;
            return null;
        }

        /// <summary>
        /// An undefined tag gives null here, and an empty array from FindGameObjectsWithTag. Unity
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal virtual void AfterClone() { destroyed = false; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        /// <summary>
        /// Also searches inactive parents. Unity's default returns only components on active
        /// GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: changing it calls no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 scale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value.normalized; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        internal Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos); }
            set
            {
                if (parentTransform == null) { localPos = value; return; }
                Vector3 p = parentTransform.rotation.inverse * (value - parentTransform.position), s = parentTransform.lossyScale;
                localPos = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = (parentTransform == null ? value : parentTransform.rotation.inverse * value).normalized; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
            // Uses only the x and y of value and turns about z. Unity rotates from the x axis to
            // value in full 3D.
            set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    if (value.gameObject.asset) Engine.MarkAsset(gameObject);
                    Vector3 ps = value.lossyScale;
                    scale = new Vector3(ps.x == 0 ? 0 : s.x / ps.x, ps.y == 0 ? 0 : s.y / ps.y, ps.z == 0 ? 0 : s.z / ps.z);
                }
                else scale = s;
                position = p;
                rotation = r;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(float x, float y, float z) { localRotation = localRot * Quaternion.Euler(x, y, z); }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }

        internal bool Matches(string path)
        {
            string[] parts = path.Split('/');
            Transform t = this;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != parts[i]) return false;
                t = t.parentTransform;
            }
            return true;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Maps straight onto localPosition. In Unity, anchoredPosition is measured from the
        /// anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }
}
