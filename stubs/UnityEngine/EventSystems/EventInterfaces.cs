// Stand-in for UnityEngine.EventSystems' pointer handler interfaces and PointerEventData (engine stand-in; not Unity's code).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>The object being dragged (set by EventSystem.Drag for OnDrop).</summary>
        public GameObject pointerDrag;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
