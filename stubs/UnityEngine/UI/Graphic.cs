// Stand-in for UnityEngine.UI's Graphic and MaskableGraphic (engine stand-in; not Unity's code).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the drawn UI components; nothing is drawn, the state is kept.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        // Properties over private fields, as in Unity, so the engine's placeholder filling
        // leaves a Graphic's own material and sprite null.
        private Color m_Color = Color.white;
        private Material m_Material;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
