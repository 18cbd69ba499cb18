/*
 * Drives one card slot in the inventory's party row. Initialize fills the slot from a CardData, or
 * shows an empty base when given null. The drag handlers move the card through the shared
 * UI.InventoryUI.CardDrag object. Starting a drag empties this slot and records it as
 * CurrentMenuCardItem. A drop on another slot moves the card's save entry to that slot and saves.
 * A drop that nothing accepts lets OnEndDrag restore the card to its source. DroppedAtReceiver,
 * set by whichever handler accepts the drop, tells OnEndDrag whether to restore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Quanenex
{
    public class MenuCardUIItem : BaseClass, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IPointerClickHandler
    {
        /// <summary>
        /// Slot number; save-data slot calls use id - 1.
        /// </summary>
        public int id;
        private CardData CardData;
        private BasicBehaviour _characterResource;
        private SpellBehavior _spellBehaviour;

        [Header("UI")]
        public GameObject ManaUsageParent;
        public Text ManaUsage;
        public Image CharacterBase;

        public Text Level;
        public GameObject LevelBarParent;
        public Text LevelBarText;
        public Image LevelBar;
        public GameObject LevelUpgradeIcon;

        public void Initialize(CardData _data)
        {
            if (_data != null)
            {
                ManaUsageParent.SetActive(true);
                Level.gameObject.SetActive(true);
                LevelBarParent.SetActive(true);

                CardData = _data;
                var Requirement = 0;

                if (_data.CardType == CardType.Character)
                {
                    Debug.Log(_data.CardID);
                    BasicBehaviour resource = Resources.GetCharacterResource(_data.CardID);
                    _characterResource = resource;
                    ManaUsage.text = resource.GetStats().getManaUsage(false).ToString();
                    // Character icons vary with the card's level, read through
                    // CardLevel.DisplayLong; spells use one fixed icon.
                    CharacterBase.sprite = resource.GetStats().GetIcon((int)_data.CardLevel.DisplayLong);
                    Requirement = Resources.GetCharacterUpgradeRequirement((int)_data.CardLevel.DisplayLong, Resources.GetCharacterRank(_data.CardID));
                }
                else
                {
                    Debug.Log(_data.CardID);
                    SpellBehavior resource = Resources.GetSpellResource(_data.CardID);
                    _spellBehaviour = resource;
                    ManaUsage.text = resource.GetStats().getManaUsage(false).ToString();
                    CharacterBase.sprite = resource.GetStats().Icon;
                    // Spells use the same requirement lookup as characters, keyed by spell rank
                    // instead.
                    Requirement = Resources.GetCharacterUpgradeRequirement((int)_data.CardLevel.DisplayLong, Resources.GetSpellRank(_data.CardID));
                }
                
                Level.text = _data.CardLevel.Display;

                var xp = _data.CardXP;

                LevelBarText.text = xp.ToString() + "/" + Requirement.ToString();

                // Fill is XP over the requirement: for example 30/120 gives 0.25. At or above the
                // requirement the fill is clamped to full and the upgrade icon shows.
                var val = (float)xp / Requirement;
                LevelBar.fillAmount = val;

                LevelUpgradeIcon.SetActive(xp >= Requirement ? true : false);
            }
            else
            {
                EmptyCard();
            }

        }

        /// <summary>
        /// Nulls the data so later drags and clicks treat the slot as empty, and hides the mana and
        /// level widgets.
        /// </summary>
        private void EmptyCard()
        {
            CardData = null;
            ManaUsageParent.SetActive(false);
            Level.gameObject.SetActive(false);
            LevelBarParent.SetActive(false);
            CharacterBase.sprite = State.EmptyCardBase;
        }

        /// <summary>
        /// Only a slot holding a card starts a carry, but EmptyCard runs either way. The card now
        /// travels with CardDrag and comes back through OnEndDrag or lands in the drop target.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (CardData != null)
            {
                Sound.PlayClickSound(); UI.InventoryUI.DropReceiver.gameObject.SetActive(true);
                // Records this slot as the drag source and clears the placed-card source, so drop
                // handlers know where the card came from.
                UI.InventoryUI.CurrentMenuCardItem = this;
                UI.InventoryUI.CurrentPlacedMenuCardItem = null;
                // Reset so that an accepted drop from an earlier drag does not block this one from
                // returning home.
                UI.InventoryUI.CardDrag.DroppedAtReceiver = false;
                // The screen position is converted to world space so the drag image starts under
                // the pointer.
                UI.InventoryUI.CardDrag.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                UI.InventoryUI.CardDrag.CardData = CardData;
                if (CardData.CardType == CardType.Character)
                {
                    UI.InventoryUI.CardDrag.CardIcon.sprite = _characterResource.GetStats().GetIcon((int)CardData.CardLevel.DisplayLong);
                }
                else
                {
                    UI.InventoryUI.CardDrag.CardIcon.sprite = _spellBehaviour.GetStats().Icon;
                }
                UI.InventoryUI.CardDrag.CardCanvas.alpha = 1;
                UI.InventoryUI.CardDrag.gameObject.SetActive(true);
            }
            EmptyCard();
        }
        public void OnDrag(PointerEventData eventData)
        {
            // Follows the pointer only while a party-slot drag is carrying a card.
            if (UI.InventoryUI.CardDrag.CardData == null)
            {
                return;
            }
            if (UI.InventoryUI.CurrentMenuCardItem == null)
            {
                return;
            }
            UI.InventoryUI.CardDrag.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (UI.InventoryUI.CardDrag.CardData == null)
            {
                // Each early exit still hides the receiver, so it never stays up after a drag.
                UI.InventoryUI.DropReceiver.gameObject.SetActive(false);
                return;
            }
            if (UI.InventoryUI.CurrentMenuCardItem == null)
            {
                UI.InventoryUI.DropReceiver.gameObject.SetActive(false);
                return;
            }
            // The drop was not taken by a slot or the receiver, so the card goes back into the
            // slot it came from, and the drag carries it no more.
            if (!UI.InventoryUI.CardDrag.DroppedAtReceiver)
            {
                Sound.PlayClickSound();
                UI.InventoryUI.CurrentMenuCardItem.Initialize(UI.InventoryUI.CardDrag.CardData);
                UI.InventoryUI.CardDrag.CardData = null;
                UI.InventoryUI.CardDrag.gameObject.SetActive(false);
            }
            UI.InventoryUI.DropReceiver.gameObject.SetActive(false);

            // The party side is redrawn after both a restore and an accepted drop.
            UI.InventoryUI.RefreshPartySide();
        }

        /// <summary>
        /// Runs on the target slot before the source's OnEndDrag. Dropping a card back on its own
        /// slot deactivates and then reactivates the same index.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (UI.InventoryUI.CardDrag.CardData == null)
            {
                return;
            }
            // At least one of the two source fields must be set.
            if (UI.InventoryUI.CurrentMenuCardItem == null && UI.InventoryUI.CurrentPlacedMenuCardItem == null)
            {
                return;
            }
            UI.InventoryUI.CardDrag.DroppedAtReceiver = true;
            if (UI.InventoryUI.CurrentMenuCardItem != null)
            {
                // Only a party-row source frees its old index; the card's save entry is then put
                // at this slot's id - 1.
                Data.SaveData.DeactivateCard(UI.InventoryUI.CurrentMenuCardItem.id - 1);
            }
            Data.SaveData.ActivateCard(UI.InventoryUI.CardDrag.CardData.CardID, id - 1);
            this.Initialize(UI.InventoryUI.CardDrag.CardData);
            UI.InventoryUI.RefreshCardInventory();
            // Clearing CardData makes the source's OnEndDrag take its first early exit, which
            // hides the receiver without restoring or redrawing the party side.
            UI.InventoryUI.CardDrag.CardData = null;
            UI.InventoryUI.CardDrag.gameObject.SetActive(false);
            if (Tutorial.TutorialActive)
            {
                Tutorial.HideActiveTutorial();
            }
            Data.SaveGameData(true, null);
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Tutorial.TutorialActive)
            {
                // CardData is null here when the slot is empty. While a tutorial is active, clicks
                // do nothing.
                UI.CharacterDetailUI.OpenPanel(CardData, true, true);
            }
        }
    }
}
