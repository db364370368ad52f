// Stand-in for Unity's UnityEngine.GameObject (the engine is not rebuilt here): holds scripts, calls Awake when
// one is added, and reaches their methods by name, private ones too, as the engine's SendMessage does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every object built and each object's scripts. AddComponent adds any missing required
    /// scripts, then calls Awake; SendMessage calls a named method on each script.
    /// </summary>
    public class GameObject : Object
    {
        private static List<GameObject> scene = new List<GameObject>();
        private List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        /// <summary>
        /// The newest object of that name: each scene built here has one.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.FindLast(go => go.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour
        {
            return (T)AddComponent(typeof(T));
        }

        private MonoBehaviour AddComponent(Type type)
        {
            foreach (RequireComponentAttribute require in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                if (GetComponent(require.requiredComponent) == null)
                {
                    AddComponent(require.requiredComponent);
                }
            }
            MonoBehaviour component = (MonoBehaviour)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Invoke(component, "Awake", new object[0]);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return (T)GetComponent(typeof(T));
        }

        private MonoBehaviour GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            object[] args = value == null ? new object[0] : new object[] { value };
            foreach (MonoBehaviour component in components.ToArray())
            {
                Invoke(component, methodName, args);
            }
        }

        private static void Invoke(MonoBehaviour component, string methodName, object[] args)
        {
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // A name with no match is skipped silently here, whereas Unity's SendMessage by
                // default logs a no-receiver error.
                if (method.Name == methodName && method.GetParameters().Length == args.Length)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }
}
