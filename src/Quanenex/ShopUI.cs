using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// The shop tab: chest prices, the free chest countdown, the chest popup that confirms a buy,
    /// the VIP chest popup and the gem shop panel.
    /// </summary>
    public class ShopUI : BaseClass
    {
        #region Field
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Gem Shop")]
        public Image GemShopBackground;
        public CanvasGroup GemShopContainer;

        [Header("Chest Price")]
        public Text hargaCommon;
        public Text hargaRare;
        public Text hargaEpic;

        [Header("Free Chest")]
        public Text FreeChestCooldownText;
        [HideInInspector] public float FreeChestRemainingCooldown;

        [Header("Chest Popup")]
        public ChestPopup ChestPopup;

        [Header("VIP Chest Popup")]
        // One content child per VIP chest, each with its own buy button: 0 is the VIP 2 chest.
        public GameObject PanelPopUpChest;

        private IEnumerator FreeChestCooldownFunction;
        #endregion

        void Start()
        {
            ChestPopup.CloseButton.onClick.AddListener(CloseChestPopup);
        }

        #region Panel
        /// <summary>
        /// Opening the shop refreshes the VIP level (chest prices, VIP rewards) and restarts the
        /// free chest countdown from the saved time.
        /// </summary>
        public void OpenPanel()
        {
            UI.OpenPanel(Background, Container, 1f).OnStart(() =>
            {
                Sound.PlayClickSound();
                UI.CloseAllTab();

                State.UIWindowPosition = UIWindowPosition.Shop;

                VIP.checkVIPstatus();
                DisableChestBonusCoroutine();
                RefreshFreeChestBonus();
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

        public void OpenGemShopPanel()
        {
            UI.OpenPanel(GemShopBackground, GemShopContainer, 0.8f).OnStart(() =>
            {
                Sound.PlayClickSound();
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }

        public void CloseGemShopPanel()
        {
            UI.ClosePanel(GemShopBackground, GemShopContainer).OnStart(() =>
            {
                Sound.PlayCancelSound();
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }
        #endregion

        #region Free Chest
        /// <summary>
        /// ShopManager gives the seconds left from ChestBonusLastActive; while any are left the
        /// free chest button is locked and the countdown runs.
        /// </summary>
        public void RefreshFreeChestBonus()
        {
            Shop.RefreshChestBonus((float _remaining) =>
            {
                FreeChestRemainingCooldown = _remaining;

                if (FreeChestRemainingCooldown <= 0)
                {
                    UI.ChestReward.FreeChestButton.interactable = true;
                    FreeChestCooldownText.text = string.Empty;
                }
                else
                {
                    UI.ChestReward.FreeChestButton.interactable = false;
                    FreeChestCooldownFunction = StartFreeChestCooldown();
                    StartCoroutine(FreeChestCooldownFunction);
                }
            });
        }

        /// <summary>
        /// Stops the running countdown, so a refresh never leaves two of them counting.
        /// </summary>
        public void DisableChestBonusCoroutine()
        {
            if (FreeChestCooldownFunction != null)
            {
                StopCoroutine(FreeChestCooldownFunction);
                FreeChestCooldownFunction = null;
            }
        }

        IEnumerator StartFreeChestCooldown()
        {
            while (FreeChestRemainingCooldown > 0)
            {
                // Hours, minutes and seconds, e.g. 2600 seconds shows 00:43:20.
                TimeSpan timeSpan = TimeSpan.FromSeconds(FreeChestRemainingCooldown);
                FreeChestCooldownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes,
                    timeSpan.Seconds);

                FreeChestRemainingCooldown -= Time.deltaTime;
                yield return null;
            }

            FreeChestCooldownText.text = string.Empty;
            // The last frame step can leave a small negative value.
            FreeChestRemainingCooldown = 0;
            UI.ChestReward.FreeChestButton.interactable = true;
            FreeChestCooldownFunction = null;
        }
        #endregion

        #region Chest Popup
        /// <summary>
        /// Fills the popup with the chest's title, picture, coins, price and up to three card
        /// frames, and makes its buy button call _onBuy (the previous chest's call is removed).
        /// </summary>
        public void OpenChestPopup
        (
            string _chestType,
            Sprite _chestImage,
            string _coinsAmount,
            string _gemsAmount,
            bool _firstFrameShow,
            string _firstFrameAmount,
            string _firstFrameType,
            bool _secondFrameShow,
            string _secondFrameAmount,
            string _secondFrameType,
            bool _thirdFrameShow,
            string _thirdFrameAmount,
            string _thirdFrameType,
            Action _onBuy
        )
        {
            ChestPopup.ChestType.text = _chestType;
            ChestPopup.ChestImage.sprite = _chestImage;
            ChestPopup.CoinsAmount.text = _coinsAmount;
            ChestPopup.GemsAmount.text = _gemsAmount;

            SetChestPopupFrame(ChestPopup.FirstFrame, _firstFrameShow, _firstFrameAmount, _firstFrameType);
            SetChestPopupFrame(ChestPopup.SecondFrame, _secondFrameShow, _secondFrameAmount, _secondFrameType);
            SetChestPopupFrame(ChestPopup.ThirdFrame, _thirdFrameShow, _thirdFrameAmount, _thirdFrameType);

            ChestPopup.BuyButton.onClick.RemoveAllListeners();
            ChestPopup.BuyButton.onClick.AddListener(() => { _onBuy(); });

            UI.OpenPanel(ChestPopup.Background, ChestPopup.Container, 0.8f).OnStart(() =>
            {
                Sound.PlayClickSound();
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }

        void SetChestPopupFrame(ChestPopupFrame _frame, bool _show, string _amount, string _type)
        {
            _frame.Parent.SetActive(_show);
            _frame.FrameAmount.text = _amount;
            _frame.FrameType.text = _type;
        }

        public void CloseChestPopup()
        {
            UI.ClosePanel(ChestPopup.Background, ChestPopup.Container).OnStart(() =>
            {

            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }
        #endregion

        #region VIP
        /// <summary>
        /// Shows the content of one VIP chest (0 to 3 for VIP 2 to 5); its buy button calls the
        /// ChestRewardUI action, which hides PanelPopUpChest once the gems are paid.
        /// </summary>
        public void OpenVIPChest(int _index)
        {
            for (int i = 0; i < PanelPopUpChest.transform.childCount; i++)
            {
                PanelPopUpChest.transform.GetChild(i).gameObject.SetActive(i == _index);
            }

            Sound.PlayClickSound();
            PanelPopUpChest.SetActive(true);
        }

        /// <summary>
        /// The free chest's coins at this VIP level, as ChestRewardUI pays them: 5000, times
        /// (level - 1) above VIP 2, e.g. 15000 at VIP 4. The VIP screen shows the amount.
        /// </summary>
        public void setFreeCoinsByVIPLevel(int _vipLevel)
        {
            int _coins = 5000;
            if (_vipLevel > 2)
            {
                _coins *= (_vipLevel - 1);
            }
            UI.VipUI.setCoinsAmount(_coins);
        }
        #endregion
    }
}
