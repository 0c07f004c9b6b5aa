//a plain stand-in for the Unity engine, not the engine: only what src/ calls, and what a host needs to build a scene,
//set a frame's keys and read what was drawn. no physics, no rendering, no scene files
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static implicit operator bool(Object o)
        {
            return o != null;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        //the scene's objects
        public static List<GameObject> scene = new List<GameObject>();
        public string tag;
        List<Component> components = new List<Component>();

        public GameObject(string tag)
        {
            this.tag = tag;
            scene.Add(this);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(o => o.tag == tag);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        //a message that no component takes is passed over
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        R,
        F1
    }

    public static class Input
    {
        //the keys that go down and come up in this frame, filled by the host
        public static List<KeyCode> keysDown = new List<KeyCode>();
        public static List<KeyCode> keysUp = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }
    }

    public static class Application
    {
        public static int levelCount;
        public static int loadedLevel;
        //set by the host to build a level's scene
        public static Action<int> load;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            load(index);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIStyle
    {
        public string name;

        public static implicit operator GUIStyle(string name)
        {
            return GUI.skin.GetStyle(name);
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;

        public GUIStyle GetStyle(string name)
        {
            GUIStyle style = customStyles.FirstOrDefault(s => s.name == name);
            if (style == null)
                throw new ArgumentException("Unable to find style '" + name + "'");
            return style;
        }

        //a skin file holds one custom style's name a line
        public static GUISkin Load(string path)
        {
            return new GUISkin { customStyles = File.ReadAllLines(path).Where(l => l.Trim() != "").Select(l => new GUIStyle { name = l.Trim() }).ToArray() };
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        //what the labels would draw: the style's name, the text where there is one, and @x,y
        public static List<string> drawn = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add(style.name + (text == "" ? "" : " " + text) + " @" + position.x + "," + position.y);
        }
    }
}
