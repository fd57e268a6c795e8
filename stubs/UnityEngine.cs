// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members that the
// game's scripts use, run the way the engine runs them. Nothing is drawn. The host (the Unity
// player's part) registers its levels and calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects can be cloned here. A component passed in gives a null original and
            // a NullReferenceException, unlike Unity, which copies the component's whole object.
            GameObject copy = Engine.Clone(original as GameObject, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            return copy as T;
        }

        // Takes effect at the end of the frame; a GameObject takes its children with it.
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.pendingDestroy.Add(obj);
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; }
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here, unlike Unity.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Engine.Attach(c, this);
            return c;
        }

        // Calls the method of that name, private ones too, on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // Does nothing when no script has the method, unlike Unity's default options, which
            // log an error.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Engine.Call(c, methodName, value);
                }
            }
        }

        // Active objects only, the first in creation order; objects destroyed this frame still count.
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects)
            {
                if (g.name == name && g.activeInHierarchy)
                {
                    return g;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            // Also collects components on inactive children, unlike Unity's default, which skips
            // them.
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : Component
        {
            foreach (Component c in t.gameObject.components)
            {
                if (c is T)
                {
                    found.Add((T)c);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, found);
            }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield at once; the engine resumes it later.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, wakeAt = Engine.now + time });
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (!(parentTransform is null))
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (!(value is null))
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        // World position: the parent's position plus the local one (no rotation, no scale).
        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + translation;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The upper bound is excluded here, unlike Unity's float Range, which includes it.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept only in memory for the run, unlike Unity, which saves them to disk.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Unity's default until the player settings give one.
        public static string identifier = "com.Company.ProductName";

        // The level is rebuilt at the end of the frame.
        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    // Counts scaled time, so a timeScale of 0 holds it.
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Blank placeholder art.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class BoxCollider : Behaviour
    {
    }

    public class Animation : Behaviour
    {
    }

    // No particles are drawn: each call prints what it would do.
    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("ParticleSystem " + gameObject.name + " Play");
        }

        public void Stop()
        {
            Console.WriteLine("ParticleSystem " + gameObject.name + " Stop");
        }

        public void Pause()
        {
            Console.WriteLine("ParticleSystem " + gameObject.name + " Pause");
        }
    }

    // No sound device: each call prints what it would play or stop.
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("AudioSource " + gameObject.name + " Play");
        }

        public void Stop()
        {
            Console.WriteLine("AudioSource " + gameObject.name + " Stop");
        }
    }

    /// <summary>
    /// The host's part, not Unity API: levels are registered by number, and each call of Frame
    /// runs one frame: time advances by dt x timeScale; Start on scripts not yet started; Update;
    /// coroutines whose wait is over; Invokes due; then the pending destroys and a pending level
    /// load. Scripts added during a frame join on the next one.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double wakeAt;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Routine> invokes = new List<Routine>();
        internal static int pendingLevel = -1;
        internal static double now;
        static int frameCount;
        static Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Register(int level, Action build)
        {
            levels[level] = build;
        }

        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        scripts.Add((MonoBehaviour)c);
                    }
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (Runs(s) && !s.started)
                {
                    s.started = true;
                    Call(s, "Start", null);
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (Runs(s))
                {
                    Call(s, "Update", null);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < frameCount && now >= r.wakeAt)
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            foreach (Routine r in invokes.ToArray())
            {
                if (now >= r.wakeAt && r.owner)
                {
                    invokes.Remove(r);
                    Call(r.owner, r.method, null);
                }
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                Kill(o);
            }
            pendingDestroy.Clear();
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject g in objects.ToArray())
                {
                    Kill(g);
                }
                levels[level]();
            }
            routines.RemoveAll(r => !r.owner);
            invokes.RemoveAll(r => !r.owner);
        }

        static bool Runs(MonoBehaviour s)
        {
            return s && s.enabled && s.gameObject.activeInHierarchy;
        }

        // A step that throws is logged and ends the coroutine.
        internal static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                string step = r.body.GetType().Name;
                Log(e, r.owner, step.Substring(1, step.IndexOf('>') - 1));
                return;
            }
            if (more)
            {
                WaitForSeconds wait = r.body.Current as WaitForSeconds;
                // Any yield other than WaitForSeconds, null included, waits just one frame, unlike
                // Unity, which waits on a yielded coroutine until it ends.
                r.wakeAt = now + (wait == null ? 0 : wait.seconds);
                r.frame = frameCount;
                routines.Add(r);
            }
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            // No OnDestroy or OnDisable is called here, unlike Unity.
            o.destroyed = true;
            GameObject g = o as GameObject;
            if (g is null)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            g.transform.parent = null;
            objects.Remove(g);
        }

        internal static void Attach(Component c, GameObject g)
        {
            c.gameObject = g;
            g.components.Add(c);
            if (c is MonoBehaviour)
            {
                // Awake runs even on an inactive object, unlike Unity, which delays it until the
                // object first becomes active.
                Call(c, "Awake", null);
            }
        }

        // Copies the hierarchy with the field values of its components.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    Component k = (Component)c.Copy();
                    if (k is MonoBehaviour)
                    {
                        ((MonoBehaviour)k).started = false;
                    }
                    Attach(k, copy);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        // Calls a method by name, private ones too; does nothing when the script has none. What the
        // method throws is logged, as Unity's console would, and the frame goes on.
        internal static void Call(object target, string methodName, object value)
        {
            MethodInfo method;
            if (!methods.TryGetValue((target.GetType(), methodName), out method))
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[(target.GetType(), methodName)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException, target, methodName);
            }
        }

        static void Log(Exception e, object script, string method)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + script.GetType().Name + "." + method + " ()");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
