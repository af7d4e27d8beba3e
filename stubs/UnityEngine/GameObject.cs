// Stand-in for UnityEngine.GameObject (Unity engine, not rebuilt): components, activation, lookup
// by name and SendMessage, kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's components in a list and works out activation from activeSelf, destroyed
    /// and the parent chain; objects made while Engine.building is above zero are marked as assets
    /// and left out of Engine.objects, which Find and FindObjectOfType scan.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool asset;
        internal bool keep;
        public int layer;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.building > 0;
            if (!asset) Engine.objects.Add(this);
            transform = new Transform();
            Attach(transform);
        }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { Engine.ChangeActive(this, () => activeSelf = value); }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActiveRecursively(bool state)
        {
            Engine.ChangeActive(this, () =>
            {
                foreach (GameObject go in Engine.Tree(this)) go.activeSelf = state;
            });
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (Engine.loading == 0) Engine.WakeOne(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Tree(this)) found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }

        /// <summary>Calls the named method (public or not, with no argument or with <paramref name="value"/>)
        /// on every script of this object, as Unity does; inactive objects get no messages.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                received |= Engine.Call(c, methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object with that name, or with that path of names ("Parent/Child").</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.activeInHierarchy && Engine.PathEndsWith(go, name)) return go;
            }
            return null;
        }
    }
}
