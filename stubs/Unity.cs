// Stand-ins for Unity and its standard assets' input, not rebuilt here: what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity calls the game uses and drives scripts by reflection: AddComponent runs
    /// Awake at once, and Loop.Step runs Start, FixedUpdate, Update, then due Invoke timers.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Only stores the flag: no OnEnable or OnDisable is sent, and Loop.Step still runs an
        /// inactive object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Loop.Call(component, "Awake");
            return component;
        }

        /// <summary>
        /// Components without the method are skipped silently, whereas Unity by default logs an
        /// error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            components.ForEach(c => Loop.Call(c, methodName, value));
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.components.OfType<T>().ToArray();
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Loop.timers[() => Loop.Call(this, methodName)] = Loop.time + (decimal) time;
        }

        // Runs it to its first yield; it is not resumed.
        public void StartCoroutine(string methodName)
        {
            ((IEnumerator) Loop.Call(this, methodName)).MoveNext();
        }
    }

    public class Rigidbody : Component { }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("play");
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

// Not Unity's: a fixed step of 0.02 s: Start at the first, FixedUpdate, Update, then due Invoke timers.
public static class Loop
{
    internal static decimal time;
    internal static Dictionary<Action, decimal> timers = new Dictionary<Action, decimal>();

    public static void Step(GameObject gameObject)
    {
        MonoBehaviour[] scripts = gameObject.components.OfType<MonoBehaviour>().ToArray();
        string[] methods = { "Start", "FixedUpdate", "Update" };
        foreach (string method in methods.Skip(time == 0 ? 0 : 1))
        {
            Array.ForEach(scripts, s => Call(s, method));
        }
        time += 0.02m;
        foreach (Action timer in timers.Keys.Where(t => timers[t] <= time).ToList())
        {
            timers.Remove(timer);
            timer();
        }
    }

    internal static object Call(object target, string methodName, params object[] args)
    {
        MethodInfo method = target.GetType().GetMethod(methodName,
            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        return method == null ? null : method.Invoke(target, args);
    }
}

public static class CrossPlatformInput
{
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string name)
    {
        return axes.ContainsKey(name) ? axes[name] : 0f;
    }

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }
}
