/*
 * Lets a UI element follow the pointer while it is dragged. Drag start stores the element in the
 * shared static ItemCharacter and turns off its raycast blocking so targets beneath receive the
 * drop. Drag end hides ItemCharacter if it is still active and restores blocking.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Quanenex
{
    public class DragNDropUI : BaseClass, IBeginDragHandler, IDragHandler, IEndDragHandler
    {

        public string ID;

        public static GameObject ItemCharacter;

        public void OnBeginDrag(PointerEventData eventData)
        {
            ItemCharacter = gameObject;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.position = Input.mousePosition;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (ItemCharacter.activeInHierarchy == true)
            {
                ItemCharacter.SetActive(false);
            }
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
