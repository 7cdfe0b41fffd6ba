// Stand-in for the Unity engine, which is not on this machine: only the members the game's scripts
// and the start call. Objects live in GameObject.all; nothing is drawn and nothing is saved to disk.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Camera : Behaviour { }

    public class AudioClip { }

    public class GameObject
    {
        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static readonly List<GameObject> all = new List<GameObject> ();

        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public readonly List<Component> components = new List<Component> ();

        public GameObject (string name)
        {
            this.name = name;
            transform = AddComponent<Transform> ();
            all.Add (this);
        }

        public T AddComponent<T> () where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add (component);
            return component;
        }

        public Component GetComponent (Type type) { return components.Find (type.IsInstanceOfType); }

        public static GameObject Find (string name) { return all.Find (go => go.name == name); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color white { get { return new Color (1, 1, 1); } }
    }

    public static class Input
    {
        /// <summary>The button held down in this frame; the start sets it and clears it after the frame.</summary>
        public static string buttonDown;
        public static int touchCount;
        public static bool GetButtonDown (string buttonName) { return buttonName == buttonDown; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
        public static int GetInt (string key) { int value; return values.TryGetValue (key, out value) ? value : 0; }
        public static void SetInt (string key, int value) { values [key] = value; }
    }
}
