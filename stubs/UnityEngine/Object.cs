// Stand-in for the Unity engine (not Unity): objects, components, behaviours and coroutines,
// only as far as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool isDestroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object theObject) => (object)theObject != null && !theObject.isDestroyed;

        /// <summary>
        /// Takes effect at once here, and for a GameObject it only marks the object destroyed,
        /// leaving its components and children in place; Unity waits until the end of the frame and
        /// destroys the whole object.
        /// </summary>
        public static void Destroy(Object theObject)
        {
            theObject.isDestroyed = true;

            if (theObject is Component aComponent)
            {
                aComponent.gameObject.components.Remove(aComponent);
                Host.components.Remove(aComponent);
            }
        }

        public static GameObject Instantiate(GameObject theOriginal, Transform theParent)
        {
            GameObject aCopy = theOriginal.Copy(theParent);

            aCopy.name = theOriginal.name + "(Clone)";
            Host.AwakeActive();
            return aCopy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
            => Host.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }


    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string theName)
        {
            name = theName;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool theValue)
        {
            activeSelf = theValue;
            Host.AwakeActive();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T aComponent = Attach(new T());

            Host.AwakeActive();
            return aComponent;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool theIncludeInactive)
            => (theIncludeInactive || activeInHierarchy ? components.OfType<T>() : Enumerable.Empty<T>())
               .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(theIncludeInactive))).ToArray();

        T Attach<T>(T theComponent) where T : Component
        {
            theComponent.gameObject = this;
            components.Add(theComponent);
            Host.components.Add(theComponent);
            return theComponent;
        }

        internal GameObject Copy(Transform theParent)
        {
            GameObject aCopy = new GameObject(name) { activeSelf = activeSelf };

            aCopy.transform.localPosition = transform.localPosition;
            aCopy.transform.parent = theParent;

            foreach (Component aComponent in components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies fields shallowly, so a copy's references to objects
                // inside the original still point at the originals; Unity's Instantiate remaps
                // them to the new copies.
                aCopy.Attach(aComponent.Clone());
            }

            foreach (Transform aChild in transform.children)
            {
                aChild.gameObject.Copy(aCopy.transform);
            }

            return aCopy;
        }
    }


    public class Component : Object
    {
        internal bool isAwake, isStarted;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool theIncludeInactive) => gameObject.GetComponentsInChildren<T>(theIncludeInactive);

        internal Component Clone()
        {
            Component aCopy = (Component)MemberwiseClone();

            aCopy.isAwake = aCopy.isStarted = false;
            return aCopy;
        }
    }


    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform itsParent;

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// Adds up the parents' local positions only, with no rotation or scale, which Unity's
        /// world position includes.
        /// </summary>
        public Vector3 position => itsParent == null ? localPosition : itsParent.position + localPosition;

        public Transform parent
        {
            get => itsParent;
            set
            {
                itsParent?.children.Remove(this);
                itsParent = value;
                itsParent?.children.Add(this);
            }
        }

        public Transform Find(string thePath)
        {
            Transform aFound = this;

            foreach (string aName in thePath.Split('/'))
            {
                aFound = aFound?.children.Find(c => c.name == aName);
            }

            return aFound;
        }
    }


    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && !isDestroyed && gameObject.activeInHierarchy;
    }


    public class MonoBehaviour : Behaviour
    {
        public static void print(object theMessage) => Console.WriteLine(theMessage);

        public Coroutine StartCoroutine(string theMethodName, object theValue = null)
        {
            MethodInfo aMethod = GetType().GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] aArguments = aMethod.GetParameters().Length == 0 ? null : new[] { theValue };

            return Host.Run(new Coroutine(this, (IEnumerator)aMethod.Invoke(this, aArguments)));
        }
    }


    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int wakeFrame;
        internal float wakeTime;

        internal Coroutine(MonoBehaviour theOwner, IEnumerator theRoutine)
        {
            owner = theOwner;
            routine = theRoutine;
        }
    }


    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float theSeconds) => seconds = theSeconds;
    }


    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
