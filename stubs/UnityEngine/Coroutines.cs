// Stand-in for UnityEngine's coroutine types (Coroutine, WaitForSeconds, CustomYieldInstruction, AsyncOperation ...)
// and the engine's coroutine and Invoke schedulers (engine stand-in; not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Yielded as a nested enumerator: it waits a frame at a time while keepWaiting.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Until;

        public WaitForSecondsRealtime(float time)
        {
            m_Until = Time.realtimeSinceStartup + time;
        }

        /// <summary>
        /// With the 1e-4 allowance the wait can end up to a tenth of a millisecond early, unlike
        /// Unity, which keeps waiting while realtime is strictly below the end time.
        /// </summary>
        public override bool keepWaiting => Time.realtimeSinceStartup < m_Until - 1e-4f;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone => m_IsDone;
        public float progress => m_IsDone ? 1f : m_Progress;
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Coroutine,
            Async,
        }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal bool m_Done;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Wait m_Wait;
        internal int m_WaitFrame;
        internal double m_WaitUntil;
        internal Coroutine m_WaitCoroutine;
        internal AsyncOperation m_WaitAsync;

        internal bool Ready(Engine.Phase phase)
        {
            switch (m_Wait)
            {
                case Wait.EndOfFrame:
                    return phase == Engine.Phase.EndOfFrame && Time.frameCount >= m_WaitFrame;
                case Wait.Coroutine:
                    return phase == Engine.Phase.Update && m_WaitCoroutine.m_Done;
                case Wait.Async:
                    return phase == Engine.Phase.Update && Time.frameCount > m_WaitFrame && m_WaitAsync.isDone;
                case Wait.Seconds:
                    return phase == Engine.Phase.Update && Time.frameCount > m_WaitFrame && Time.s_Time + 1e-5 >= m_WaitUntil;
                default:
                    return phase == Engine.Phase.Update && Time.frameCount > m_WaitFrame;
            }
        }

        // Runs the routine up to its next wait.
        internal void Advance()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    m_Done = true;
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                m_WaitFrame = Time.frameCount;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine c)
                {
                    if (c.m_Done)
                    {
                        continue;
                    }
                    m_Wait = Wait.Coroutine;
                    m_WaitCoroutine = c;
                }
                else if (y is WaitForSeconds w)
                {
                    m_Wait = Wait.Seconds;
                    m_WaitUntil = Time.s_Time + w.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    m_Wait = Wait.EndOfFrame;
                    m_WaitFrame = Engine.s_Phase == Engine.Phase.EndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else if (y is AsyncOperation op)
                {
                    m_Wait = Wait.Async;
                    m_WaitAsync = op;
                }
                else
                {
                    m_Wait = Wait.Frame;
                }
                return;
            }
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_All.Add(c);
            c.Advance();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_All)
            {
                if (c.m_Owner == (object)owner && match(c))
                {
                    c.m_Done = true;
                }
            }
        }

        internal static void Run(Engine.Phase phase)
        {
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done)
                {
                    continue;
                }
                if (!Object.IsAlive(c.m_Owner) || !c.m_Owner.gameObject.activeInHierarchy)
                {
                    c.m_Done = true;
                }
                else if (c.Ready(phase))
                {
                    c.Advance();
                }
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_All)
            {
                c.m_Done = true;
            }
            s_All.Clear();
        }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour m_Owner;
            internal string m_Method;
            internal double m_Due;
            internal float m_Rate;
            internal bool m_Cancelled;
        }

        static readonly List<Entry> s_All = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float time, float rate)
        {
            s_All.Add(new Entry { m_Owner = owner, m_Method = method, m_Due = Time.s_Time + time, m_Rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_All)
            {
                if (e.m_Owner == (object)owner && (method == null || e.m_Method == method))
                {
                    e.m_Cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_All.Exists(e => !e.m_Cancelled && e.m_Owner == (object)owner && (method == null || e.m_Method == method));
        }

        internal static void Run()
        {
            foreach (Entry e in s_All.ToArray())
            {
                if (!e.m_Cancelled && !Object.IsAlive(e.m_Owner))
                {
                    e.m_Cancelled = true;
                }
                if (e.m_Cancelled || Time.s_Time + 1e-5 < e.m_Due)
                {
                    continue;
                }
                if (e.m_Rate >= 0f)
                {
                    e.m_Due += Math.Max(e.m_Rate, Engine.DeltaTime);
                }
                else
                {
                    e.m_Cancelled = true;
                }
                if (!Engine.Call(e.m_Owner, e.m_Method, null))
                {
                    Debug.LogError("Trying to Invoke method: " + e.m_Owner.GetType().Name + "." + e.m_Method + " couldn't be called.");
                }
            }
            s_All.RemoveAll(e => e.m_Cancelled);
        }

        internal static void Clear()
        {
            s_All.Clear();
        }
    }
}
