// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and SerializeField. Not the engine: only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Only a GameObject original is handled; Unity also takes a component, copies its whole
        /// object and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Copy(original as GameObject);
        }

        /// <summary>
        /// Only a GameObject is queued for destruction; Unity's Destroy also removes a single
        /// component or asset.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj as GameObject);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddRaw(typeof(Transform));
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy)
            {
                Engine.StopInactiveCoroutines();
            }
            else if (!was && activeInHierarchy)
            {
                Engine.Awake(this);
            }
        }

        internal Component AddRaw(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.behaviours.Add((MonoBehaviour)component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)AddRaw(typeof(T));
            // As the engine's serializer does, null lists, arrays and strings that it would keep start empty.
            foreach (var field in Engine.SerializedFields(typeof(T)))
            {
                Type type = field.FieldType;
                if (component is MonoBehaviour && field.GetValue(component) == null && (type == typeof(string) || type.IsArray || typeof(IList).IsAssignableFrom(type)))
                {
                    field.SetValue(component, type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
            }
            Engine.Awake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>
        /// options is ignored, so no error is logged when nothing receives the message, as Unity
        /// does with RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                Engine.Call(behaviour, methodName);
            }
        }

        /// <summary>
        /// The name must match exactly; Unity also accepts a path with '/' and walks the hierarchy
        /// along it.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        // Settings that a copy must not share with its original are made its own here.
        internal virtual void AfterCopy()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }
}
