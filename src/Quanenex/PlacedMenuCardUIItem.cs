/*
 * Draws one inventory card tile for a character or spell and lets the player drag it toward the
 * party or open its details. Initialize looks up the resource by ID, treating Character as one
 * case and every other CardType as a spell. It then reads from save data whether the card is
 * active and whether it is owned, and picks one of three looks: used, owned with level and XP bar,
 * or locked. The drag handlers share state with InventoryUI: OnBeginDrag makes this tile the
 * current source and fills the CardDrag proxy, OnDrag moves it with the mouse, and OnEndDrag
 * restores the tile when the drop missed the receiver. Initialize must run first, because the drag
 * and click handlers read the fields it sets.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Quanenex
{
    public class PlacedMenuCardUIItem : BaseClass, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
    {
        public string ID;
        public CardType CardType;
        CardData CardData;
        /// <summary>
        /// Set by Initialize and read by OnBeginDrag for the drag icon; only the one matching
        /// CardType is assigned.
        /// </summary>
        public BasicBehaviour _characterResource;
        public SpellBehavior _spellBehaviour;

        [Header("UI")]
        public Image CardBase;
        public GameObject ManaUsageParent;
        public Text ManaUsage;
        public Text Level;
        public GameObject LevelBarParent;
        public Text LevelBarText;
        public Image LevelBar;
        public GameObject LevelUpgrade;
        public GameObject CardLockedObject;

        public GameObject CardUsedObject;

        bool CardOwned = false;
        /// <summary>
        /// True when save data marks this card active; it blocks dragging.
        /// </summary>
        bool CardUsed = false;
        public void Initialize()
        {
            // Only Character takes the first branch; every other CardType is looked up as a spell.
            switch (CardType)
            {
                case CardType.Character:
                    BasicBehaviour TempCharacterResource = Resources.GetCharacterResource(ID);
                    _characterResource = TempCharacterResource;
                    if (TempCharacterResource != null)
                    {
                        CardUsed = Data.SaveData.CardActive(ID);
                        CardData = Data.SaveData.GetCard(ID);
                        // The level-1 icon is set first, so a used card shows level-1 art; an
                        // owned card replaces it with the icon for its level.
                        CardBase.sprite = TempCharacterResource.GetStats().GetIcon(1);
                        // The used check comes before the ownership check, so an active card shows
                        // the used marker even when it has save data.
                        if (CardUsed)
                        {
                            CardBase.material = Resources.MaterialGreyscaleUI;
                            CardBase.color = State.SpriteHalfColor;
                            ManaUsageParent.SetActive(false);
                            LevelBarParent.SetActive(false);
                            Level.gameObject.SetActive(false);
                            CardUsedObject.SetActive(true);
                            CardLockedObject.SetActive(false);
                        }
                        else
                        {
                            if (CardData != null)
                            {
                                CardBase.sprite = TempCharacterResource.GetStats().GetIcon((int)CardData.CardLevel.DisplayLong);

                                CardBase.material = Resources.MaterialNormalUI;
                                CardBase.color = State.SpriteNormalColor;
                                ManaUsage.text = TempCharacterResource.GetStats().getManaUsage(false).ToString();

                                long TempLevel = CardData.CardLevel.DisplayLong;
                                long TempXP = CardData.CardXP;
                                // The requirement depends on level and rank. With XP 30 and a
                                // requirement of 50, the text reads "30/50", the fill is 0.6 and
                                // the upgrade marker is hidden; with XP 50 the fill is 1 and the
                                // marker is shown. The float casts keep the division from
                                // truncating to 0.
                                int TempMaxXP = Resources.GetCharacterUpgradeRequirement((int)TempLevel, Resources.GetCharacterRank(CardData.CardID));
                                Level.text = TempLevel.ToString();
                                LevelBarText.text = TempXP.ToString() + "/" + TempMaxXP.ToString();

                                float Filling = (float)TempXP / (float)TempMaxXP;
                                LevelBar.fillAmount = Filling;

                                LevelUpgrade.SetActive((TempXP >= TempMaxXP ? true : false));

                                ManaUsageParent.SetActive(true);
                                LevelBarParent.SetActive(true);
                                Level.gameObject.SetActive(true);

                                CardUsedObject.SetActive(false);
                                CardLockedObject.SetActive(false);
                            }
                            else
                            {
                                // A locked card is greyscale at normal color, while a used card is
                                // greyscale at half color; the marker objects tell the two apart.
                                CardBase.material = Resources.MaterialGreyscaleUI;
                                CardBase.color = State.SpriteNormalColor;
                                ManaUsageParent.SetActive(false);
                                LevelBarParent.SetActive(false);
                                Level.gameObject.SetActive(false);
                                CardUsedObject.SetActive(false);

                                CardLockedObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        // When no resource exists for the ID, the tile hides itself and its other
                        // fields keep their previous values.
                        gameObject.SetActive(false);
                    }
                    break;

                default:
                    SpellBehavior TempSpellResource = Resources.GetSpellResource(ID);
                    _spellBehaviour = TempSpellResource;
                    if (TempSpellResource != null)
                    {
                        // A spell's icon is fixed and does not depend on its level.
                        CardBase.sprite = TempSpellResource.GetStats().Icon;

                        CardUsed = Data.SaveData.CardActive(ID);
                        CardData = Data.SaveData.GetCard(ID);

                        if (CardUsed)
                        {
                            CardBase.material = Resources.MaterialGreyscaleUI;
                            CardBase.color = State.SpriteHalfColor;
                            ManaUsageParent.SetActive(false);
                            LevelBarParent.SetActive(false);
                            Level.gameObject.SetActive(false);
                            CardUsedObject.SetActive(true);
                            CardLockedObject.SetActive(false);
                        }
                        else
                        {
                            if (CardData != null)
                            {
                                CardBase.material = Resources.MaterialNormalUI;
                                CardBase.color = State.SpriteNormalColor;
                                ManaUsage.text = TempSpellResource.GetStats().getManaUsage(false).ToString();

                                long TempLevel = CardData.CardLevel.DisplayLong;
                                long TempXP = CardData.CardXP;
                                // Spells use the same character upgrade requirement and rank
                                // lookups, keyed by the card's ID.
                                int TempMaxXP = Resources.GetCharacterUpgradeRequirement((int)TempLevel, Resources.GetCharacterRank(CardData.CardID));
                                Level.text = TempLevel.ToString();
                                LevelBarText.text = TempXP.ToString() + "/" + TempMaxXP.ToString();

                                float Filling = (float)TempXP / (float)TempMaxXP;
                                LevelBar.fillAmount = Filling;

                                LevelUpgrade.SetActive((TempXP >= TempMaxXP ? true : false));

                                ManaUsageParent.SetActive(true);
                                LevelBarParent.SetActive(true);
                                Level.gameObject.SetActive(true);
                                CardUsedObject.SetActive(false);
                                CardLockedObject.SetActive(false);
                            }
                            else
                            {
                                CardBase.material = Resources.MaterialGreyscaleUI;
                                CardBase.color = State.SpriteNormalColor;
                                ManaUsageParent.SetActive(false);
                                LevelBarParent.SetActive(false);
                                Level.gameObject.SetActive(false);
                                CardUsedObject.SetActive(false);

                                CardLockedObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Used tiles and tiles without save data cannot start a drag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (CardUsed || CardOwned)
                return;

            if (CardData != null)
            {
                // This tile becomes the drag source and the menu card source is cleared, so
                // InventoryUI holds one source at a time.
                UI.InventoryUI.CurrentPlacedMenuCardItem = this;
                UI.InventoryUI.CurrentMenuCardItem = null;

                // Reset at each drag start so a value left from an earlier drag cannot reach
                // OnEndDrag.
                UI.InventoryUI.CardDrag.DroppedAtReceiver = false;
                // The proxy follows the mouse, converted from screen to world space through the
                // main camera.
                UI.InventoryUI.CardDrag.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                UI.InventoryUI.CardDrag.CardData = CardData;

                switch (CardType)
                {
                    case CardType.Character:
                        // A character proxy uses the same level-specific icon as the owned tile.
                        UI.InventoryUI.CardDrag.CardIcon.sprite = _characterResource.GetStats().GetIcon((int)CardData.CardLevel.DisplayLong);
                        break;

                    default:
                        UI.InventoryUI.CardDrag.CardIcon.sprite = _spellBehaviour.GetStats().Icon;
                        break;
                }
                // Alpha is forced to 1 before the proxy is shown.
                UI.InventoryUI.CardDrag.CardCanvas.alpha = 1;
                UI.InventoryUI.CardDrag.gameObject.SetActive(true);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (CardUsed || CardOwned)
                return;

            if (CardData == null)
                return;

            UI.InventoryUI.CardDrag.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // The party side is refreshed before the guards, so it happens at the end of every
            // drag, including blocked ones.
            UI.InventoryUI.RefreshPartySide();
            if (CardUsed || CardOwned)
                return;

            if (CardData == null)
                return;

            // The drop missed the receiver, so the source tile is redrawn and the proxy is hidden
            // and emptied.
            if (UI.InventoryUI.CardDrag.DroppedAtReceiver == false)
            {
                // The tile is redrawn through the source recorded at drag start, using current
                // save data.
                UI.InventoryUI.CurrentPlacedMenuCardItem.Initialize();
                UI.InventoryUI.CardDrag.CardData = null;
                UI.InventoryUI.CardDrag.gameObject.SetActive(false);
            }
            // The drop receiver is hidden after every drag that passed the guards, whether or not
            // the drop hit it.
            UI.InventoryUI.DropReceiver.gameObject.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks are ignored while the tutorial runs.
            if (Tutorial.TutorialActive)
                return;

            CardData TempCardData;
            bool TempNewCard = true;

            // With no saved card, a level-1, zero-stock placeholder for this ID and type is built
            // for the detail panel and is not added to save data; the flag passed is false here
            // and true for an owned card.
            if (CardData == null)
            {
                TempCardData = new CardData();
                TempCardData.CardID = ID;
                TempCardData.CardLevel = new Currency(1);
                TempCardData.CardStock = new Currency(0);
                TempCardData.CardType = CardType;
                TempNewCard = false;
            }
            else
                TempCardData = CardData;
            UI.CharacterDetailUI.OpenPanel(TempCardData, TempNewCard, true);
        }
    }
}
