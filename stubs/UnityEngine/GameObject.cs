// Stand-in for Unity's GameObject: components, activation, scene roots and made-up scene objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // Made up by the engine where a scene or prefab is not written: it grows what code asks of it.
        internal bool m_MadeUp;
        // Part of a loaded prefab, not of the scene: its behaviours do not run.
        internal bool m_IsAsset;
        Transform m_Transform;

        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, while a new Unity object gets a plain
            // Transform.
            m_Transform = new RectTransform();
            Attach(m_Transform);
            if (inScene) EngineLoop.AddRoot(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf) return false;
                var p = m_Transform.m_Parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        /// <summary>Makes up a scene (or, under an asset, prefab) object that was not written.</summary>
        internal static GameObject MakeUp(string name, Transform parent)
        {
            var go = new GameObject(name, parent == null);
            go.m_MadeUp = true;
            if (parent != null)
            {
                go.m_IsAsset = parent.gameObject.m_IsAsset;
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            EngineLoop.OnActivationChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return m_Transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_MadeUp) EngineLoop.FillMadeUp(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type, req.m_Type2 })
                    if (t != null && GetComponentNoGrow(t) == null) AddComponent(t);
            if (activeInHierarchy) EngineLoop.AwakeComponent(c);
            return c;
        }

        internal Component GetComponentNoGrow(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            // Unity returns null for a missing component and never adds one.
            var c = GetComponentNoGrow(type);
            // A made-up object grows the component that code asks it for.
            if (c == null && m_MadeUp && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !m_Destroyed)
                c = AddComponent(type);
            return c;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var c in GetComponentsInChildren(typeof(T), includeInactive)) return (T)(object)c;
            return default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        internal List<Component> GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list;
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset) return;
            if (!includeInactive && go.m_IsAsset && !go.m_ActiveSelf) return;
            foreach (var c in go.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) list.Add(c);
            foreach (var child in go.m_Transform.m_Children.ToArray()) Collect(child.gameObject, type, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            // This walks every parent whether active or not, while Unity's GetComponentInParent
            // skips inactive objects by default.
            for (var t = m_Transform; t != null; t = t.m_Parent)
                foreach (var c in t.gameObject.m_Components) if (c is T r) return r;
            return default(T);
        }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/');
            foreach (var root in EngineLoop.Roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (parts.Length > 1)
                {
                    if (root.name != parts[0]) continue;
                    var t = root.transform.FindNoGrow(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                var hit = FindDeep(root.transform, name);
                if (hit != null) return hit;
            }
            // Scenes are not written: a scene object that is not there is made up at the root.
            GameObject made = null;
            // Unity's Find returns null when nothing matches, but here the caller gets a made-up
            // object instead.
            foreach (var part in parts)
                made = made == null ? (EngineLoop.Roots.FirstOrDefault(r => r.name == part && r.m_MadeUp) ?? MakeUp(part, null))
                                    : made.transform.Find(part).gameObject;
            return made;
        }
        static GameObject FindDeep(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t.gameObject;
            foreach (var c in t.m_Children.ToArray())
            {
                var hit = FindDeep(c, name);
                if (hit != null) return hit;
            }
            return null;
        }
    }
}
