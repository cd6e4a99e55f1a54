// Stand-in for UnityEngine's GameObject: a named, tagged, layered holder of components in the scene hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;      // a prefab/asset: outside the scene, no lifecycle
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored as the tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is kept as the layer here, unlike Unity, which rejects values outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        // ---- activity ----
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf) return false;
                Transform p = transform.m_Parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.ActiveChanged(this, after);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return GetComponentsList(typeof(T), false, false, false).ConvertAll(c => (T)(object)c).ToArray(); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        internal Component GetComponentInChildren(Type type)
        {
            var l = GetComponentsList(type, true, false, false);
            return l.Count > 0 ? l[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsList(typeof(T), true, false, includeInactive).ConvertAll(c => (T)(object)c).ToArray(); }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        internal Component GetComponentInParent(Type type)
        {
            var l = GetComponentsList(type, false, true, false);
            return l.Count > 0 ? l[0] : null;
        }

        internal List<Component> GetComponentsList(Type type, bool children, bool parents, bool includeInactive)
        {
            var result = new List<Component>();
            if (children) CollectChildren(this, type, includeInactive, result);
            else if (parents)
            {
                for (Transform t = transform; (object)t != null; t = t.m_Parent)
                    if (includeInactive || t.gameObject.activeInHierarchy)
                        foreach (Component c in t.gameObject.m_Components) if (type.IsInstanceOfType(c)) result.Add(c);
            }
            else foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) result.Add(c);
            return result;
        }
        static void CollectChildren(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) result.Add(c);
            foreach (Transform ch in go.transform.m_Children) CollectChildren(ch.gameObject, type, includeInactive, result);
        }

        // ---- messages ----
        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = (object)t != null && t.gameObject.name == parts[i];
                }
                if (ok && rooted && (object)t.m_Parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }
    }
}
