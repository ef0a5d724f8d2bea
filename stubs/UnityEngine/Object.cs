// Stand-in for the Unity engine: objects, components and their life cycle, coroutines,
// and Engine, the host's handle on the frame loop. Only the members the game calls.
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
        public string name { get; set; }

        static Object Alive(Object o) { return o is null || o.destroyed ? null : o; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o) != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// This searches only active MonoBehaviours, so asking for any other type, such as
        /// Transform or Camera, gives null here, while Unity finds a loaded object of any such
        /// type.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Destruction happens at once here, OnDestroy and removal included, whereas Unity delays
        /// it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    Destroy(child.gameObject);
                }
                go.transform.SetParent(null);
                foreach (Component c in go.components.ToList())
                {
                    Destroy(c);
                }
                Engine.objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Disable();
                    if (mb.awake)
                    {
                        mb.Send("OnDestroy");
                    }
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        // One scene only: nothing is unloaded but by Engine.Unload.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                args.Select(a => a.GetType()).ToArray());
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, enabledNow, started;

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            if (!enabledNow && !destroyed && gameObject.activeInHierarchy)
            {
                enabledNow = true;
                Send("OnEnable");
            }
        }

        internal void Disable()
        {
            if (enabledNow)
            {
                enabledNow = false;
                Send("OnDisable");
            }
        }

        /// <summary>
        /// This returns nothing, whereas Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return;
            }
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            Sync();
        }

        void Sync()
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy)
                {
                    mb.Enable();
                }
                else
                {
                    mb.Disable();
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Sync();
            }
        }

        // A Transform given to a UI object becomes a RectTransform, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            if (component is Transform t)
            {
                Transform old = transform;
                transform = t;
                if (old != null)
                {
                    t.SetParent(old.parent);
                    old.SetParent(null);
                    components.Remove(old);
                }
            }
            components.Add(component);
            if (component is MonoBehaviour mb && activeInHierarchy)
            {
                mb.Enable();
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Only the whole name matches here; Unity also accepts a path such as Parent/Child, which
        /// finds nothing in this stub.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The host's handle on the engine: runs frames, sends focus and quit, unloads everything.
    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double resumeAt;
            internal int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static double time;
        static int frame;

        internal static IEnumerable<MonoBehaviour> Components()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
            routine.frame = frame;
            routines.Add(routine);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            foreach (MonoBehaviour mb in Components().Where(mb => !mb.started))
            {
                mb.started = true;
                mb.Send("Start");
            }
            foreach (MonoBehaviour mb in Components().Where(mb => mb.started))
            {
                if (mb.gameObject.activeInHierarchy)
                {
                    mb.Send("Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && routine.resumeAt <= time)
                {
                    Step(routine);
                }
            }
            Input.touchCount = 0;
            Input.down = Input.up = false;
        }

        // One finger on the screen at position during the next frame: pressed (down) or lifted.
        public static void Touch(Vector3 position, bool down)
        {
            Input.touchCount = 1;
            Input.mousePosition = position;
            Input.down = down;
            Input.up = !down;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in Components())
            {
                mb.Send("OnApplicationFocus", focus);
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Components())
            {
                mb.Send("OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        // Destroys every object, as when the application ends; the next scene starts anew.
        public static void Unload()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList())
            {
                Object.Destroy(go);
            }
            routines.Clear();
            PlayerPrefs.prefs = null;
        }
    }
}
