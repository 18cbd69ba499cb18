// Stand-in for UnityEngine.Object: identity, destroyed-equals-null, Instantiate, Destroy, Find (engine stand-in; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Equality treats a destroyed object as equal to null, and hash codes come from an id taken
    /// from a static counter. Instantiate, Destroy and Find only forward to Serialization and
    /// Engine.
    /// </summary>
    public class Object
    {
        static int s_NextId;

        internal int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        static bool Compare(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
            if (aNull && bNull)
            {
                return true;
            }
            if (bNull)
            {
                return a.m_Destroyed;
            }
            if (aNull)
            {
                return b.m_Destroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b)
        {
            return Compare(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !Compare(a, b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return Compare(this, other as Object);
        }

        public override int GetHashCode()
        {
            return m_Id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object CloneRaw()
        {
            return (Object)MemberwiseClone();
        }

        internal void SetFreshId()
        {
            m_Id = ++s_NextId;
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serialization.Instantiate(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Serialization.Instantiate(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Serialization.Instantiate(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Serialization.Instantiate(original, parent, position, rotation);
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies DontDestroyOnLoad only to root objects and warns otherwise; here a
            // child object or component marks its whole root instead.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsAlive(go))
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindObjects(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindObjects(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }
    }
}
