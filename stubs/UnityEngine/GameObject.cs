// Stands in for the Unity engine: game objects, their components and the transform hierarchy.
// An object belongs to the scene that was active when it was made.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly string scene = SceneManagement.SceneManager.activeScene;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Naming RectTransform among the components makes it a UI object.
        /// </summary>
        public GameObject(string name = "GameObject", params Type[] componentTypes)
        {
            this.name = name;
            var transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
            foreach (var type in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating an object wakes the scripts on it and its children that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            // Only Awake is sent here; unlike Unity, activating or deactivating an object sends no
            // OnEnable or OnDisable.
            active = value;
            Wake();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Add((Component)Activator.CreateInstance(componentType));
        }

        /// <summary>
        /// Calls the named method on every script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // A name containing '/' is matched as a whole here, unlike Unity, which treats it as a
            // path through the hierarchy.
            return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.behaviours.Add(behaviour);
                Wake();
            }
            return component;
        }

        void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = false };
            copy.transform.SetParent(parent);
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                var clone = component.Copy(copy);
                copy.components.Add(clone);
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                    Host.behaviours.Add(behaviour);
                }
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            copy.active = active;
            return copy;
        }

        internal override void Kill()
        {
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Kill();
            }
            transform.SetParent(null);
            foreach (var component in components.ToArray())
            {
                component.Kill();
            }
            Host.objects.Remove(this);
            destroyed = true;
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// A child's world position follows its parent's.
        /// </summary>
        public Vector3 position
        {
            // World position is the parent's position plus the local offset; unlike Unity, the
            // parent's rotation and scale are not applied.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
