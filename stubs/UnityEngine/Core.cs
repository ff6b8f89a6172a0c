// Stand-in for the engine's object model: Object, GameObject, Component, MonoBehaviour and
// Transform. Only the members the game scripts call are here; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("host")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t)
        {
            if (o is not null) Engine.destroys.Add((o, Engine.now + t));
        }

        /// <summary>Copies the object with its children and its components' field values, names the
        /// copy "NAME(Clone)", puts it in the scene and runs Awake.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AddRoot(copy);
            Engine.AwakeAll(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, parent);
            map[source] = copy;
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.placeholder = source.placeholder;
            Transform t = copy.transform, s = source.transform;
            t.localPosition = s.localPosition; t.localEuler = s.localEuler; t.localScale = s.localScale;
            map[s] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in s.children) Clone(child.gameObject, t, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Every instance field, private ones included, is copied here, whereas Unity copies
            // only serialized fields and leaves the others as a new instance has them.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    f.SetValue(to, v);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder;
        internal bool inRoots;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, null) { Engine.AddRoot(this); }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (parent != null) { transform.parentTransform = parent; parent.children.Add(transform); }
        }

        public GameObject gameObject { get { return this; } }

        internal bool inScene { get { return !destroyed && transform.root.gameObject.inRoots; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && inScene && !Engine.loading) Engine.AwakeAll(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy && !Engine.loading) Engine.Awake(c);
            return c;
        }

        /// <summary>Returns the attached T or a subclass of T. Where none is attached, a blank engine T
        /// is added; a game script is added only on a placeholder made by Find.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            // Where nothing is attached, this adds a blank component when T is an engine type, or
            // any component on a Find placeholder; Unity returns null instead.
            if (typeof(T).Assembly == typeof(GameObject).Assembly || placeholder && typeof(Component).IsAssignableFrom(typeof(T)))
                return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject o in transform.Descendants())
                foreach (Component c in o.components)
                    if (c is T found && !c.destroyed && o.activeInHierarchy) return found;
            // Where no active object in the tree holds a T, this falls back to GetComponent and so
            // can add a blank one; Unity returns null.
            return GetComponent<T>();
        }

        /// <summary>The active object of that name; where the scene holds none at all, a blank
        /// placeholder is made once and kept in the scene.</summary>
        public static GameObject Find(string name)
        {
            GameObject any = null;
            foreach (GameObject o in Engine.SceneObjects())
            {
                if (o.name != name) continue;
                if (o.activeInHierarchy) return o;
                any = o;
            }
            if (any != null) return null;
            // A name with no object at all gives a new placeholder left in the scene, unlike
            // Unity, which returns null; a name held only by inactive objects gives null in both.
            return new GameObject(name) { placeholder = true };
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws;
            // placeholders are skipped.
            return Engine.SceneObjects().Where(o => o.tag == tag && !o.placeholder && o.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once, up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public void StopCoroutine(Coroutine c)
        {
            if (c != null) c.done = true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Vector3 localEuler;

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return gameObject;
            foreach (Transform c in children.ToList())
                foreach (GameObject o in c.Descendants()) yield return o;
        }

        /// <summary>Keeps the world position when the parent changes.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.RemoveRoot(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.AddRoot(gameObject);
                position = world;
            }
        }

        float worldZ { get { return localEuler.z + (parentTransform == null ? 0 : parentTransform.worldZ); } }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 s = parentTransform.localScale;
                return parentTransform.position + Turn(new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z), parentTransform.worldZ);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.localScale, v = Turn(value - parentTransform.position, -parentTransform.worldZ);
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(localEuler.x), Wrap(localEuler.y), Wrap(localEuler.z)); }
            set { localEuler = value; }
        }

        public Quaternion rotation
        {
            // Only the z angle is kept; Unity keeps a full 3D rotation.
            get { return Quaternion.Euler(0, 0, Wrap(worldZ)); }
            set { localEuler = new Vector3(0, 0, value.eulerAngles.z - (parentTransform == null ? 0 : parentTransform.worldZ)); }
        }

        public Vector3 right { get { return Turn(new Vector3(1, 0, 0), worldZ); } }
        public Vector3 up { get { return Turn(new Vector3(0, 1, 0), worldZ); } }

        public void Rotate(Vector3 euler) { localEuler = localEuler + euler; }
        public void Translate(Vector3 v) { position = position + Turn(v, worldZ); }

        /// <summary>Returns the child of that name, or a blank child where there is none (missing art).</summary>
        public Transform Find(string n)
        {
            foreach (Transform c in children)
                if (c.gameObject.name == n && !c.destroyed) return c;
            // With no such child a blank child is made and returned, unlike Unity, which returns
            // null; the name is matched whole, where Unity also follows a "/" path.
            return new GameObject(n, this).transform;
        }
    }
}
