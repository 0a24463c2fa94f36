// Stand-in for the Unity engine (not the engine itself): objects, components, messages, frames and
// coroutines, with Unity's names, holding only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object obj ? this == obj : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction happens at once, inside this call, so == null turns true right away. Unity
        /// only destroys the object after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (IsNull(o)) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) Destroy(child.gameObject);
                foreach (Component c in go.components.ToList()) Destroy(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Engine.objects.Remove(go);
            }
            Component comp = o as Component;
            if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Send("OnDisable");
                    mb.Send("OnDestroy");
                    Engine.StopRoutines(mb);
                    Engine.behaviours.Remove(mb);
                }
                comp.gameObject.components.Remove(comp);
            }
            o.destroyed = true;
        }

        /// <summary>
        /// Copies the object that holds original, with its components and children, under parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            // Components are copied field by field, so reference fields and lists in the clone
            // share the original's objects. Unity copies serialized data and points references
            // within the copied hierarchy at the new copies.
            GameObject copy = Copy(original.gameObject, parent);
            copy.name = original.gameObject.name + "(Clone)";
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(original.name);
            go.SetActive(false);
            go.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            foreach (Component c in go.components)
            {
                c.gameObject = go;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.awoken = mb.started = false;
            }
            go.transform = (Transform)go.components[0];
            go.transform.children = new List<Transform>();
            go.transform.SetParent(parent);
            foreach (Transform child in original.transform) Copy(child.gameObject, go.transform);
            go.SetActive(original.activeSelf);
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; internal set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) mb.Activate();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName)
        {
            // A method name that no script defines is silently skipped, whereas Unity's
            // SendMessage by default logs an error when it finds no receiver.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Send(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
            {
                found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy) mb.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal void Send(string message)
        {
            MethodInfo m;
            if (!messages.TryGetValue((GetType(), message), out m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(GetType(), message)] = m;
            }
            if (m != null) m.Invoke(this, null);
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.behaviours.Add(this);
                Send("Awake");
            }
            if (enabled && !destroyed) Send("OnEnable");
        }

        /// <summary>
        /// The routine starts even on an inactive object, and no Coroutine handle is returned.
        /// Unity refuses to start a coroutine on an inactive object and logs an error instead.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine, frame = Engine.frameCount };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Engine.Routine r in Engine.routines.Where(r => r.owner == this && r.body == routine)) r.done = true;
        }
    }

    /// <summary>
    /// The host's side of the engine: one call runs one frame.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float resumeAt;
            public int frame;
            public bool done;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        internal static int frameCount;

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && Running(mb)) mb.Send("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.done || r.frame == frameCount || Time.time < r.resumeAt) continue;
                // A yielded IEnumerator, or any other value that is not a WWW or a WaitForSeconds,
                // just resumes the next frame. Unity runs a yielded IEnumerator as a nested
                // coroutine and waits for it to finish.
                WWW www = r.wait as WWW;
                if (www == null || www.isDone) Step(r);
            }
            routines.RemoveAll(r => r.done);
        }

        /// <summary>
        /// Drops every object, as when a scene is unloaded, and sets the clock back to zero.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (MonoBehaviour mb in behaviours) mb.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            Time.time = Time.deltaTime = 0;
        }

        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static void Step(Routine r)
        {
            if (r.done) return;
            r.frame = frameCount;
            if (!r.body.MoveNext())
            {
                r.done = true;
                return;
            }
            r.wait = r.body.Current;
            WaitForSeconds w = r.wait as WaitForSeconds;
            r.resumeAt = w != null ? Time.time + w.seconds : 0;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner)) r.done = true;
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive) return;
            foreach (Component c in go.components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (wasActive)
                {
                    if (mb.enabled) mb.Send("OnDisable");
                    StopRoutines(mb);
                }
                else mb.Activate();
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, wasActive);
        }
    }
}
