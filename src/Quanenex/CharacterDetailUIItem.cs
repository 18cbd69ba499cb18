/*
 * Holds a character ID and writes the given mana cost, portrait, level and current bar value into
 * its text and image fields.
 */
namespace Quanenex
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class CharacterDetailUIItem : BaseClass
    {
        /// <summary>
        /// Holds the ID most recently passed to InitializeUI.
        /// </summary>
        public string ID;
        public Text CharacterManaUsage;
        public Image CharacterImage;
        public Text CharacterLevel;
        public Text CharacterUpdateText;
        public Image CharacterUpdateBar;

       
        public void InitializeUI(string _id,int _manaUsage,Sprite _characterImage,int _level,int _currentBar,int _targetBar)
        {
        	ID = _id;
        	CharacterManaUsage.text = _manaUsage.ToString();
        	CharacterImage.sprite = _characterImage;
        	CharacterLevel.text = _level.ToString();
        	// The bar text shows the current value alone as a plain number, e.g. "12".
        	CharacterUpdateText.text = _currentBar.ToString();
        }
    }
}
