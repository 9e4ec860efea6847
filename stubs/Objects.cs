// A plain stand-in for the Unity engine, not the engine itself: objects, components, transforms,
// script attributes and the Resources folder, as far as the game's scripts and the host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Without a delay the object goes at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.Destroy(obj, t);
        }

        /// <summary>
        /// Copies the GameObject (or the one that holds the component) with its components, places
        /// the copy, wakes it and returns the copy of what was given.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Engine.Copy(source);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// The components of type T on active objects of the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal Object CopyFields()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>
        /// A new GameObject is active and in the scene, as in the engine.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (transform != null && activeInHierarchy) Engine.Wake(this);
            return component;
        }

        /// <summary>
        /// The first component that is a T, also for interfaces; null when there is none.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Position and rotation are kept relative to the parent, so a child moves and turns with it.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// Turns by angle degrees about the axis through the object's own position.
        /// </summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeFieldAttribute : Attribute
    {
    }

    /// <summary>
    /// An asset is Resources/name.asset beside the program, one "field: value" line a field; it
    /// is read once and the same object is handed out after that.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                asset = Activator.CreateInstance<T>();
                foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".asset")))
                {
                    var parts = line.Split(':', 2);
                    var field = typeof(T).GetField(parts[0].Trim());
                    field.SetValue(asset, Convert.ChangeType(parts[1].Trim(), field.FieldType, CultureInfo.InvariantCulture));
                }
                loaded[path] = asset;
            }
            return (T)asset;
        }
    }
}
