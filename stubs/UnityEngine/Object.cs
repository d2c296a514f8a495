// Stands in for the Unity engine: objects, their lifetime and the scene's queries. A destroyed
// object compares equal to null, as in Unity.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equals to null here,
        /// unlike Unity, where Equals gives the same answer as == for destroyed objects.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Takes effect at the end of the frame, or that many seconds of game time later.
        /// </summary>
        public static void Destroy(Object target, float seconds = 0f)
        {
            Host.destroys.Add((target, Host.time + seconds));
        }

        /// <summary>
        /// Copies the object with its tag, children and components with their field values.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        internal virtual void Kill()
        {
            destroyed = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal override void Kill()
        {
            base.Kill();
            if (!(this is Transform))
            {
                gameObject.components.Remove(this);
            }
            if (this is MonoBehaviour behaviour)
            {
                Host.behaviours.Remove(behaviour);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HeaderAttribute : System.Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub; Unity keeps it in the attribute's public header
        /// field for the Inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
