// Stand-in for UnityEngine.GameObject (Unity engine): components, active state and the life cycle
// calls that activation starts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        private bool active = true;
        private Transform trans;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            trans = new Transform();
            Attach(trans);
            if (register) UnityHost.objects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || !active) return false;
                Transform parent = trans.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
        }

        internal void SetTransform(Transform newTransform)
        {
            components.Remove(trans);
            trans = newTransform;
            components.Insert(0, newTransform);
            newTransform.go = this;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            UnityHost.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(Transform) || trans is RectTransform) return trans;
                var rect = new RectTransform();
                rect.CopyFrom(trans);
                SetTransform(rect);
                return rect;
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            UnityHost.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            object found = GetComponent(typeof(T));
            return found == null ? default(T) : (T)found;
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in components)
            {
                if (!component.isDestroyed && type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var component in components)
            {
                if (!component.isDestroyed && component is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }
    }
}
