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
                // The first child is treated as the card; any extra children are ignored.
                if (transform.childCount > 0) //Is we have any child that mean there's a card in this SlotUI.
                    return transform.GetChild(0).gameObject;
                return null;
            }
        }

        #endregion
        #region Function
        public void OnDrop(PointerEventData eventData)
        {
            // Reads the ID from whatever DragNDropUI.ItemCharacter currently holds, so a drop with
            // no dragged card set would fail here.
            Drag.ID = DragNDropUI.ItemCharacter.GetComponent<DragNDropUI>().ID;

            if (!Drag.gameObject.activeInHierarchy)
            {
                Drag.gameObject.SetActive(true);
            }
        }
        #endregion
    }

}
