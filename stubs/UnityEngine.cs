// Stand-in for the Unity engine (UnityEngine): scene objects, components, script messages,
// Invoke, coroutines and the frame loop. Not Unity: a plain, small replacement so that the
// game's scripts run from the console start in host/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool gone => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.gone;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a whole object with its children and components; the copy is NAME(Clone).</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and the cast fails for anything else; Unity's
            // Instantiate also takes a component and returns its copy.
            GameObject copy = Engine.Copy((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, after t seconds of scaled time when given.</summary>
        public static void Destroy(Object o, float t = 0)
        {
            if (o) Engine.destroying.Add((o, Time.time + t));
        }

        /// <summary>
        /// Does nothing in this stub; Unity keeps such an object when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Live().Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when a tag not defined in the project is
        /// set.
        /// </summary>
        public string tag = "Untagged";
        internal bool self = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy) Engine.Enable(this);
            // Deactivation sends no OnDisable here, unlike Unity; coroutines of scripts that are
            // no longer active are dropped, as Unity stops them.
            if (was && !activeInHierarchy) Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake runs at once; OnEnable too when the object is active.</summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Engine.objects.Contains(this))
            {
                Engine.Message(c, "Awake");
                if (activeInHierarchy) Engine.Message(c, "OnEnable");
            }
            return c;
        }

        /// <summary>Calls the named method, private ones too, on every component of this object.</summary>
        public void SendMessage(string method, object value) => Send(method, new[] { value });
        public void SendMessage(string method) => Send(method, new object[0]);

        void Send(string method, object[] args)
        {
            bool received = false;
            foreach (Component c in components.ToList())
                received |= Engine.Message(c, method, args);
            if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
        }

        /// <summary>
        /// The name is matched whole here; Unity reads a name with slashes as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool gone => destroyed || gameObject.gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
        /// <summary>
        /// A shallow copy: fields still point at the original's objects, even those inside the
        /// copied prefab, whereas Unity's Instantiate points them at the matching copies.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it sends no OnEnable or OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }

        /// <summary>Runs the method after time seconds of scaled time.</summary>
        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Call { owner = this, method = method, due = Time.time + time });
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
        public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Engine.Method(this, method, 0).Invoke(this, null));

        /// <summary>Runs to the first yield now; null waits a frame, WaitForSeconds scaled time.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            if (Engine.Step(r)) Engine.routines.Add(r);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here: the world position is the sum of local
            // positions up the chain, while Unity also applies each parent's rotation and scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform GetChild(int index) => children[index];
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The frame loop that Unity runs; the host calls Frame once for each 1/60 s.</summary>
    public static class Engine
    {
        internal class Call { public MonoBehaviour owner; public string method; public float due; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object o, float due)> destroying = new List<(Object, float)>();
        static int frame;
        // Sixty float steps of 1/60 s can fall short of one second.
        const float Epsilon = 0.0001f;

        /// <summary>An object outside the scene, as a prefab is: Instantiate copies it into the scene.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Empties the scene and sets time, input, saved prefs and the social service back.</summary>
        public static void Reset()
        {
            objects.Clear(); invokes.Clear(); routines.Clear(); destroying.Clear();
            Time.time = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.Release();
            PlayerPrefs.DeleteAll();
            Social.Reset();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += 1 / 60f;
            List<MonoBehaviour> scripts = Live().OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            foreach (MonoBehaviour m in scripts.Where(m => !m.started))
            {
                m.started = true;
                Message(m, "Start");
            }
            foreach (MonoBehaviour m in scripts.Where(m => m.started && m.gameObject.activeInHierarchy && !m.gone))
                Message(m, "Update");
            foreach (Call call in invokes.Where(i => i.due <= Time.time + Epsilon).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gone) Message(call.owner, call.method);
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.gone || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && r.until <= Time.time + Epsilon && !Step(r)) routines.Remove(r);
            }
            foreach (var d in destroying.Where(d => d.due <= Time.time + Epsilon).ToList())
            {
                destroying.Remove(d);
                Remove(d.o);
            }
        }

        internal static IEnumerable<Component> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed);

        internal static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (!(o is GameObject go)) return;
            objects.Remove(go);
            go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, self = original.self };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Wake(GameObject o)
        {
            foreach (Component c in o.components.ToList()) Message(c, "Awake");
            Enable(o);
        }

        internal static void Enable(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (Component c in o.components.ToList()) Message(c, "OnEnable");
            foreach (Transform child in o.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static MethodInfo Method(object target, string name, int count)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a script message; as in Unity, an exception is printed and the frame goes on.</summary>
        internal static bool Message(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c, name, args.Length);
            if (m == null) return false;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }
    }
}
