// Stand-in for UnityEngine.GameObject: components, tag, layer, activation, Find (engine stand-in; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // A new object gets a RectTransform in this stub, whereas Unity gives a new GameObject
            // a plain Transform and only UI objects carry a RectTransform.
            m_Transform = new RectTransform();
            Attach(m_Transform);
            Engine.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// This stub stores any int, while Unity accepts only layers 0 to 31 and reports an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_IsAsset && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

        public string tag
        {
            get { return m_Tag; }
            // This stub accepts any string, while Unity throws when the tag is not defined in the
            // project's tag list.
            set { m_Tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.ActiveChanged(this, !was);
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return m_Transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type) == null)
                {
                    AddComponent(req.m_Type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        // The object itself is searched even while inactive, as Unity documents; its children only while active.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    T c = t.m_GameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    t.m_GameObject.Collect(list, false, true);
                }
            }
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool children, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            if (children)
            {
                foreach (Transform child in m_Transform.m_Children)
                {
                    child.m_GameObject.Collect(list, true, includeInactive);
                }
            }
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Transform t in Engine.Subtree(m_Transform))
            {
                any |= Engine.Send(t.m_GameObject, methodName, value);
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy && go.name == path[path.Length - 1] && MatchesPath(go.m_Transform, path, rooted))
                {
                    return go;
                }
            }
            return null;
        }

        static bool MatchesPath(Transform t, string[] path, bool rooted)
        {
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (t == null || t.m_GameObject.name != path[i])
                {
                    return false;
                }
                t = t.m_Parent;
            }
            return !rooted || t == null;
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy && go.m_Tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
