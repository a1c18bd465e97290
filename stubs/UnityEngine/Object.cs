// Stand-in for the Unity engine, which can't be had here: objects, components, scripts, messages,
// coroutines and the frame loop that calls them, written from what the game's scripts call.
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

        // Copies the object with its children and each component's fields into the scene; a field
        // that points inside the copied object points into the copy.
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            foreach (var component in copies.Values.OfType<Component>())
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.GetValue(component) is Object target && copies.TryGetValue(target, out var inCopy))
                        field.SetValue(component, inCopy);
            return copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1))
            {
                // Every field, private ones included, is copied shallowly here; Unity copies only
                // serialized fields and gives the others their initial values.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        // Destroys a game object, with its children, at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Destroy on a component does nothing in this stub, unlike Unity, which removes that
            // component.
            if (obj is GameObject gameObject)
                Engine.doomed.Add(gameObject);
        }
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public Transform transform => (Transform)components[0];
        public AudioSource audio => GetComponent<AudioSource>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Scene objects only: prefabs are not found.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        // Calls the named method, public or not, on each script of the object; one that returns
        // IEnumerator runs as a coroutine.
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= behaviour.Call(methodName);
            // A missing receiver throws here; Unity only logs an error.
            if (!received && options == SendMessageOptions.RequireReceiver)
                throw new MissingMethodException(name, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
    }

    // Positions and angles are kept local to the parent and added up the hierarchy.
    public class Transform : Component
    {
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;
        Transform parentTransform;

        public Vector3 position
        {
            // Offsets add without being turned by the parent's rotation, unlike Unity, which
            // rotates a child's offset with its parent.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles
        {
            get => parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles;
            set => localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        // Keeps the world position and angles, as in the engine.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position, worldAngles = eulerAngles;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                eulerAngles = worldAngles;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, steps = routine });

        internal bool Call(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
                StartCoroutine(routine);
            return method != null;
        }
    }

    // The engine's frame loop, which the host drives.
    public static class Engine
    {
        public class Routine { public MonoBehaviour owner; public IEnumerator steps; public double resumeAt; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;

        // Start before a script's first Update, then Update, coroutines, OnGUI; destroyed objects
        // go at the end, and so does the whole scene when a level is to be loaded.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            GUI.drawn.Clear();
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
                behaviour.Call("Update");
            foreach (var routine in routines.Where(r => r.resumeAt <= time + 1e-4).ToList())
                Run(routine);
            foreach (var behaviour in Behaviours().Where(b => b.started))
                behaviour.Call("OnGUI");
            foreach (var gameObject in doomed.ToList())
                TakeOut(gameObject);
            doomed.Clear();
            if (Application.levelToLoad != null)
                Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        internal static void Run(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.steps.MoveNext())
                return;
            routine.resumeAt = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(routine);
        }

        // Takes an object and its children out of the scene: destroyed, or kept as a prefab.
        public static void TakeOut(GameObject gameObject)
        {
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            Remove(gameObject);
        }

        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
            foreach (var child in gameObject.transform.children)
                Remove(child.gameObject);
        }

        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
        }
    }
}
