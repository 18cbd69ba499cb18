using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// Card inventory and party screen. The card tiles sit in PlacedMenuLists and the party slots
    /// in PartyCards; a drag from either goes through the shared CardDrag, and DropReceiver takes
    /// the cards dragged out of the party.
    /// </summary>
    public class InventoryUI : BaseClass
    {
        #region EXPOSED UI

        [Header("Panels")]
        public Image Background;
        public CanvasGroup Container;

        [Header("UI")]
        public List<InventoryUIPlacedMenuList> PlacedMenuLists;
        public List<MenuCardUIItem> PartyCards;
        public CardDrag CardDrag;
        public InventoryUIDropReceiver DropReceiver;
        public GameObject CharSule;

        /// <summary>
        /// Canvases that override sorting; DetailCharacterUI turns the override off so it draws
        /// above them.
        /// </summary>
        public List<Canvas> CanvasToDisable;

        #endregion

        /// <summary>
        /// The drag sources: a party slot or a card tile, one of them null while the other drags.
        /// </summary>
        [HideInInspector] public MenuCardUIItem CurrentMenuCardItem;
        [HideInInspector] public PlacedMenuCardUIItem CurrentPlacedMenuCardItem;

        public void OpenPanel()
        {
            UI.OpenPanel(Background, Container, 1f).OnStart(() =>
            {
                Sound.PlayClickSound();
                // Other tabs close before the background is shown, as the other main tabs do.
                UI.CloseAllTab();

                State.UIWindowPosition = UIWindowPosition.Inventory;
                RefreshCardInventory();
                RefreshPartySide();
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }

        /// <summary>
        /// Hides the panel at once with no tween, for example when another tab takes over.
        /// </summary>
        public void QuickClosePanel()
        {
            Container.alpha = 0f;
            Background.gameObject.SetActive(false);
        }

        /// <summary>
        /// Redraws every card tile from the save, so each shows whether it is owned or in the party.
        /// </summary>
        public void RefreshCardInventory()
        {
            for (int i = 0; i < PlacedMenuLists.Count; i++)
            {
                for (int j = 0; j < PlacedMenuLists[i].Cards.Count; j++)
                {
                    PlacedMenuLists[i].Cards[j].Initialize();
                }
            }
        }

        /// <summary>
        /// Fills each party slot from the saved party. Slot ids are 1-based and the save's party
        /// 0-based; an empty save slot gives no card, so the slot shows empty.
        /// </summary>
        public void RefreshPartySide()
        {
            for (int i = 0; i < PartyCards.Count; i++)
            {
                PartyCards[i].Initialize(Data.SaveData.GetCard(Data.SaveData.Party[PartyCards[i].id - 1]));
            }
        }
    }
}
