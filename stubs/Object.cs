// Stand-in for the Unity engine: scene objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). No renderer; only what src/ and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;
        internal bool isDestroyed;

        private static bool IsAlive(Object theObject) => !(theObject is null) && !theObject.isDestroyed;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object theObject) => IsAlive(theObject);

        public static bool operator ==(Object theLeft, Object theRight) =>
            IsAlive(theLeft) && IsAlive(theRight) ? ReferenceEquals(theLeft, theRight) : IsAlive(theLeft) == IsAlive(theRight);

        public static bool operator !=(Object theLeft, Object theRight) => !(theLeft == theRight);

        public override bool Equals(object theOther) => ReferenceEquals(this, theOther);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, this takes effect at once, so the
        /// object already tests false on the next line of the caller.
        /// </summary>
        public static void Destroy(Object theObject)
        {
            if (theObject is GameObject theGameObject)
            {
                foreach (Transform theChild in theGameObject.transform.children.ToArray())
                {
                    Destroy(theChild.gameObject);
                }
                foreach (Component theComponent in theGameObject.components)
                {
                    theComponent.isDestroyed = true;
                }
                theGameObject.transform.SetParent(null);
            }
            else if (theObject is Component theComponent)
            {
                theComponent.gameObject.components.Remove(theComponent);
            }
            theObject.isDestroyed = true;
        }

        /// <summary>
        /// Copies the object, its components' field values and its children; the copy is active and
        /// wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject theOriginal, Transform theParent)
        {
            GameObject theCopy = Copy(theOriginal, theParent);
            theCopy.SetActive(true);
            return theCopy;
        }

        private static GameObject Copy(GameObject theOriginal, Transform theParent)
        {
            GameObject theCopy = new GameObject(theOriginal.name);
            theCopy.SetActive(false);
            theCopy.transform.SetParent(theParent);
            theCopy.transform.localPosition = theOriginal.transform.localPosition;
            foreach (Component theComponent in theOriginal.components)
            {
                if (theComponent is Transform) continue;
                // A shallow field copy: unlike Unity's Instantiate, references to objects inside
                // the copied hierarchy still point at the original's objects rather than at their
                // copies.
                Component theClone = (Component)theComponent.MemberwiseClone();
                theClone.gameObject = theCopy;
                if (theClone is MonoBehaviour theBehaviour)
                {
                    theBehaviour.isAwake = theBehaviour.isStarted = false;
                }
                theCopy.Add(theClone);
            }
            foreach (Transform theChild in theOriginal.transform.children)
            {
                Copy(theChild.gameObject, theCopy.transform).SetActive(theChild.gameObject.activeSelf);
            }
            return theCopy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string theName)
        {
            name = theName;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T theComponent = new T { gameObject = this };
            Add(theComponent);
            return theComponent;
        }

        internal void Add(Component theComponent)
        {
            components.Add(theComponent);
            Engine.Added(theComponent);
        }

        public T GetComponent<T>()
        {
            foreach (Component theComponent in components)
            {
                if (theComponent is T theFound) return theFound;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> theFound = new List<T>();
            Collect(theFound, includeInactive);
            return theFound.ToArray();
        }

        private void Collect<T>(List<T> theFound, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component theComponent in components)
            {
                if (theComponent is T theMatch) theFound.Add(theMatch);
            }
            foreach (Transform theChild in transform.children)
            {
                theChild.gameObject.Collect(theFound, includeInactive);
            }
        }

        /// <summary>
        /// Activating wakes the components of this object and its children that have not woken.
        /// </summary>
        public void SetActive(bool theValue)
        {
            activeSelf = theValue;
            // Only activating reaches the engine. Deactivating just clears the flag, with no
            // OnDisable call as Unity makes.
            if (theValue) Engine.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>
        /// The options are ignored: unlike Unity, a missing receiver with RequireReceiver logs no
        /// error here.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) =>
            Engine.Send(gameObject, methodName, new[] { value });

        public void SendMessage(string methodName, SendMessageOptions options) =>
            Engine.Send(gameObject, methodName, Array.Empty<object>());
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isAwake;
        internal bool isStarted;

        /// <summary>
        /// Runs this component's IEnumerator method of that name at once up to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, (System.Collections.IEnumerator)Engine.Call(this, methodName, Array.Empty<object>()));

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Adds offsets only; parent rotation and scale, which Unity applies, play no part.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public void SetParent(Transform theParent)
        {
            parent?.children.Remove(this);
            parent = theParent;
            theParent?.children.Add(this);
        }

        /// <summary>
        /// Finds a child by name, or a descendant by a path of names split by '/', inactive ones too.
        /// </summary>
        public Transform Find(string thePath)
        {
            Transform theFound = this;
            foreach (string theName in thePath.Split('/'))
            {
                theFound = theFound.children.Find(theChild => theChild.gameObject.name == theName);
                if (theFound is null) return null;
            }
            return theFound;
        }
    }
}
