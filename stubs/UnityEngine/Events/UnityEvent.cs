// Stand-in for UnityEngine.Events' UnityAction and UnityEvent (engine stand-in; not Unity's code).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// A list of listeners called in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke()
        {
            // A copy, so listeners added or removed by a call take effect on the next Invoke.
            foreach (UnityAction call in m_Listeners.ToArray())
            {
                call();
            }
        }
    }
}
