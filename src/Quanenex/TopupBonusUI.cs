using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// The top-up bonus popup. StarterpackUI waits while it is showing. It shows the top-up tiers,
    /// each with a button to the gem shop, and pays a paid top-up its tier's bonuses.
    /// </summary>
    public class TopupBonusUI : BaseClass
    {
        #region Field
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Topup")]
        // From the smallest MinimalTopup up.
        public TopupUIItem[] TopupItems;
        public TopupRewardUI TopupReward;
        #endregion

        void Start()
        {
            for (int i = 0; i < TopupItems.Length; i++)
            {
                TopupItems[i].TopupButtonUI.onClick.AddListener(GoToGemShop);
            }
        }

        #region Function
        public void OpenPanel()
        {
            UI.OpenPanel(Background, Container, 0.8f).Start();
        }

        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container).OnStart(() =>
            {

            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }

        void GoToGemShop()
        {
            ClosePanel();
            UI.ShopUI.OpenPanel();
            UI.ShopUI.OpenGemShopPanel();
        }

        /// <summary>
        /// A top-up of _gems pays the bonuses of the highest tier whose MinimalTopup it reaches; one
        /// below every tier pays none.
        /// </summary>
        public void GetTopupBonus(int _gems)
        {
            for (int i = TopupItems.Length - 1; i >= 0; i--)
            {
                TopupUIItem _item = TopupItems[i];
                if (_gems >= _item.MinimalTopup)
                {
                    TopupReward.GetTopupReward(_item.GemsBonus, _item.CoinsBonus, _item.CharacterBonus, _item.CharacterFrameBonus);
                    return;
                }
            }
        }
        #endregion
    }
}
