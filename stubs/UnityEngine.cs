// Stand-in for the Unity engine, which can't run here: only the members that the scripts call,
// plus what the start (Example.cs) needs to play the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        readonly List<Component> _components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            _components.Add(component);
            // Only Awake is sent here; unlike Unity, this stub never sends Start before the first
            // Update.
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName)
        {
            // A component without the method is skipped silently, whereas Unity's SendMessage by
            // default logs an error when no component receives it.
            foreach (var component in _components)
            {
                Send(component, methodName);
            }
        }

        static void Send(Component component, string methodName)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, null);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public struct Color
    {
        public static readonly Color white = new Color(1, 1, 1, 1);
        public static readonly Color yellow = new Color(1, 1, 0, 1);

        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            // Unity prints each channel with three decimals, as in RGBA(1.000, 1.000, 0.000,
            // 1.000); this stub prints plain numbers.
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public class AnimationClip : Object
    {
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        // The key that the host holds down this frame, if any.
        public static KeyCode? HeldKey;

        public static bool GetKey(KeyCode key)
        {
            return HeldKey == key;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Set by Quit, so that the host stops.
        public static bool QuitRequested;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            QuitRequested = true;
        }
    }
}
