// A plain stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts in
// src/ call, and the few that the example start needs to play the engine's part. There is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Takes the object and its children out of the scene and calls their scripts' OnDestroy.</summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.SetParent(null);
            obj.Unload();
        }

        /// <summary>A live copy of the object with its components (their fields copied) and its children.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            return clone;
        }

        /// <summary>The components of that type in the scene, in an array created with that element type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = GameObject.live.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.GetComponentInParent<T>());
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        /// <summary>Stand-in: the objects of the loaded scene; every new GameObject joins it.</summary>
        public static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            live.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>A RectTransform takes the place of the Transform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform added)
            {
                components.Remove(transform);
                transform = added;
            }
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(o => o.tag == tag).ToArray();

        /// <summary>Calls the named method, if it has one, on every script of the object; an exception is logged.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                try { method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal void Unload()
        {
            live.Remove(this);
            SendMessage("OnDestroy");
            foreach (Transform child in transform.Cast<Transform>().ToArray())
                child.gameObject.Unload();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.components.Clear();
            foreach (Component component in components)
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.children = new List<Transform>();
            clone.transform.SetParent(parent);
            foreach (Transform child in transform)
                child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Vector3Int(int x, int y, int z)
    {
        public Vector3Int(int x, int y) : this(x, y, 0) { }
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>No renderer: the screen point is the world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        /// <summary>Stand-in: set by the start from the user's actions. A button is held for the one frame in which it goes down.</summary>
        public static Vector3 mousePosition;
        public static readonly bool[] buttonsDown = new bool[3];
        public static bool GetMouseButton(int button) => buttonsDown[button];
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        /// <summary>Stand-in: set by Quit; the start ends the program after the frame.</summary>
        public static bool isQuitting;
        public static void Quit() => isQuitting = true;
    }

    public static class Resources
    {
        /// <summary>Stand-in: the assets that the running program has loaded.</summary>
        public static readonly List<Object> assets = new List<Object>();
        public static Object[] LoadAll(string path, Type systemTypeInstance) => assets.Where(systemTypeInstance.IsInstanceOfType).ToArray();
    }

    public static class Debug
    {
        public static void LogException(Exception exception) => Console.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }
}
