// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Transform, Behaviour, MonoBehaviour), not the engine itself: a plain scene of objects
// whose scripts get Unity's messages in Unity's order, driven one frame at a time by the host
// through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Unity makes a destroyed object compare equal to null; this stub has no such == and
        /// leaves a destroyed object non-null, marked only by this flag.
        /// </summary>
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Copies a GameObject, or the GameObject of a component, with its components (their
        /// field values, references inside the copy pointing at the copy) and its children.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy;
            Engine.suspended++;
            try
            {
                copy = source.CloneInto(null, map);
                foreach (Component component in map.Values.OfType<Component>())
                {
                    component.Remap(map);
                }
                copy.name = source.name + "(Clone)";
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            finally
            {
                Engine.suspended--;
            }
            Engine.Refresh(copy);
            return (T)map[original];
        }

        /// <summary>Takes a GameObject and its children out of the scene; their scripts get OnDestroy
        /// and stop.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                // The object is removed at once, and its scripts get OnDestroy during this call;
                // Unity delays the destruction until the end of the current frame.
                Engine.Destroy(gameObject);
            }
            else if (obj is Component component && !component.destroyed)
            {
                component.destroyed = true;
                // The component is dropped at once and gets no OnDestroy here, whereas Unity calls
                // OnDestroy on a destroyed MonoBehaviour.
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            // Any object keeps the whole tree of its root here; Unity applies DontDestroyOnLoad
            // only to root objects and warns for others.
            Engine.kept.Add(gameObject.transform.root.gameObject);
        }

        /// <summary>The objects of type T on active GameObjects, in the order they were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.Cast<Object>().Prepend(o)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A plain field takes any string; Unity's tag property throws when set to a tag that is
        /// not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>Active itself and under active parents only.</summary>
        public bool activeInHierarchy => activeSelf && !destroyed
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.Refresh(this);
            }
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform replacement)
            {
                replacement.TakePlaceOf(transform);
                components[0] = replacement;
                transform = replacement;
            }
            else
            {
                components.Add(component);
            }
            Engine.Refresh(this);
            return component;
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            // The whole name is compared; Unity's Find also takes a path with slashes through
            // parents.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>Calls the method, public or private, on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                received |= script.Message(methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject CloneInto(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            copy.components.Clear();
            foreach (Component component in components)
            {
                Component clone = component.CloneFor(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.Attach(parent);
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneInto(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Called whenever the activity of the object may have changed.</summary>
        internal virtual void ActiveChanged(bool active)
        {
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        /// <summary>Points every field that holds a copied object or component at its copy.</summary>
        internal void Remap(Dictionary<object, object> map)
        {
            for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value != null && map.TryGetValue(value, out object copy))
                    {
                        field.SetValue(this, copy);
                    }
                    else if (value is Object[] array && array.Any(item => item != null && map.ContainsKey(item)))
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (copied[i] != null && map.TryGetValue(copied[i], out object item))
                            {
                                copied[i] = (Object)item;
                            }
                        }
                        field.SetValue(this, copied);
                    }
                }
            }
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>Position and turn of an object. Parents carry their children along by position
    /// only; turning does not move children.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;

        public Transform parent => parentTransform;

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Vector3 localPosition
        {
            get => local;
            set => local = value;
        }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation { get; set; }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Keeps the world position, as Unity's default does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            Attach(newParent);
            position = world;
            Engine.Refresh(gameObject);
        }

        /// <summary>Moves by the vector; the scripts only turn objects about their up axis, so the
        /// turn is left out.</summary>
        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        /// <summary>
        /// The relativeTo argument is ignored and the angles are simply added, while Unity turns
        /// about local or world axes depending on Space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Vector3 angles = rotation.eulerAngles + eulers;
            rotation = new Quaternion { eulerAngles = new Vector3(angles.x % 360, angles.y % 360, angles.z % 360) };
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        internal void TakePlaceOf(Transform old)
        {
            parentTransform = old.parentTransform;
            children = old.children;
            local = old.local;
            rotation = old.rotation;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            }
            foreach (Transform child in children)
            {
                child.parentTransform = this;
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Transform)base.CloneFor(owner);
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (gameObject != null)
                    {
                        Engine.Refresh(gameObject);
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken, started, live;

        /// <summary>Enabled, on an active object and not destroyed: the frame calls it.</summary>
        internal bool running => enabled && !destroyed && gameObject.activeInHierarchy;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(invocation => invocation.owner == this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
            return new Coroutine();
        }

        /// <summary>Calls the named method, public or private, with the value when it takes one; an
        /// exception is logged, as Unity's console does. False when the script has no such method.</summary>
        internal bool Message(string methodName, object value = null)
        {
            MethodInfo method = Method(GetType(), methodName);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
            return true;
        }

        private static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = copy.live = false;
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>What the engine does for the host: the scenes, the frame and the phone's input.</summary>
    public static class Engine
    {
        /// <summary>Game time of one frame at time scale 1.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>While above zero, objects being built get no Awake or OnEnable yet.</summary>
        internal static int suspended;

        internal static double now;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>One frame: Start, FixedUpdate, due invokes and coroutines, Update, LateUpdate,
        /// then game time moves on.</summary>
        public static void RunFrame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (MonoBehaviour script in Running())
            {
                if (!script.started && script.running)
                {
                    script.started = true;
                    script.Message("Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here; Unity runs it as many times as
                // fixed steps fit into the frame's time, so zero or several in one frame.
                Call("FixedUpdate");
            }
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.due <= now + 1e-6 && invocation.owner.running && invokes.Contains(invocation))
                {
                    invocation.due += invocation.rate;
                    if (invocation.rate <= 0)
                    {
                        invokes.Remove(invocation);
                    }
                    invocation.owner.Message(invocation.method);
                }
            }
            // Coroutines resume here, before Update; Unity resumes yield-null and WaitForSeconds
            // coroutines after all Update calls.
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.due <= now + 1e-6 && routine.frame <= Time.frameCount && routine.owner.running)
                {
                    Step(routine);
                }
            }
            Call("Update");
            Call("LateUpdate");
            now += Time.deltaTime;
            Time.frameCount++;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches;
        }

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            Input.mousePosition = position;
            Input.mouseDown = buttonDown;
        }

        private static List<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(script => script.enabled).ToList();
        }

        private static void Call(string message)
        {
            foreach (MonoBehaviour script in Running())
            {
                if (script.started && script.running)
                {
                    script.Message(message);
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = now + time, rate = rate });
        }

        internal static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
                more = false;
            }
            routines.Remove(routine);
            if (more)
            {
                routine.due = routine.body.Current is WaitForSeconds wait ? now + wait.seconds : now;
                routine.frame = Time.frameCount + 1;
                routines.Add(routine);
            }
        }

        /// <summary>Brings the scripts of the object and its children in line with their activity:
        /// Awake once on first activity, OnEnable on becoming enabled and active, OnDisable after.</summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (suspended > 0 || gameObject.destroyed)
            {
                return;
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                bool active = gameObject.activeInHierarchy;
                component.ActiveChanged(active);
                if (component is MonoBehaviour script)
                {
                    if (active && !script.awoken)
                    {
                        script.awoken = true;
                        script.Message("Awake");
                    }
                    bool live = script.enabled && gameObject.activeInHierarchy;
                    if (live != script.live)
                    {
                        script.live = live;
                        script.Message(live ? "OnEnable" : "OnDisable");
                    }
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            gameObject.destroyed = true;
            foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
            {
                script.destroyed = true;
                if (script.awoken)
                {
                    script.Message("OnDestroy");
                }
            }
            invokes.RemoveAll(invocation => invocation.owner.gameObject == gameObject);
            routines.RemoveAll(routine => routine.owner.gameObject == gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            objects.Remove(gameObject);
            kept.Remove(gameObject);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene with its
        /// registered builder, then wakes the new objects.</summary>
        internal static void LoadScene(int index)
        {
            // The whole load, destroying and building, runs within this call; Unity's
            // SceneManager.LoadScene finishes loading in the next frame.
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList())
            {
                Destroy(gameObject);
            }
            int first = objects.Count;
            suspended++;
            try
            {
                scenes[index]();
            }
            finally
            {
                suspended--;
            }
            foreach (GameObject gameObject in objects.Skip(first).Where(o => o.transform.parent == null).ToList())
            {
                Refresh(gameObject);
            }
        }
    }
}
