// Stand-in for the Unity engine: a named object with a transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            // Unlike Unity, no OnEnable is called, and pending behaviours on every object are
            // woken, not only those on this one.
            if (value) EngineHost.AwakePending();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!GetComponent(required.type)) AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            EngineHost.AwakePending();
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour) EngineHost.behaviours.Add((MonoBehaviour)component);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c) && c);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            // Inactive children are searched too, while Unity's GetComponentInChildren skips
            // inactive objects by default.
            foreach (Transform child in transform)
            {
                if (found) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        // Calls the method on every MonoBehaviour of this object, with the value where it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A method that no behaviour has is skipped in silence; Unity's SendMessage logs
                // an error by default.
                if (c is MonoBehaviour && c) EngineHost.Call((MonoBehaviour)c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return EngineHost.objects.Find(o => o.name == name && o.activeInHierarchy && o);
        }

        // Copies this object, its fields, components and children, under a new parent.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component clone = c.Clone();
                copy.Attach(clone);
            }
            foreach (Transform child in transform) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }
}
