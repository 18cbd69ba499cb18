// Stand-in for UnityChan's SpringManager (spring-bone physics): keeps its settings; nothing swings
// (asset stand-in; not the asset's code).
using UnityEngine;

namespace UnityChan
{
    public class SpringManager : MonoBehaviour
    {
        public float stiffnessForce;
    }
}
