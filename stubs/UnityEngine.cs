// Stand-in for the Unity engine and its Android bridge, which can't run here. It holds only the
// members that the scripts in src/ call, and what Unity does to deliver to them: AddComponent
// calls Awake, and SendMessage reaches a component's method by name, as the Java side's
// UnitySendMessage does. The Java adapter is not here either: each call made on an
// AndroidJavaObject is printed on one line, not performed, and nothing is answered.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Settable here: the example or a test says which platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Object
    {
        /// <summary>
        /// No scene is ever unloaded here, so every object is kept already.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> sm_objects = new List<GameObject>();

        private readonly List<MonoBehaviour> m_components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            sm_objects.Add(this);
        }

        public string name { get; set; }

        public static GameObject Find(string name)
        {
            return sm_objects.Find(obj => obj.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            m_components.Add(component);
            Deliver(component, "Awake", null);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on each component that has one, passing
        /// the value where the method takes a parameter.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour component in m_components)
            {
                received |= Deliver(component, methodName, value);
            }

            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        private static bool Deliver(MonoBehaviour component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }

            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_className;

        public AndroidJavaObject(string className)
        {
            m_className = className;
        }

        /// <summary>
        /// Prints the call, e.g. com.lanlazo.unity.adapter.Adapter.track(levelUp, {"level":2}).
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// Hands back an object of this class, whatever static method is named.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(m_className);
        }
    }
}
