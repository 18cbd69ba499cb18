/*
 * Drop target for drag-and-drop UI that, on a drop, copies the dragged item's ID into its own Drag
 * component and makes it visible; its first child counts as its content.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Quanenex
{
    public class SlotUI : BaseClass, IDropHandler
    {
        public DragNDropUI Drag;

        #region Property
        public GameObject Item
        {
            get
            {
                if (transform.childCount > 0) //Is we have any child that mean there's a card in this SlotUI.
                    return transform.GetChild(0).gameObject;
                return null;
            }
        }

        #endregion
        #region Function
        public void OnDrop(PointerEventData eventData)
        {
            // The ID comes from the static ItemCharacter, which must be non-null and carry a
            // DragNDropUI when the drop arrives.
            Drag.ID = DragNDropUI.ItemCharacter.GetComponent<DragNDropUI>().ID;

            if (!Drag.gameObject.activeInHierarchy)
            {
                Drag.gameObject.SetActive(true);
            }
        }
        #endregion
    }

}
