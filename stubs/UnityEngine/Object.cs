// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Resources): Unity cannot run here. Only the members that the
// game's scripts and the example call, behaving as Unity does where the scripts rely on it.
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

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) => PlayerLoop.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.scene = SceneManagement.SceneManager.DontDestroyOnLoadScene;
        }

        /// <summary>
        /// Only components are searched, so T = GameObject gives an empty array in this stub,
        /// unlike Unity, which returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(go => go.loaded && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        /// <summary>False while its scene is being built: no lifecycle call reaches it yet.</summary>
        internal bool loaded;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>Give typeof(RectTransform) among the types for a UI object.</summary>
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            scene = SceneManagement.SceneManager.activeScene;
            loaded = !SceneManagement.SceneManager.building;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            transform.name = name;
            components.Add(transform);
            all.Add(this);
            foreach (var type in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => required.type.IsInstanceOfType(c)))
                    AddComponent(required.type);

            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
                behaviour.Refresh();
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            PlayerLoop.RefreshHierarchy(this);
        }

        /// <summary>Calls the named method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script of this object has is silently ignored here, while Unity by
            // default logs an error for a message with no receiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Invoke(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken, started, onEnableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Awake once when first active, then OnEnable or OnDisable as the state changes.</summary>
        internal void Refresh()
        {
            if (destroyed || !gameObject.loaded)
                return;
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Invoke("Awake");
            }
            bool enable = isActiveAndEnabled;
            if (enable != onEnableCalled)
            {
                onEnableCalled = enable;
                Invoke(enable ? "OnEnable" : "OnDisable");
            }
            if (!gameObject.activeInHierarchy)
                coroutines.Clear();
        }

        /// <summary>Finds the method by name, private ones and overrides too, as Unity does.</summary>
        internal void Invoke(string methodName, object argument = null)
        {
            var key = (GetType(), methodName + (argument == null ? "" : "/" + argument.GetType().Name));
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && !m.IsAbstract && (m.GetParameters().Length == 0 ||
                            (argument != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(argument))));
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                var result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine)
                    StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a script is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => coroutines.Remove(routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs on the new instance in this stub, unlike Unity, which calls
        /// both when the instance is created.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public static class Resources
    {
        /// <summary>Inactive objects too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            GameObject.all.Where(go => go.loaded).SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    public class Coroutine
    {
        private readonly IEnumerator _routine;
        private float _resumeTime;
        private int _stepFrame;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        internal bool IsReady => _stepFrame != Time.frameCount && Time.time >= _resumeTime;

        internal void Step()
        {
            _stepFrame = Time.frameCount;
            done = !_routine.MoveNext();
            // A yielded Coroutine or IEnumerator is not waited for here: the routine resumes on
            // the next frame, whereas Unity waits until that nested routine has finished.
            _resumeTime = !done && _routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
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
}
