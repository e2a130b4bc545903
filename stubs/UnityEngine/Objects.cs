// Stands in for the Unity engine, which can't run here: objects, their components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>False for null and for what a scene load has destroyed.</summary>
        public static implicit operator bool(Object o) => o is { destroyed: false };

        /// <summary>Copies a game object with its children and components into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone((GameObject)original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The scene's active objects and their components.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(o => o.inScene && o.activeInHierarchy)
            .SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).root.kept = true;
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        internal bool kept, asset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool inScene => !root.asset && !destroyed;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

        internal Component Add(Type type, bool awake)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (awake && inScene && activeInHierarchy)
                Engine.Send(component, "Awake");
            return component;
        }

        /// <summary>The first component that is a T.</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method, found as messages are, once the delay has passed.</summary>
        public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Send(this, methodName), methodName);

        /// <summary>Drops the pending Invokes of the named method.</summary>
        public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);

        /// <summary>Runs the routine up to its first yield, and the rest as its waits run out.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    /// <summary>Position and scale, each relative to the parent; rotation is kept but not applied.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new();
        Transform parentTransform;

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                var offset = value - parent.position;
                var scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public void Translate(Vector3 translation) => position += translation;
    }
}
