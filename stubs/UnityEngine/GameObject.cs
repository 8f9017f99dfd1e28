// Stand-in for the Unity engine: game objects, components and behaviours, with no parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        /// <summary>The new object belongs to the scene being built or played.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Finds an active object by name; inactive objects are not returned.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        /// <summary>Calls the named method, public or not, on every behaviour of an active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeSelf)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the engine resumes it later.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        /// <summary>Calls the named method if the script has one, with the value if it takes one.</summary>
        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}
