/*
 * Holds inspector values for a ProCamera2D numeric boundary, an initial camera x transform, and
 * left and right fail and scroll boundaries.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
namespace Quanenex
{
    public class CameraChapterBoundary : BaseClass
    {
        public ProCamera2DNumericBoundaries m_Boundary;
        public Transform InitialCameraXPosition;
        public float LeftFailBoundary;
        public float RightFailBoundary;
        public float LeftScrollAvailableBoundary;
        public float LeftScrollUnavailableBoundary;
        public float RightScrollAvailableBoundary;
        public float RightscrollUnavailableBoundary;

        [SerializeField] float InitialPosition;
    }
}
