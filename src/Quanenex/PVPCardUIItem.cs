/*
 * Fills one card tile with mana cost, icon and level taken from a CardData, and opens the card
 * detail screen when its button is pressed. Initialize has to run before the button is used,
 * because OpenDetail passes along the stored CardData.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class PVPCardUIItem : BaseClass
    {
        private CardData CardData;

        [Header("UI")]
        public Text ManaUsage;
        public Image CharacterBase;
        public Text Level;
        public Button DetailButton;

        public void Start()
        {
            DetailButton.onClick.AddListener(OpenDetail);
        }

        public void Initialize(CardData _data)
        {
            // A null card leaves the tile's texts and image as they were.
            if (_data != null)
            {
                this.CardData = _data;
                if (_data.CardType == CardType.Character)
                {
                    BasicBehaviour _charResource = Resources.GetCharacterResource(_data.CardID);
                    ManaUsage.text = _charResource.GetStats().getManaUsage(true).ToString();
                    // A character's icon is chosen by the card level, converted to int. Spell
                    // cards use one icon whatever their level.
                    CharacterBase.sprite = _charResource.GetStats().GetIcon((int)_data.CardLevel.DisplayLong);
                }
                else
                {
                    Debug.Log(_data.CardID);
                    SpellBehavior _spellResource = Resources.GetSpellResource(_data.CardID);
                    ManaUsage.text = _spellResource.GetStats().getManaUsage(true).ToString();
                    CharacterBase.sprite = _spellResource.GetStats().Icon;
                }
                Level.text = _data.CardLevel.Display;
            }
        }

        public void OpenDetail()
        {
            // The second OpenPanel argument is true only when the selected PVP user is the local
            // player. It is false for other players and when no user is selected.
            if (UI.PVPUI.PlayerDetail.SelectedPVPUser != null)
            {
                if (UI.PVPUI.PlayerDetail.SelectedPVPUser.UserID == PVP.PVPData.UserID)
                {
                    UI.CharacterDetailUI.OpenPanel(CardData, true, true);
                }
                else
                {
                    UI.CharacterDetailUI.OpenPanel(CardData, false, true);
                }
            }
            else
            {
                UI.CharacterDetailUI.OpenPanel(CardData, false, true);
            }
        }
    }
}
