// Stand-in for the Unity engine (not Unity): objects, components, scripts, transforms and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null, for a destroyed object and for a component of one.
        public static implicit operator bool(Object o)
        {
            return o != null && !(o is Component c ? c.gameObject : o).destroyed;
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.scene.SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            // Destruction is immediate here: the object leaves the scene list at once, while Unity
            // delays it until after the current Update loop; only a GameObject can be passed, not
            // a component.
            Engine.scene.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Destroy(child.gameObject);
            }
        }

        // Copies the object and its components (not its children) into the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, where Unity appends "(Clone)", and the rotation
            // argument is ignored.
            GameObject go = new GameObject(original.name) { tag = original.tag };
            go.components.Clear();
            foreach (Component c in original.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                go.components.Add(copy);
            }
            go.transform.position = position;
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        // A RectTransform added takes the place of the plain Transform.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            if (c is Transform && components.Count > 0)
                components[0] = c;
            else
                components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.After(time, gameObject, () => Engine.Call(this, methodName, null));
        }
    }

    // Turns about the Y axis only, the one turn the scripts make.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting a parent keeps localPosition, so the world position shifts, unlike Unity,
            // which keeps the world position; a null parent throws here, and an old parent keeps
            // this child in its list.
            set { parentTransform = value; value.children.Add(this); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.eulerAngles.y); }
            set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.eulerAngles.y); }
        }

        public void Translate(Vector3 translation)
        {
            position += Turn(translation, eulerAngles.y);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float cos = (float)Math.Cos(degrees * Math.PI / 180), sin = (float)Math.Sin(degrees * Math.PI / 180);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }
    }

    public class RectTransform : Transform
    {
    }

    // What the host calls: it registers the scene builder, loads a scene and steps frames.
    public static class Engine
    {
        public static Action<int> builder;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static int sceneIndex;
        internal static int? pending;
        static double time;
        static List<(double due, GameObject owner, Action act)> timers = new List<(double, GameObject, Action)>();

        // Drops the scene's objects and timers, then builds the scene of that index.
        public static void Load(int index)
        {
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
            }
            scene.Clear();
            timers.Clear();
            Physics2D.touching.Clear();
            sceneIndex = index;
            pending = null;
            builder(index);
        }

        // Takes an object built as a prefab out of the scene; Instantiate puts copies in.
        public static void KeepOut(GameObject prefab)
        {
            scene.Remove(prefab);
        }

        // false: a rendered frame with no physics step in it.
        public static void Step(bool physics = true)
        {
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            if (physics)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step();
            }
            Broadcast("Update");
            foreach (var timer in timers.Where(t => t.due <= time + 1e-6).ToList())
            {
                timers.Remove(timer);
                if (timer.owner)
                    timer.act();
            }
            Input.pressed.Clear();
            if (pending is int next)
                Load(next);
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Call(b, method, null);
            }
        }

        internal static void After(float delay, GameObject owner, Action act)
        {
            timers.Add((time + delay, owner, act));
        }

        // Messages are found by name, private or public, and skipped where a script lacks them.
        internal static void Call(MonoBehaviour b, string method, object arg)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (b && m != null)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Send(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
            {
                Call(b, method, arg);
            }
        }
    }
}
