// Stand-in for UnityEngine.EventSystems' EventSystem (engine stand-in; not Unity's code).
// There is no pointer raycasting: the host and the tests name the object they click, press or drag.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        /// <summary>
        /// The last enabled EventSystem; when the scene has none, one is made on first use.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return s_Current;
            }
        }

        protected virtual void OnEnable()
        {
            s_Current = this;
        }

        /// <summary>
        /// Nothing is ever under the pointer: there is no raycasting.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        /// <summary>
        /// Stand-in: a tap on target. Refused when target is not active in the hierarchy. An
        /// interactable Button invokes onClick, then the pointer down, up and click handlers on
        /// target get their calls. True when something handled it.
        /// </summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            bool handled = false;
            Button button = target.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled && button.interactable)
            {
                Execute(() => button.onClick.Invoke());
                handled = true;
            }
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(target))
            {
                Execute(() => h.OnPointerDown(data));
                handled = true;
            }
            foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(target))
            {
                Execute(() => h.OnPointerUp(data));
                handled = true;
            }
            foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(target))
            {
                Execute(() => h.OnPointerClick(data));
                handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Stand-in: the pointer goes down on target (IPointerDownHandler only).
        /// </summary>
        public static void Press(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(target))
            {
                Execute(() => h.OnPointerDown(data));
            }
        }

        /// <summary>
        /// Stand-in: the pointer comes up on target (IPointerUpHandler only).
        /// </summary>
        public static void Release(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(target))
            {
                Execute(() => h.OnPointerUp(data));
            }
        }

        /// <summary>
        /// Stand-in: a drag from one object to another (to may be null: dropped on nothing).
        /// Begin drag and drag on from, drop on to, then end drag on from.
        /// </summary>
        public static void Drag(GameObject from, GameObject to)
        {
            PointerEventData data = new PointerEventData();
            data.pointerDrag = from;
            foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(from))
            {
                Execute(() => h.OnBeginDrag(data));
            }
            foreach (IDragHandler h in Handlers<IDragHandler>(from))
            {
                Execute(() => h.OnDrag(data));
            }
            if (to != null)
            {
                foreach (IDropHandler h in Handlers<IDropHandler>(to))
                {
                    Execute(() => h.OnDrop(data));
                }
            }
            foreach (IEndDragHandler h in Handlers<IEndDragHandler>(from))
            {
                Execute(() => h.OnEndDrag(data));
            }
        }

        // One handler's call: its exception is logged, as Unity's event execution does, and play goes on.
        private static void Execute(System.Action call)
        {
            try
            {
                call();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        // The components of target that take the event: as in Unity, a behaviour only while
        // it is active and enabled.
        private static List<T> Handlers<T>(GameObject target) where T : class
        {
            List<T> found = new List<T>();
            if (target == null)
            {
                return found;
            }
            foreach (Component c in target.GetComponents<Component>())
            {
                T handler = c as T;
                Behaviour b = c as Behaviour;
                if (handler != null && (b == null || b.isActiveAndEnabled))
                {
                    found.Add(handler);
                }
            }
            return found;
        }
    }
}
