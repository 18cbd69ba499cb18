/*
 * Serializable settings for one top-up tier: the minimum top-up, its button and panel, and the
 * bonus gems, coins, character ID and character frame, which match the arguments of
 * GetTopupReward.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace Quanenex
{
    [System.Serializable]
    public class TopupUIItem
    {
        #region Field
        public int MinimalTopup;
        public Button TopupButtonUI;
        public GameObject TopupPanel;

        public int GemsBonus;
        public int CoinsBonus;
        public string CharacterBonus;
        public int CharacterFrameBonus;
        #endregion
        #region Property
        #endregion
        #region Function
        #endregion
    }
}
