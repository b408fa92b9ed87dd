// Stand-in for Unity 4's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only the members the game's scripts call, plus the lifecycle that Engine.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
        }

        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                else foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        /// <summary>
        /// Any string can be assigned as a tag here; Unity throws when the tag is not defined in
        /// the Tag Manager.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed) return;
            var was = new List<GameObject>();
            Engine.Walk(this, g => { if (g.activeInHierarchy) was.Add(g); });
            activeSelfFlag = value;
            if (Engine.loading) return;
            if (value) Engine.Walk(this, g => { if (g.activeInHierarchy) Engine.Activate(g); });
            else foreach (GameObject g in was) Engine.Deactivate(g);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public static GameObject Find(string name)
        {
            // Only the object's own name is compared here, so "Parent/Child" finds only an object
            // named exactly that; Unity's GameObject.Find also accepts such a path through the
            // hierarchy.
            foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws for an
            // undefined tag.
            foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public AudioSource audio { get { return go.audio; } }
        public Animation animation { get { return go.animation; } }
        public ParticleSystem particleSystem { get { return go.particleSystem; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(string type) { return go.GetComponent(type); }

        // Fields copied into a clone; the engine's own components copy everything they hold.
        internal virtual Component CloneTo(GameObject target)
        {
            var c = (Component)MemberwiseClone();
            c.go = target;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !destroyed && go.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
        internal readonly List<Engine.Repeat> repeats = new List<Engine.Repeat>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            var e = (IEnumerator)m.Invoke(this, value != null && m.GetParameters().Length == 1 ? new[] { value } : null);
            return Engine.Start(this, e, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine r in routines.ToArray()) if (r.method == methodName) Engine.Stop(r);
        }

        public void StopAllCoroutines()
        {
            foreach (Engine.Routine r in routines.ToArray()) Engine.Stop(r);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            repeats.Add(new Engine.Repeat { method = methodName, next = Engine.time + time, rate = repeatRate });
        }

        internal override Component CloneTo(GameObject target)
        {
            var c = (MonoBehaviour)Activator.CreateInstance(GetType());
            c.go = target;
            c.enabled = enabled;
            // Only public fields without NonSerialized are copied, and by reference, so a cloned
            // list or array is the same object as the original's; Unity's Instantiate also copies
            // private fields marked SerializeField and gives the clone its own copies of
            // serialized lists and arrays.
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic && !f.IsNotSerialized)
                        f.SetValue(c, f.GetValue(this));
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal Engine.Routine routine;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
