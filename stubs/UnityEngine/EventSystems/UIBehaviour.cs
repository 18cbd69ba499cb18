// Stand-in for UnityEngine.EventSystems' UIBehaviour (engine stand-in; not Unity's code).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
