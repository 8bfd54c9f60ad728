// Stand-in for the Unity engine (not Unity itself): GameObject, with its components, active
// state and lookups. An engine component that a script asks for and the object lacks is added
// (the missing scene would have held it); project components are never made up.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        Transform t;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (Type type in types) AddComponent(type);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, even one made with new GameObject() outside
            // any canvas. In Unity, such an object gets a plain Transform, and only UI objects
            // carry a RectTransform.
            t = new RectTransform();
            t.Bind(this);
            components.Add(t);
            if (inScene) Engine.AddRoot(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        public string tag = "Untagged";
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform x = t; x != null; x = x.parent)
                    if (!x.gameObject.activeSelfFlag) return false;
                GameObject root = t.root.gameObject;
                return !root.isAsset && Engine.IsInScene(root);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.ActiveChanged(this, after);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return Engine.Attach(this, type, false); }

        internal static bool IsEngineType(Type type)
        {
            string asm = type.Assembly.GetName().Name;
            return asm == "UnityEngine" || asm == "Plugins";
        }

        internal Component Lenient(Type type)
        {
            if (destroyed || !typeof(Component).IsAssignableFrom(type) || !IsEngineType(type)) return null;
            if (type == typeof(Collider2D)) type = typeof(BoxCollider2D);
            else if (type == typeof(Renderer)) type = typeof(SpriteRenderer);
            if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour)
                || type == typeof(MonoBehaviour) || type == typeof(Transform)) return null;
            return AddComponent(type);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // When no attached component matches, Unity returns null. This stub passes the type to
            // Lenient instead, which for a concrete engine type adds a new component and returns
            // it. A null check after GetComponent on an engine type therefore rarely fires here.
            return Lenient(type);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T x) list.Add(x);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        internal Component Own(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in t.Walk(includeInactive))
            {
                Component c = go.Own(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject go in t.Walk(includeInactive))
                foreach (Component c in go.components)
                    if (c is T x) list.Add(x);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform x = t; x != null; x = x.parent)
            {
                Component c = x.gameObject.Own(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return (T)(object)Lenient(typeof(T));
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllObjects(false))
                if (Transform.MatchesPath(go.transform, name)) return go;
            return null;
        }

    }
}
