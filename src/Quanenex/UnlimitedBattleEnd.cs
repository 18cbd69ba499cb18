/*
 * Shows the end-of-battle reward panel for the unlimited mode. It works out the coin and XP reward
 * from the wave reached, then plays a coroutine that flies each reward in, credits the inventory
 * and runs any level-up. It then saves and reveals the double-reward and next buttons. An
 * ad-finished event pays the coins a second time. The reward fields are set by UnlimitedComplete
 * or UnlimitedUncomplete before OpenPanel runs, and are read later by both the coroutine and the
 * ad callback.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class UnlimitedBattleEnd : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Position")]
        public RectTransform PopPosition;
        public RectTransform ShowPosition, XPEndPosition, WinMedalEndPosition;

        [Header("UI")]
        public Button NextButton;
        public CanvasGroup NextButtonConvas;

        public Button DoubleRewardButton;
        public CanvasGroup DoubleRewardCanvas;
        public CanvasGroup XPRewardCanvas, CoinsRewardCanvas;
        public Text XPReward, CoinsReward;

        private int CurrentXPReward;
        private int CurrentCoinsReward;

        /// <summary>
        /// These waits are cached and reused by both the coin and XP phases. The 1.8 s wait covers
        /// the 0.8 s fly-in plus the 0.6 s text scramble before the item moves to its end position.
        /// </summary>
        private WaitForSeconds
                PlaceRewardFirstWait = new WaitForSeconds (1.8f),
                PlaceRewardSecondWait = new WaitForSeconds (0.5f);

        public void OnEnable ()
        {
            // The subscription is paired with the removal in OnDisable, so only an enabled panel
            // reacts to finished ads.
            Ads.onAdEnds += OnDoubleRewardEnd;
        }

        void OnDisable ()
        {
            Ads.onAdEnds -= OnDoubleRewardEnd;
        }

        void Start ()
        {
            DoubleRewardButton.onClick.AddListener (Ads.AdsDoubleUnlimited);
            NextButton.onClick.AddListener (Continue);
        }

        void OnDoubleRewardEnd (string _id)
        {
            // Only the ad with this id pays out; other ads raised through the same event are
            // ignored.
            if (_id == "DoubleUnlimited")
            {
                // The base reward was already credited in PlaceReward, so adding it again makes
                // the total double. For example, 100 coins are credited in PlaceReward, 100 more
                // here, and the label shows "200".
                Inventory.AddCoins (CurrentCoinsReward, false);

                CoinsReward.DOText ((CurrentCoinsReward * 2).ToString (), 0.4f, false, ScrambleMode.All);
                // Hiding the button after the reward is paid blocks a second doubling, as BattleWinUI does.
                DoubleRewardCanvas.alpha = 0f;
                DoubleRewardCanvas.gameObject.SetActive (false);
            }
        }

        #region OPEN PANEL
        public void UnlimitedComplete ()
        {
            CurrentXPReward = 30;
            // For example, wave 5 with 20 FirstTimeCoins gives 100 coins and a fixed 30 XP.
            CurrentCoinsReward = Loading.CurrentWave * Loading.BattleBridgeData.BattleStageData.FirstTimeCoins;

            OpenPanel ();
        }

        public void UnlimitedUncomplete ()
        {
            CurrentXPReward = 0;
            // The unfinished wave does not count and no XP is given. For example, wave 5 with 20
            // FirstTimeCoins gives 80, and wave 1 gives 0.
            CurrentCoinsReward = (Loading.CurrentWave - 1) * Loading.BattleBridgeData.BattleStageData.FirstTimeCoins;

            OpenPanel ();
        }

        private void OpenPanel ()
        {
            Background.gameObject.SetActive (true);
            // Everything starts hidden and the labels reset to "0", so each opening scrambles up
            // from zero and the buttons appear only when the coroutine fades them in.
            NextButtonConvas.alpha = 0f;
            DoubleRewardCanvas.alpha = 0f;
            XPRewardCanvas.alpha = 0f;
            CoinsRewardCanvas.alpha = 0f;
            XPReward.text = "0";
            CoinsReward.text = "0";

            PlaceTheReward ();
        }

        private void PlaceTheReward ()
        {
            StartCoroutine (PlaceReward ());
        }

        private IEnumerator PlaceReward ()
        {
            #region COINS
            CoinsRewardCanvas.transform.position = PopPosition.position;
            CoinsRewardCanvas.transform.localScale = Vector3.zero;
            CoinsRewardCanvas.gameObject.SetActive (true);

            CoinsRewardCanvas.DOFade (1f, 0.4f);
            CoinsRewardCanvas.transform.DOMove (ShowPosition.position, 0.8f).SetEase (Ease.InOutBack);
            CoinsRewardCanvas.transform.DOScale (1.2f, 0.8f).SetEase (Ease.InOutBack).OnComplete (() =>
            {
                Sound.PlayTextChangeSound ();
                CoinsReward.DOText (CurrentCoinsReward.ToString (), 0.6f, false, ScrambleMode.All);
            });

            yield return PlaceRewardFirstWait;

            CoinsRewardCanvas.transform.DOMove (WinMedalEndPosition.position, 0.5f).SetEase (Ease.InBack);
            CoinsRewardCanvas.transform.DOScale (1f, 0.5f);

            yield return PlaceRewardSecondWait;

            #endregion

            #region XP
            XPRewardCanvas.transform.position = PopPosition.position;
            XPRewardCanvas.transform.localScale = Vector3.zero;
            XPRewardCanvas.gameObject.SetActive (true);

            XPRewardCanvas.DOFade (1f, 0.4f);
            XPRewardCanvas.transform.DOMove (ShowPosition.position, 0.8f).SetEase (Ease.InOutBack);
            XPRewardCanvas.transform.DOScale (1.2f, 0.8f).SetEase (Ease.InOutBack).OnComplete (() =>
            {
                Sound.PlayTextChangeSound ();
                XPReward.DOText (CurrentXPReward.ToString (), 0.6f, false, ScrambleMode.All);
            });

            yield return PlaceRewardFirstWait;

            XPRewardCanvas.transform.DOMove (XPEndPosition.position, 0.5f).SetEase (Ease.InBack);
            XPRewardCanvas.transform.DOScale (1f, 0.5f);

            yield return PlaceRewardSecondWait;
            #endregion

            #region LEVEL UP
            // Rewards are credited only after both animations have played, so the level-up check
            // sees the new experience.
            Inventory.AddCoins (CurrentCoinsReward, false);
            Inventory.AddExperience (CurrentXPReward);

            if (Inventory.CanLevelUp ())
            {
                // These health, gems, coins and level values are captured before DoLevelUp runs.
                // LevelUpUI then receives the before-values alongside the bonuses that the
                // callback adds.
                PlayerLevelResourceItem _levelData = Resources.PlayerResource.GetNextPlayerLevelResource ();
                int _currentPlayerHealth = 0;
                _currentPlayerHealth += Resources.PlayerResource.GetCurrentPlayerLevelHealth ();
                int _additionalPlayerHealth = 0;
                _additionalPlayerHealth += _levelData.Health - _currentPlayerHealth;
                int _currentPlayerGems = 0;
                _currentPlayerGems += (int)Inventory.GemsDisplayLong;
                int _additionalPlayerGems = 0;
                _additionalPlayerGems += _levelData.BonusGem;
                int _currentPlayerCoins = 0;
                _currentPlayerCoins += (int)Inventory.CoinsDisplayLong;
                int _additionalPlayerCoins = 0;
                _additionalPlayerCoins += _levelData.BonusCoin;
                int _currentPlayerLevel = 0;
                _currentPlayerLevel = Inventory.PlayerLevelDisplayNumber;

                Inventory.DoLevelUp (() =>
                {
                    Inventory.AddGems (_additionalPlayerGems, false);
                    Inventory.AddCoins (_additionalPlayerCoins, false);
                    UI.LevelUpUI.OpenPanel (
                        _currentPlayerHealth, _additionalPlayerHealth,
                        _currentPlayerGems, _additionalPlayerGems,
                        _currentPlayerCoins, _additionalPlayerCoins,
                        _currentPlayerLevel);
                });
            }
            #endregion

            // The double-reward button fades in only after the base coins have been credited,
            // which the doubling in OnDoubleRewardEnd relies on.
            DoubleRewardCanvas.DOFade (1f, 0.4f);

            yield return PlaceRewardSecondWait;

            NextButtonConvas.DOFade (1f, 0.4f);

            // Saving happens after coins, XP and any level-up have been applied.
            Data.SaveGameData (true);

            UICamera.AllowPan = true;
            UI.Chapter.InitializeStages ();
        }

        void Continue ()
        {
            // Closing all tabs and hiding the background before opening the chapter panel returns
            // the player to stage selection.
            UI.CloseAllTab ();

            Background.gameObject.SetActive (false);
            UI.Chapter.OpenPanel ();
        }
        #endregion
    }

    [Serializable]
    public class CanvasSortingOrder
    {
        public Canvas canvas;
        public int SortingOrder;
    }
}
