// Stands in for Unity: the scene's objects, their components and transforms, and coroutines.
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

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and can destroy components too,
        /// this removes only a GameObject and its children, at once, and does nothing for any other
        /// object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject == null)
            {
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            gameObject.transform.SetParent(null);
            GameObject.scene.Remove(gameObject);
        }

        /// <summary>
        /// Makes a new object of the same name in the scene; the stand-in's prefabs carry no
        /// components.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return new GameObject(original.name);
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in GameObject.scene.Where(go => includeInactive || go.activeSelf))
            {
                found.Add(gameObject);
                found.AddRange(gameObject.components);
            }
            return found.OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>
        /// An object loaded from Resources stays out of the scene, as a prefab does.
        /// </summary>
        internal GameObject(string name, bool joinsScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (joinsScene)
            {
                scene.Add(this);
            }
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(go => go.activeSelf && go.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            // Only Awake runs here; Unity also calls OnEnable and, before the next frame, Start,
            // which this stub never calls.
            Invoke(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            // Unity's default skips inactive children; this stub searches inactive ones as well.
            return transform.children
                .Select(child => child.gameObject.GetComponentInChildren<T>())
                .Prepend(GetComponent<T>())
                .FirstOrDefault(component => component != null);
        }

        public void SetActive(bool value)
        {
            // Unity also calls OnEnable or OnDisable on the components; this stub only sets the
            // flag.
            activeSelf = value;
        }

        /// <summary>
        /// Calls the method on each component, with value where the method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                // When no component has the method, Unity logs an error by default; this stub does
                // nothing.
                Invoke(component, methodName, value);
            }
        }

        private static void Invoke(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                .OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1)
                .FirstOrDefault();
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(child => child.gameObject.name == childName);
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine, and every IEnumerator it yields, to its end at once.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> running = new Stack<IEnumerator>();
            running.Push(routine);
            while (running.Count > 0)
            {
                IEnumerator top = running.Peek();
                if (!top.MoveNext())
                {
                    running.Pop();
                }
                else if (top.Current is IEnumerator nested)
                {
                    running.Push(nested);
                }
            }
            return new Coroutine();
        }
    }

    /// <summary>
    /// The handle StartCoroutine gives back; nothing in the project reads it.
    /// </summary>
    public sealed class Coroutine
    {
    }
}
