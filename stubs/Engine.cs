// Stand-in for the Unity engine's object model and frame loop (not the real engine): objects,
// components, the scene's hierarchy, the messages Awake, Start, Update and OnDestroy, coroutines,
// Invoke, Destroy and Instantiate. Nothing runs in real time: EngineLoop.frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static void Destroy(Object o)
        {
            EngineLoop.toDestroy.Add(o);
        }

        /// <summary>
        /// Does nothing here, whereas in Unity it keeps the root object alive when a new scene
        /// loads; EngineLoop.quit destroys every root either way.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        /// <summary>
        /// Copies the object with its children and components; references inside the copy point
        /// into the copy. Awake runs on it once it is complete.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject source = component ? component.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = EngineLoop.copyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                EngineLoop.copyFields(pair.Key, pair.Value, map);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            EngineLoop.roots.Add(this);
            // Every object here gets a RectTransform as its first component, which the transform
            // property casts to; in Unity only UI objects carry a RectTransform and others carry a
            // plain Transform.
            attach(new RectTransform());
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal Component attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)attach(new T());
            if (activeInHierarchy) EngineLoop.wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) EngineLoop.wake(this);
        }

        /// <summary>
        /// An active object by name, or by the end of its path such as "Set0/Item1".
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.all().FirstOrDefault(g => g.activeInHierarchy && (name.Contains("/") ? ("/" + EngineLoop.path(g)).EndsWith("/" + name) : g.name == name));
        }

        /// <summary>
        /// A message that no component answers passes silently here, whereas Unity's SendMessage by
        /// default logs an error when it finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToList())
                EngineLoop.call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        /// <summary>
        /// Setting the parent keeps the world position, as Unity does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else EngineLoop.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else EngineLoop.roots.Add(gameObject);
                position = world;
                if (gameObject.activeInHierarchy) EngineLoop.wake(gameObject);
            }
        }

        public Vector3 position
        {
            // Only the parents' offsets are summed here, while Unity applies their rotation and
            // scale. For example, a child at local (1,0,0) under a parent at (5,0,0) scaled by 2
            // sits at (6,0,0) here, not (7,0,0).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Only the width is filled, straight from sizeDelta; unlike Unity, the height stays 0, and
        /// the anchors and the parent's size play no part.
        /// </summary>
        public Rect rect { get { return new Rect { width = sizeDelta.x }; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.advance(new EngineLoop.Routine { owner = this, steps = routine });
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.Routine { owner = this, method = methodName, wakeAt = Time.time + time });
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The stand-in's loop: frame runs one frame of game time; quit ends the "process", clearing
    /// the scene and the stand-ins' state as a restart would.
    /// </summary>
    public static class EngineLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float wakeAt;
            public int frame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frameCount;

        public static void frame(float step)
        {
            frameCount++;
            Time.deltaTime = step;
            Time.time += step;
            List<Behaviour> live = all().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in live.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                call(b, "Start");
            }
            foreach (var b in live.Where(b => b.started && b.isActiveAndEnabled))
                call(b, "Update");
            foreach (var r in invokes.Where(r => r.wakeAt <= Time.time).ToList())
            {
                invokes.Remove(r);
                if (r.owner) call(r.owner, r.method);
            }
            foreach (var r in routines.Where(r => r.frame < frameCount && r.wakeAt <= Time.time).ToList())
            {
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy) advance(r);
            }
            LeanTween.update(step);
            foreach (var o in toDestroy.ToList()) destroy(o);
            toDestroy.Clear();
        }

        public static void quit()
        {
            foreach (var g in roots.ToList()) destroy(g);
            toDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            Time.time = 0;
            LeanTween.tweens.Clear();
            PlayerPrefs.forget();
            MobilePlugins.reset();
        }

        /// <summary>
        /// Every object of the scene, parents before children, in drawing order.
        /// </summary>
        public static IEnumerable<GameObject> all()
        {
            return roots.ToList().SelectMany(tree);
        }

        static IEnumerable<GameObject> tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => tree(t.gameObject)));
        }

        public static string path(GameObject g)
        {
            Transform parent = g.transform.parent;
            return parent == null ? g.name : path(parent.gameObject) + "/" + g.name;
        }

        internal static void wake(GameObject g)
        {
            foreach (var b in g.components.OfType<Behaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                call(b, "Awake");
            }
            foreach (var t in g.transform.children.ToList())
                if (t.gameObject.activeSelf) wake(t.gameObject);
        }

        internal static void advance(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext()) return;
                WaitForSeconds wait = r.steps.Current as WaitForSeconds;
                // Only WaitForSeconds delays a routine here. Any other yielded value, including a
                // nested IEnumerator, resumes it on the next frame, whereas Unity runs a yielded
                // IEnumerator as a nested coroutine.
                r.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
                r.frame = frameCount;
                routines.Add(r);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        static void destroy(Object o)
        {
            GameObject g = o as GameObject;
            if (g == null)
            {
                Component c = (Component)o;
                c.gameObject.components.Remove(c);
                ended(c);
                return;
            }
            if (g.destroyed) return;
            foreach (var c in g.components) ended(c);
            foreach (var t in g.transform.children.ToList()) destroy(t.gameObject);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
            g.destroyed = true;
        }

        static void ended(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken && !c.destroyed) call(c, "OnDestroy");
            c.destroyed = true;
            routines.RemoveAll(r => r.owner == c);
        }

        /// <summary>
        /// Runs a message found by name at any visibility; an exception is logged as an error.
        /// </summary>
        internal static void call(Component c, string name, object arg = null)
        {
            string key = c.GetType().FullName + "." + name + (arg == null ? "" : "/1");
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(c, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        internal static GameObject copyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
                map[c] = copy.attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var t in source.transform.children)
            {
                GameObject child = copyTree(t.gameObject, map);
                child.transform.parent = copy.transform;
                child.SetActive(t.gameObject.activeSelf);
            }
            return copy;
        }

        /// <summary>
        /// Copies plain values and object references (pointed into the copy where they can be);
        /// other references, such as events, stay the new object's own.
        /// </summary>
        internal static void copyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            if (source is GameObject) return;
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started" || f.Name.Contains("parentTransform") || f.Name == "children") continue;
                    object value = f.GetValue(source);
                    Object reference = value as Object;
                    if (reference != null && map.ContainsKey(reference)) value = map[reference];
                    // Unlike Unity, which copies only serialized fields and gives the clone its
                    // own copy of a list, every field is copied here, including private ones
                    // without SerializeField, and both objects share the same list instance.
                    if (value == null || value is Object || value is string || value.GetType().IsValueType || value is IList)
                        f.SetValue(copy, value);
                }
        }
    }
}
