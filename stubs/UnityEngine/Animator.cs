// Stand-in for UnityEngine.Animator: keeps its parameters and fires the animation events the host attached
// (engine stand-in; not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_State;

        // The state last played; before any Play the entry state, which the stand-in does not name, answers to any name.
        public bool IsName(string name)
        {
            return m_State == null || m_State == name;
        }
    }

    public class Animator : Behaviour
    {
        sealed class Pending
        {
            internal Animator m_Animator;
            internal string m_Function;
            internal object m_Argument;
            internal float m_Remaining;
            internal int m_Frame;
        }

        static readonly List<Pending> s_Pending = new List<Pending>();

        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        readonly List<(string parameter, float time, string function, object argument)> m_Events = new List<(string, float, string, object)>();

        string m_State;

        public float speed { get; set; } = 1f;

        // Stand-in: when `parameter` is triggered (or set to true / non-zero), or a state of that name is played,
        // `function` is sent to this object `time` seconds later (with the event's argument), as a clip's animation event would.
        // A parameter written "!name" fires when that parameter is set to false / zero (the transition out).
        public void AddEvent(string parameter, float time, string function, object argument = null)
        {
            m_Events.Add((parameter, time, function, argument));
        }

        void Fire(string name)
        {
            foreach (var e in m_Events)
            {
                if (e.parameter == name)
                {
                    s_Pending.Add(new Pending { m_Animator = this, m_Function = e.function, m_Argument = e.argument, m_Remaining = e.time, m_Frame = Time.frameCount });
                }
            }
        }

        void Set(string name, object value, bool on)
        {
            m_Parameters.TryGetValue(name, out object old);
            m_Parameters[name] = value;
            if (on && !value.Equals(old))
            {
                Fire(name);
            }
            else if (!on && (old == null || !value.Equals(old)))
            {
                Fire("!" + name);
            }
        }

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
            Fire(name);
        }

        public void ResetTrigger(string name)
        {
            m_Parameters[name] = false;
        }

        public void SetBool(string name, bool value) { Set(name, value, value); }
        public void SetInteger(string name, int value) { Set(name, value, value != 0); }
        public void SetFloat(string name, float value) { Set(name, value, value != 0f); }

        public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_State = m_State };
        }

        public void Play(string stateName)
        {
            m_State = stateName;
            Fire(stateName);
        }

        // Called by Engine.Step after the coroutines: counts down and sends the due events.
        internal static void RunEvents()
        {
            foreach (Pending p in s_Pending.ToArray())
            {
                Animator a = p.m_Animator;
                if (!IsAlive(a) || !a.gameObject.activeInHierarchy)
                {
                    s_Pending.Remove(p);
                    continue;
                }
                if (!a.enabled || p.m_Frame == Time.frameCount)
                {
                    continue;
                }
                p.m_Remaining -= Time.deltaTime * a.speed;
                if (p.m_Remaining <= 1e-5f)
                {
                    s_Pending.Remove(p);
                    a.gameObject.SendMessage(p.m_Function, p.m_Argument, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        internal static void ClearEvents()
        {
            s_Pending.Clear();
        }
    }
}
