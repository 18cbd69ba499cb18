// The engine stand-in's own driver: frames, life-cycle messages, activation, destruction (engine stand-in; not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float DeltaTime = 1f / 30f;

        // Once a frame, after the coroutines and before LateUpdate (the tweens run here).
        public static event Action Ticked;

        internal enum Phase
        {
            Idle,
            Update,
            EndOfFrame,
        }

        internal static Phase s_Phase;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static bool s_Sorted = true;
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_Timed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> s_Methods = new Dictionary<(Type, string), List<MethodInfo>>();
        static readonly Dictionary<Type, int> s_Orders = new Dictionary<Type, int>();

        // Components created while a scene (or prefab) is being built: no messages until the build ends.
        internal static List<Component> s_Building;

        // ---- frames ----

        // One frame, in Unity's order (see ENGINE_API.md); Start also runs before the first FixedUpdate.
        public static void Step()
        {
            SceneManager.LoadPending();
            StartPass();
            // FixedUpdate and the physics step run exactly once per frame here, at the fixed
            // DeltaTime of 1/30 s, whenever timeScale is above 0. Unity instead runs them zero or
            // more times per frame, on its own fixed timestep.
            if (Time.timeScale > 0f)
            {
                Pass("FixedUpdate");
                Physics2D.Step();
            }
            StartPass();
            s_Phase = Phase.Update;
            Pass("Update");
            Coroutines.Run(Phase.Update);
            Invokes.Run();
            Animator.RunEvents();
            RunTicked();
            Pass("LateUpdate");
            s_Phase = Phase.EndOfFrame;
            Coroutines.Run(Phase.EndOfFrame);
            s_Phase = Phase.Idle;
            ProcessDestroys();
            Input.EndFrame();
            Time.Advance();
        }

        static void RunTicked()
        {
            if (Ticked == null)
            {
                return;
            }
            foreach (Action handler in Ticked.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // Steps frames for that much simulated time.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / DeltaTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // Steps until done() or maxSeconds of (unscaled) simulated time; true when done.
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            double end = Time.s_Unscaled + maxSeconds;
            while (!done())
            {
                if (Time.s_Unscaled >= end - 1e-6)
                {
                    return false;
                }
                Step();
            }
            return true;
        }

        // Destroys every live object (no messages) and clears frames, time, input and the active scene;
        // registered scenes and prefabs stay.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            s_Timed.Clear();
            s_Building = null;
            s_Phase = Phase.Idle;
            Coroutines.Clear();
            Invokes.Clear();
            Animator.ClearEvents();
            Physics2D.Clear();
            SceneManager.Clear();
            Input.Clear();
            Time.Reset();
            Application.Reset();
        }

        static void StartPass()
        {
            foreach (MonoBehaviour mb in Sorted())
            {
                if (!mb.m_Destroyed && mb.m_OnEnabled && !mb.m_Started)
                {
                    mb.m_Started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour mb in Sorted())
            {
                if (!mb.m_Destroyed && mb.m_OnEnabled && mb.m_Started)
                {
                    Call(mb, message, null);
                }
            }
        }

        static MonoBehaviour[] Sorted()
        {
            if (!s_Sorted)
            {
                s_Behaviours.Sort(CompareOrder);
                s_Sorted = true;
            }
            return s_Behaviours.ToArray();
        }

        static int CompareOrder(MonoBehaviour a, MonoBehaviour b)
        {
            int c = Order(a.GetType()).CompareTo(Order(b.GetType()));
            return c != 0 ? c : a.m_Id.CompareTo(b.m_Id);
        }

        static int Order(Type t)
        {
            if (!s_Orders.TryGetValue(t, out int order))
            {
                order = t.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
                s_Orders[t] = order;
            }
            return order;
        }

        // ---- messages ----

        // The methods of that name (any access, 0 or 1 parameter), most derived first.
        static List<MethodInfo> Methods(Type type, string name)
        {
            if (!s_Methods.TryGetValue((type, name), out List<MethodInfo> found))
            {
                found = new List<MethodInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(flags))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                        {
                            found.Add(m);
                        }
                    }
                }
                s_Methods[(type, name)] = found;
            }
            return found;
        }

        // The overload that fits the argument best: one taking it, else one taking nothing, else any.
        internal static MethodInfo FindMethod(Type type, string name, object arg = null)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (arg != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg) || arg == null && ps.Length == 0)
                {
                    return m;
                }
                best = best ?? m;
            }
            return best;
        }

        // Calls a method by name (any access, 0 or 1 parameter); one that returns an IEnumerator is started as a coroutine.
        // Exceptions are logged, as Unity does, and the frame goes on.
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
            }
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine)
                {
                    // Any message method that returns an IEnumerator is started as a coroutine,
                    // Awake and Update included. Unity allows only some messages, such as Start,
                    // to be coroutines.
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            return true;
        }

        // SendMessage to every MonoBehaviour of an active object; true when one had the method.
        internal static bool Send(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    any |= Call(mb, name, arg);
                }
            }
            return any;
        }

        // ---- registration and activation ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return s_Objects.ToArray();
        }

        internal static List<Transform> Subtree(Transform root)
        {
            List<Transform> list = new List<Transform>();
            AddSubtree(root, list);
            return list;
        }

        static void AddSubtree(Transform t, List<Transform> list)
        {
            list.Add(t);
            foreach (Transform c in t.m_Children)
            {
                AddSubtree(c, list);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                s_Sorted = false;
            }
            if (s_Building != null)
            {
                Pend(c);
            }
            else if (c is MonoBehaviour live && c.gameObject.activeInHierarchy)
            {
                Wake(live);
            }
        }

        // Holds a component built in a scene or prefab build back from messages until the build ends.
        static void Pend(Component c)
        {
            s_Building.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.m_Pending = true;
            }
        }

        // Awake (once) and OnEnable, as Unity does for each script of an object that becomes active.
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed)
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake", null);
            }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_OnEnabled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Call(mb, "OnDisable", null);
            }
        }

        // Wakes the components of a list (a finished build) by execution order, then creation order:
        // every Awake of the scene first, then every OnEnable, so a manager that another script's
        // OnEnable reaches is set up whatever its place in the order.
        internal static void WakeAll(List<Component> built)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in built)
            {
                if (c is MonoBehaviour mb)
                {
                    list.Add(mb);
                }
            }
            list.Sort(CompareOrder);
            list.ForEach(mb => mb.m_Pending = false);
            list.RemoveAll(mb => mb.gameObject.m_IsAsset);
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.m_Destroyed && !mb.m_Awoken && mb.gameObject.activeInHierarchy)
                {
                    mb.m_Awoken = true;
                    Call(mb, "Awake", null);
                }
            }
            // Unity instead calls each script's OnEnable right after that script's own Awake. Code
            // that relies on an OnEnable running before another script's Awake can behave
            // differently here.
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_IsAsset)
            {
                return;
            }
            foreach (Transform t in Subtree(go.transform))
            {
                foreach (Component c in t.m_GameObject.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed || mb.m_Pending)
                    {
                        continue;
                    }
                    if (nowActive && t.m_GameObject.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                    else if (!nowActive)
                    {
                        Sleep(mb);
                        Coroutines.Stop(mb, r => true);
                    }
                }
            }
        }

        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            if (mb.m_Pending || mb.m_Destroyed || mb.gameObject.m_IsAsset || !mb.m_Awoken)
            {
                return;
            }
            if (mb.enabled)
            {
                Wake(mb);
            }
            else
            {
                Sleep(mb);
            }
        }

        // ---- find ----

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // Root objects of the scene (not DontDestroyOnLoad).
        internal static List<GameObject> SceneRoots()
        {
            return s_Objects.FindAll(go => go.transform.m_Parent == null && !go.m_DontDestroyOnLoad);
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (t > 0f)
            {
                s_Timed.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            }
            else if (!s_DestroyQueue.Contains(obj))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        static void ProcessDestroys()
        {
            for (int i = s_Timed.Count - 1; i >= 0; i--)
            {
                if (Time.s_Time + 1e-5 >= s_Timed[i].Value)
                {
                    DestroyLater(s_Timed[i].Key, 0f);
                    s_Timed.RemoveAt(i);
                }
            }
            while (s_DestroyQueue.Count > 0)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<Transform> all = Subtree(go.transform);
                foreach (Transform t in all)
                {
                    foreach (Component c in t.m_GameObject.m_Components.ToArray())
                    {
                        Bury(c);
                    }
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (Transform t in all)
                {
                    GameObject g = t.m_GameObject;
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                    foreach (Component c in g.m_Components)
                    {
                        Forget(c);
                    }
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component comp)
            {
                // No RequireComponent dependency is checked here, so a component that another one
                // requires is still removed. Unity refuses that removal and logs an error.
                Bury(comp);
                comp.gameObject.m_Components.Remove(comp);
                Forget(comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        // OnDisable and OnDestroy (when it was awoken).
        static void Bury(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Sleep(mb);
                if (mb.m_Awoken)
                {
                    Call(mb, "OnDestroy", null);
                }
            }
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            Unschedule(c);
        }

        // Out of the frame loop: no updates, coroutines or invokes.
        static void Unschedule(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Remove(mb);
                Coroutines.Stop(mb, r => true);
                Invokes.Cancel(mb, null);
            }
        }

        // ---- scenes and prefabs ----

        // Runs a scene builder: its objects get no messages until it returns, then placeholders, Awake, OnEnable.
        internal static void Build(Action build)
        {
            List<Component> outer = s_Building;
            List<Component> built = new List<Component>();
            s_Building = built;
            try
            {
                build();
                foreach (Component c in built.ToArray())
                {
                    if (!c.m_Destroyed && !c.gameObject.m_IsAsset)
                    {
                        FillPlaceholders(c);
                    }
                }
            }
            finally
            {
                s_Building = outer;
            }
            WakeAll(built);
        }

        // Turns a built object into a prefab asset: placeholders filled, out of the scene, no messages; Instantiate
        // gives live copies. Awake ran already for scripts added outside a scene build, so build prefabs in one.
        public static GameObject MakePrefab(GameObject root)
        {
            List<Component> outer = s_Building;
            s_Building = new List<Component>();
            try
            {
                foreach (Transform t in Subtree(root.transform))
                {
                    foreach (Component c in t.m_GameObject.m_Components.ToArray())
                    {
                        FillPlaceholders(c);
                    }
                }
            }
            finally
            {
                s_Building = outer;
            }
            root.transform.SetParent(null, true);
            foreach (Transform t in Subtree(root.transform))
            {
                GameObject g = t.m_GameObject;
                g.m_IsAsset = true;
                s_Objects.Remove(g);
                g.m_Components.ForEach(Unschedule);
            }
            return root;
        }

        // Blank objects for the null serialized fields of stand-in types, as ENGINE_API.md describes.
        public static void FillPlaceholders(Component c)
        {
            Serialization.FillPlaceholders(c, c.transform);
        }

        /// <summary>The same, with the blank objects made under the given parent.</summary>
        public static void FillPlaceholders(Component c, Transform parent)
        {
            Serialization.FillPlaceholders(c, parent);
        }

        internal static void Adopt(List<GameObject> made)
        {
            foreach (GameObject g in made)
            {
                foreach (Component c in g.m_Components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        s_Behaviours.Add(mb);
                        s_Sorted = false;
                    }
                    if (s_Building != null)
                    {
                        Pend(c);
                    }
                }
            }
        }
    }
}
