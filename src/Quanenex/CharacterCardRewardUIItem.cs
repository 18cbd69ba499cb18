/*
 * Fills one card tile on a reward screen from a CardRewardData. Initialize looks up the icon and
 * mana cost from the character or spell resource, depending on the card type, and shows the extra
 * stock as "Nx". It then draws the saved card's XP against the requirement for its current level
 * and rank, and lights the upgrade marker once XP reaches that requirement. InitializeInTutorial
 * draws the same tile without reading the save, using fixed values: stock 1 and XP 0 out of 1.
 */
namespace Quanenex
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class CharacterCardRewardUIItem : BaseClass
    {
        [Header("UI")]
        public Image CardBase;
        public Text ManaUsage;
        public Text StockCount;
        public Image LevelBar;
        public Text LevelBarText;
        public GameObject UpgradeObject;
        public GameObject NewObject;

		public void Initialize(CardRewardData _data)
		{
			Debug.Log("Data : "+_data.CardData.CardID);
            // XP, level and ID for the bar come from the entry GetCard returns, not from the
            // reward's own CardData.
            CardData _save = Data.SaveData.GetCard(_data.CardData.CardID);
            // Any card type other than Character is treated as a spell. If the resource lookup
            // returns null, the icon and mana text keep their previous values.
            if (_data.CardData.CardType == CardType.Character)
            {
            	BasicBehaviour _charObj = Resources.GetCharacterResource(_data.CardData.CardID);
                if (_charObj != null)
                {
                	CardBase.sprite = _charObj.GetStats().GetIcon(1);
                	ManaUsage.text = _charObj.GetStats().getManaUsage(true).ToString();
                }
            }
            else
            {
            	SpellBehavior _charObj = Resources.GetSpellResource(_data.CardData.CardID);
                if (_charObj != null)
                {                	
                	CardBase.sprite = _charObj.GetStats().Icon;
                	ManaUsage.text = _charObj.GetStats().getManaUsage(true).ToString();
                }
            }

            StockCount.text		= _data.AdditionalStock.ToString() + "x";

            int _xp 			= _save.CardXP;
            // The displayed level is truncated to an int and, together with the card's rank,
            // selects the requirement.
            int _level 			= (int)_save.CardLevel.DisplayLong;
            
            int _requiredLevel 	= Resources.GetCharacterUpgradeRequirement(_level, Resources.GetCharacterRank(_save.CardID));

            LevelBarText.text	= _xp.ToString() + "/" + _requiredLevel.ToString();

            // For example, XP 30 against a requirement of 40 gives fill 0.75 and text "30/40" with
            // no marker. At 40 or more the bar is full, since Image clamps fill to 1, and the
            // marker shows.
            float _fillAmount	= ((float)_xp / (float)_requiredLevel);

            LevelBar.fillAmount	= _fillAmount;

            UpgradeObject.SetActive(_xp>=_requiredLevel?true:false);

            NewObject.SetActive(_data.NewCard);
        }


        public void InitializeInTutorial(CardRewardData _data)
		{
            if (_data.CardData.CardType == CardType.Character)
            {
            	BasicBehaviour _charObj = Resources.GetCharacterResource(_data.CardData.CardID);
                if (_charObj != null)
                {
                	CardBase.sprite = _charObj.GetStats().GetIcon(1);
                	ManaUsage.text = _charObj.GetStats().getManaUsage(true).ToString();
                }
            }
            else
            {
            	SpellBehavior _charObj = Resources.GetSpellResource(_data.CardData.CardID);
                if (_charObj != null)
                {                	
                	CardBase.sprite = _charObj.GetStats().Icon;
                	ManaUsage.text = _charObj.GetStats().getManaUsage(true).ToString();
                }
            }

            // Tutorial tiles ignore AdditionalStock and the save. They show "1x" and an empty
            // "0/1" bar, so the upgrade marker is always off.
            StockCount.text		= 1.ToString() + "x";

            int _xp 			= 0;
            
            int _requiredLevel 	= 1;

            LevelBarText.text	= _xp.ToString() + "/" + _requiredLevel.ToString();

            float _fillAmount	= ((float)_xp / (float)_requiredLevel);

            LevelBar.fillAmount	= _fillAmount;

            UpgradeObject.SetActive(_xp>=_requiredLevel?true:false);

            NewObject.SetActive(_data.NewCard);
        }
    }
}
