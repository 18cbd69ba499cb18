// Stand-in for UnityEngine.UI's ScrollRect and GraphicRaycaster (engine stand-in; not Unity's code).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        /// <summary>Kept as set; a list starts scrolled to the top (1).</summary>
        public float verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// Nothing to do: there is no raycasting; only enabled is used.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
