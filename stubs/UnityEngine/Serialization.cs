// What Unity's serializer does for the stand-in: Instantiate's deep copy with reference remapping, and the
// placeholders that stand in for unassigned Inspector references (engine stand-in; not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate clones a lone object shallowly, or rebuilds a GameObject subtree object by
    /// object, recording each original-to-clone pair in a reference map. CopyFields then
    /// deep-copies serialized fields through Copy, so references into the subtree land on the
    /// clones, and resets the other fields from a freshly constructed instance. Field lists are
    /// cached per type in s_Fields. FillPlaceholders separately fills null serialized fields with
    /// empty strings, arrays or lists, new serializable objects, or placeholder objects.
    /// </summary>
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsStub(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static Type ElementType(Type t)
        {
            return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
        }

        // A type Unity's serializer writes.
        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            Type e = ElementType(t);
            if (e != null)
            {
                return (!t.IsArray || t.GetArrayRank() == 1) && ElementType(e) == null && IsSerializableType(e);
            }
            return IsPlainSerializable(t);
        }

        // A [Serializable] class or struct (or a UnityEvent) written field by field (not an engine object, not a .NET
        // collection or delegate).
        static bool IsPlainSerializable(Type t)
        {
            return (t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine.Events") && !t.IsAbstract && !t.IsInterface && !t.IsPrimitive && !t.IsEnum
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t);
        }

        static bool IsSerializedField(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);
        }

        // Instance fields of a type and its bases, down to (not including) the engine's own base classes.
        static FieldInfo[] Fields(Type type)
        {
            if (!s_Fields.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(Declared));
                }
                fields = list.ToArray();
                s_Fields[type] = fields;
            }
            return fields;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(GameObject);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneRaw();
                copy.SetFreshId();
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                CopyFields(original, copy, original.GetType(), map);
                return copy;
            }

            List<Transform> subtree = Engine.Subtree(source.transform);
            List<GameObject> made = new List<GameObject>();
            List<Component> components = new List<Component>();
            foreach (Transform t in subtree)
            {
                GameObject src = t.m_GameObject;
                GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
                g.m_ActiveSelf = src.m_ActiveSelf;
                g.m_Components.Clear();
                map[src] = g;
                made.Add(g);
                foreach (Component c in src.m_Components)
                {
                    Component k = (Component)c.CloneRaw();
                    k.SetFreshId();
                    k.m_GameObject = g;
                    g.m_Components.Add(k);
                    map[c] = k;
                    components.Add(c);
                    if (k is Transform kt)
                    {
                        g.m_Transform = kt;
                        kt.m_Children = new List<Transform>();
                        kt.m_Parent = t == source.transform ? null : (Transform)map[t.m_Parent];
                        kt.m_Parent?.m_Children.Add(kt);
                    }
                    if (k is MonoBehaviour mb)
                    {
                        mb.m_Awoken = mb.m_OnEnabled = mb.m_Started = mb.m_Pending = false;
                    }
                }
            }
            foreach (Component c in components)
            {
                CopyFields(c, map[c], c.GetType(), map);
            }

            GameObject root = made[0];
            Transform rt = root.transform;
            root.name = source.name + "(Clone)";
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
            }
            else
            {
                rt.localPosition = source.transform.position;
                rt.localRotation = source.transform.rotation;
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }

            Engine.Adopt(made);
            if (Engine.s_Building == null)
            {
                foreach (GameObject g in made)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.m_Destroyed && g.activeInHierarchy)
                        {
                            Engine.Wake(mb);
                        }
                    }
                }
            }
            return (Object)map[original];
        }

        // Copies what the serializer would: serialized fields deep-copied with references into the cloned
        // hierarchy remapped; other fields of project classes get the values a new instance starts with.
        // The stand-ins' own fields are all copied.
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            object fresh = null;
            foreach (FieldInfo f in Fields(type))
            {
                if (IsStub(f.DeclaringType) || IsSerializedField(f))
                {
                    f.SetValue(dst, Copy(f.GetValue(src), map));
                }
                else
                {
                    fresh = fresh ?? New(type);
                    f.SetValue(dst, fresh != null ? f.GetValue(fresh) : null);
                }
            }
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string)
            {
                return value;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            if (value is Delegate d)
            {
                Delegate result = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    Delegate part = one;
                    if (one.Target is Object target && map.TryGetValue(target, out object to))
                    {
                        part = Delegate.CreateDelegate(t, to, one.Method);
                    }
                    result = Delegate.Combine(result, part);
                }
                return result;
            }
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Copy(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, map));
                }
                return copy;
            }
            if (value is IDictionary dict)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (DictionaryEntry e in dict)
                {
                    copy[Copy(e.Key, map)] = Copy(e.Value, map);
                }
                return copy;
            }
            if (t.IsValueType && IsStub(t))
            {
                return value;
            }
            if (IsStub(t) || IsPlainSerializable(t))
            {
                object copy = t.IsValueType ? value : New(t) ?? RuntimeHelpers.GetUninitializedObject(t);
                // Because the map is keyed by reference, two fields sharing one plain serializable
                // object still share one copy, whereas Unity serializes such objects inline and
                // gives each field its own copy.
                map[value] = copy;
                CopyFields(value, copy, t, map);
                return copy;
            }
            return value;
        }

        static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return null;
            }
        }

        // ---- placeholders ----

        internal static void FillPlaceholders(Component c, Transform parent)
        {
            Fill(c, c.GetType(), parent, 0);
        }

        static void Fill(object obj, Type type, Transform owner, int depth)
        {
            for (Type t = type; t != null && !IsStub(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!IsSerializedField(f))
                    {
                        continue;
                    }
                    object value = f.GetValue(obj);
                    if (value == null)
                    {
                        value = Placeholder(f, owner, depth);
                        if (value != null)
                        {
                            f.SetValue(obj, value);
                        }
                    }
                    else if (depth < 7)
                    {
                        FillInside(value, f.FieldType, owner, depth);
                    }
                }
            }
        }

        static void FillInside(object value, Type declared, Transform owner, int depth)
        {
            if (IsPlainSerializable(value.GetType()) && !value.GetType().IsValueType)
            {
                Fill(value, value.GetType(), owner, depth + 1);
                return;
            }
            Type e = ElementType(declared);
            if (e == null || !IsPlainSerializable(e) || e.IsValueType)
            {
                return;
            }
            IList list = (IList)value;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null)
                {
                    list[i] = New(e);
                }
                if (list[i] != null)
                {
                    Fill(list[i], list[i].GetType(), owner, depth + 1);
                }
            }
        }

        static object Placeholder(FieldInfo f, Transform owner, int depth)
        {
            Type ft = f.FieldType;
            if (ft == typeof(string))
            {
                return "";
            }
            if (ft.IsArray)
            {
                return Array.CreateInstance(ft.GetElementType(), 0);
            }
            if (IsList(ft))
            {
                return Activator.CreateInstance(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (!IsStub(ft) || ft.IsAbstract || IsEngineBase(ft) && ft != typeof(GameObject) && ft != typeof(Transform)
                    || f.IsDefined(typeof(HideInInspector), true))
                {
                    return null;
                }
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    // Unity leaves an unassigned reference null. Here a child GameObject named
                    // after the field is made under the owner, and the field gets that object, its
                    // transform, or a newly added component of the field's type.
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(owner, false);
                    if (ft == typeof(GameObject))
                    {
                        return child;
                    }
                    return typeof(Transform).IsAssignableFrom(ft) ? child.transform : child.AddComponent(ft);
                }
                // Other object types are built with their constructor and named after the field,
                // where Unity would leave the reference null.
                Object asset = (Object)New(ft);
                if (asset != null)
                {
                    asset.name = f.Name;
                }
                return asset;
            }
            if (depth < 7 && IsPlainSerializable(ft) && !ft.IsValueType)
            {
                object o = New(ft);
                if (o != null)
                {
                    Fill(o, ft, owner, depth + 1);
                }
                return o;
            }
            return null;
        }
    }
}
