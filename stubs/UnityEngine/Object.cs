// Stand-in for Unity's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members the scripts call. Engine.cs runs them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            // Only a null reference gives false here; Unity also gives false for an object that
            // has been destroyed.
            return !ReferenceEquals(exists, null);
        }

        public static Object Instantiate(Object original)
        {
            // Accepts only a GameObject; Unity also takes a component, cloning its object and
            // returning the copy's matching component.
            return ((GameObject)original).Copy();
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.Objects.Add(this);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(component => component is T).ConvertAll(component => (T)component).ToArray();
        }

        /// <summary>
        /// The first component assignable to T.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.Call(component, "Awake");
            if (component is Behaviour && ((Behaviour)component).enabled)
                Engine.Call(component, "OnEnable");
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.tag = tag;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            // Child transforms are not copied, while Unity clones the whole hierarchy.
            foreach (Component component in components)
                copy.Attach(component.Clone());
            return copy;
        }

        public static GameObject Find(string name)
        {
            // Compares whole names of every object, active or not; Unity skips inactive objects
            // and reads a slash as a path.
            return Engine.Objects.Find(found => found.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.FindAll(found => found.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, params object[] value)
        {
            foreach (Component component in GetComponents<Component>())
                Engine.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
                found = transform.children[i].GetComponentInChildren<T>();
            return found;
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                    return;
                isEnabled = value;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override Component Clone()
        {
            Behaviour copy = (Behaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        private Transform parentTransform;

        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }
    }
}
