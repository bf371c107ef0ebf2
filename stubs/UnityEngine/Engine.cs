// Stand-in for the Unity engine: the host's side of it. It calls the scripts' lifecycle methods, runs the frame
// loop (fixed steps, updates, invokes, coroutines, delayed destroys), copies prefabs and logs script exceptions
// the way the engine does. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float fixedStep = 0.02f;

        /// <summary>Layer names by index, registered by the host.</summary>
        public static readonly List<string> layers = new List<string> { "Default" };

        public static int exceptionCount { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static double time, fixedTime, deltaTime;
        internal static bool inFixedStep;
        /// <summary>The clock scripts see: the fixed step's time inside FixedUpdate, else the frame's.</summary>
        internal static double now { get { return inFixedStep ? fixedTime : time; } }

        class Pending
        {
            public Object target;
            public string method;
            public IEnumerator routine;
            public double due;
            public bool endOfFrame;
            public int frame;
        }

        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> routines = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame, loading;

        /// <summary>Builds a scene: objects made inside wake only when the whole scene stands, in creation order.</summary>
        public static void Load(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            Refresh();
        }

        /// <summary>Destroys everything and resets the clocks and input, so a fresh scene can be loaded.</summary>
        public static void Unload()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            time = fixedTime = deltaTime = 0;
            frame = 0;
            exceptionCount = 0;
            Input.touches = new Touch[0];
        }

        /// <summary>One frame: pending Starts, fixed steps, Update, invokes and coroutines, end of frame, destroys.</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            time += seconds;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.started && b.isOn)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // A long frame runs every fixed step it covers here; Unity caps the time one frame can
            // add by Time.maximumDeltaTime.
            while (fixedTime + fixedStep <= time + 1e-6)
            {
                fixedTime += fixedStep;
                inFixedStep = true;
                ForRunning("FixedUpdate");
                foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Step(fixedStep);
                inFixedStep = false;
            }
            deltaTime = seconds;
            ForRunning("Update");
            for (Pending due; (due = invokes.Where(p => p.due <= time).OrderBy(p => p.due).FirstOrDefault()) != null;)
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Call(due.target, due.method, null);
            }
            ResumeRoutines(false);
            ResumeRoutines(true);
            foreach (Pending due in destroys.Where(p => p.due <= time).ToArray())
            {
                destroys.Remove(due);
                DestroyNow(due.target);
            }
        }

        /// <summary>Calls the method on every script, as for OnApplicationQuit.</summary>
        public static void Broadcast(string method, object[] args = null)
        {
            foreach (Behaviour b in behaviours.ToArray()) Call(b, method, args);
        }

        /// <summary>Runs script code; an exception is logged and the caller goes on, as in the engine.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        static void LogException(Exception e)
        {
            exceptionCount++;
            Console.Error.WriteLine(e.ToString());
        }

        static void ForRunning(string method)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.started && b.isOn) Call(b, method, null);
            }
        }

        internal static object Call(object target, string name, object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
                methods[(type, name)] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (Exception e) { LogException(e); }
            return null;
        }

        /// <summary>Wakes what has become active (Awake, then OnEnable) and tells what changed OnEnable/OnDisable.</summary>
        internal static void Refresh()
        {
            if (loading > 0) return;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.destroyed) continue;
                bool active = b.gameObject.activeInHierarchy;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
                bool on = !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
                if (on != b.isOn)
                {
                    b.isOn = on;
                    Call(b, on ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float seconds)
        {
            invokes.Add(new Pending { target = target, method = method, due = now + seconds });
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForEndOfFrame the end of this one.</summary>
        internal static void Step(Object owner, IEnumerator routine)
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            // Any yielded value other than WaitForEndOfFrame resumes the next frame here, while
            // Unity waits out a WaitForSeconds or a nested coroutine.
            if (more) routines.Add(new Pending { target = owner, routine = routine, endOfFrame = routine.Current is WaitForEndOfFrame, frame = frame });
        }

        static void ResumeRoutines(bool endOfFrame)
        {
            foreach (Pending p in routines.Where(p => p.endOfFrame == endOfFrame && (endOfFrame || p.frame < frame)).ToArray())
            {
                routines.Remove(p);
                // Only destruction stops a coroutine here; Unity also stops an object's coroutines
                // when that object is deactivated.
                if (!p.target.destroyed) Step(p.target, p.routine);
            }
        }

        internal static void Destroy(Object obj, float seconds)
        {
            if ((object)obj != null && !obj.destroyed) destroys.Add(new Pending { target = obj, due = now + seconds });
        }

        /// <summary>
        /// Only OnDisable is called on the way out; OnDestroy is never called here, unlike Unity,
        /// which calls it on each destroyed script.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                GameObject[] tree = Tree(go).ToArray();
                foreach (Behaviour b in tree.SelectMany(g => g.components).OfType<Behaviour>()) Disable(b);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component component)
            {
                if (component is Behaviour b) Disable(b);
                Forget(component);
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(child => Tree(child.gameObject)));
        }

        static void Disable(Behaviour b)
        {
            if (!b.isOn) return;
            b.isOn = false;
            Call(b, "OnDisable", null);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
        }

        /// <summary>
        /// A deep copy of the game object: its children and components, each script's public and
        /// [SerializeField] fields (the stand-in's own components with all their state), with references
        /// into the copied tree pointed at the copies. The copy wakes when it stands whole.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            loading++;
            try
            {
                copy = CloneTree(original, null, copies);
                foreach (KeyValuePair<object, object> pair in copies.ToArray())
                {
                    if (pair.Key is Component source) CopyFields(source, (Component)pair.Value, copies);
                }
            }
            finally { loading--; }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Refresh();
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            go.transform.parent = parent;
            copies[source] = go;
            copies[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform))) copies[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, copies);
            return go;
        }

        static void CopyFields(Component source, Component target, Dictionary<object, object> copies)
        {
            bool own = source.GetType().Assembly == typeof(Engine).Assembly;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields are copied here too when public or marked; Unity's
                    // serializer skips them, so the clone keeps their initial values there.
                    if (field.Attributes.HasFlag(FieldAttributes.NotSerialized) || !(own || field.IsPublic || field.IsDefined(typeof(SerializeField)))) continue;
                    field.SetValue(target, Remap(field.GetValue(source), copies));
                }
            }
            if (source is Behaviour b) ((Behaviour)target).enabledFlag = b.enabledFlag;
        }

        static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out object copy) ? copy : obj;
            if (value is Array array)
            {
                Array arrayCopy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), copies), i);
                return arrayCopy;
            }
            if (value is IList list)
            {
                IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) listCopy.Add(Remap(item, copies));
                return listCopy;
            }
            // A field holding a plain object, not a Unity Object, array or list, keeps the same
            // instance in the copy here; Unity gives the clone its own copy of each [Serializable]
            // class field.
            return value;
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return Engine.inFixedStep ? Engine.fixedStep : (float)Engine.deltaTime; } }
    }
}
