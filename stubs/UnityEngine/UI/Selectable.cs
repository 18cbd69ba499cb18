// Stand-in for UnityEngine.UI's Selectable, Button, Slider and InputField (engine stand-in; not Unity's code).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        private Image m_Image;

        /// <summary>The graphic the button shows; unless set, the Image beside it, as Unity's editor wires it.</summary>
        public Image image
        {
            get
            {
                if (m_Image == null)
                {
                    m_Image = GetComponent<Image>();
                }
                return m_Image;
            }
            set { m_Image = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>Invoked by EventSystem.Click while the button is enabled and interactable.</summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;

        // As in Unity, value stays within minValue..maxValue.
        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; this.value = m_Value; }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; this.value = m_Value; }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
