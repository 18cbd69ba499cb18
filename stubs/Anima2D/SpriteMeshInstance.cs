// Stand-in for Anima2D's SpriteMeshInstance (a skinned sprite renderer): keeps its tint
// (asset stand-in; not the asset's code).
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
