/*
 * Accepts a card dropped onto the inventory's drop area. If the shared drag carries a card taken
 * from a party slot, that slot is deactivated in save data, and the drag is cleared and hidden.
 * The game is then saved and the card inventory redrawn. Otherwise it only hides the receiver.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Quanenex
{
    public class InventoryUIDropReceiver : BaseClass, IDropHandler
    {
        public void OnDrop(PointerEventData eventData)
        {
            if (UI.InventoryUI.CardDrag.CardData == null)
            {
                UI.InventoryUI.DropReceiver.gameObject.SetActive(false);
                return;
            }
            if (UI.InventoryUI.CurrentMenuCardItem == null)
            {
                UI.InventoryUI.DropReceiver.gameObject.SetActive(false);
                return;
            }
            // Marks the drop as taken so the source slot's OnEndDrag, which Unity calls after
            // OnDrop, does not put the card back.
            UI.InventoryUI.CardDrag.DroppedAtReceiver = true;
            if (UI.InventoryUI.CurrentMenuCardItem != null)
            {
                // Slot ids are one higher than the save-data index.
                Data.SaveData.DeactivateCard(UI.InventoryUI.CurrentMenuCardItem.id - 1);
                UI.InventoryUI.CardDrag.CardData = null;
                UI.InventoryUI.CardDrag.gameObject.SetActive(false);
                Data.SaveGameData(true, null);
            }
            UI.InventoryUI.RefreshCardInventory();
        }
    }
}
