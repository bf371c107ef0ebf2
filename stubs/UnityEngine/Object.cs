// Stand-in for the Unity engine: objects, game objects, components and transforms. Not the engine: no
// renderer, no asset pipeline; just the object model the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        public override bool Equals(object other) { return other is Object obj ? this == obj : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Clone(original as GameObject, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Components (or game objects) of that type on active game objects, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        /// <summary>A UI object gets a RectTransform when the types name it.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
            Engine.Refresh();
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Engine.Refresh();
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour) Engine.behaviours.Add(behaviour);
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>Itself first, then its children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        /// <summary>Calls the method on every script of this object (the host delivers contacts this way).</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(script, methodName, new[] { value });
        }

        static IEnumerable<GameObject> Active() { return Engine.objects.ToArray().Where(go => go.activeInHierarchy); }

        public static GameObject Find(string name) { return Active().FirstOrDefault(go => go.name == name); }

        public static GameObject FindWithTag(string tag) { return Active().FirstOrDefault(go => go.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(go => go.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true, awoken, isOn, started;

        public bool enabled
        {
            get { return enabledFlag; }
            set { enabledFlag = value; Engine.Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        /// <summary>Calls the method; one that returns an IEnumerator then runs as a coroutine.</summary>
        public void StartCoroutine(string methodName, object value = null)
        {
            if (Engine.Call(this, methodName, new[] { value }) is System.Collections.IEnumerator routine) Engine.Step(this, routine);
        }
    }

    /// <summary>
    /// Positions add up along the parents; rotation and scale stay each object's own (nothing here renders).
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if ((object)parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if ((object)value != null) value.children.Add(this);
                position = world;
                Engine.Refresh();
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
