// Stand-in for UnityEngine's script attributes (engine stand-in; not Unity's code).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here, unlike Unity, whose HeaderAttribute keeps it in a public
        /// header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }


    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, unlike Unity's RangeAttribute, which keeps them in public
        /// min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }


    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type m_Type;

        // AddComponent adds the required component first when the object lacks it.
        public RequireComponent(Type type)
        {
            m_Type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }



    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }


    // Sets the order of Awake/OnEnable/Start/Update between scripts (lower first).
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public int order { get; }

        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }
    }
}
