/*
 * Shows the end-of-match reward panel for a player-versus-player battle. PVPWin or PVPLose sets
 * the two reward amounts, reports the result and opens the panel. Opening the panel resets the
 * reward texts and starts a coroutine that animates the XP reward, then the medal reward, from a
 * pop point to their resting spots. After both animations it grants the XP, runs a level-up with
 * its bonuses if one is earned, saves, and fades in the Next button. Continue, wired to that
 * button in Start, closes the panel and returns to the chapter and PVP home screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex
{
    public class PVPBattleEndUI : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Position")]
        public RectTransform PopPosition;
        public RectTransform ShowPosition;
        public RectTransform XPEndPosition;
        public RectTransform WinMedalEndPosition;

        [Header("UI")]
        public Button NextButton;
        public CanvasGroup NextButtonConvas;
        public CanvasGroup XPRewardCanvas;
        public CanvasGroup WinMedalRewardCanvas;
        public Text XPReward;
        public Text WinMedalReward;
        public Text panelTitle;

        // Members Section
        private int CurrentXPReward;
        private int CurrentWinReward;

        /// <summary>
        /// These wait objects are reused by every reward. The 1.8 s wait covers the 0.8 s pop-in
        /// plus the 0.6 s text roll, with slack before the reward moves away. The 0.5 s wait
        /// matches the 0.5 s move to the resting spot.
        /// </summary>
        private WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds(1.8f);
        private WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds(0.5f);

        #region Void Section
        void Start()
        {
            NextButton.onClick.AddListener(Continue);
        }

        public void PVPWin()
        {
            // A win grants 30 XP and a medal value of 30, and only a win advances the PVP chest
            // counter.
            CurrentXPReward = 30;
            CurrentWinReward = 30;

            OpenPanel();
            PVP.ReportUserWin();
            PVP.increasePVPChestCounter();
            panelTitle.text = "Hadiah Kamu";
        }

        public void PVPLose()
        {
            CurrentXPReward = 5;
            // A loss still gives 5 XP, while the medal value is negative and rolls out as "-30" in
            // the medal text.
            CurrentWinReward = -30;

            OpenPanel();
            PVP.ReportUserLose();
            panelTitle.text = "Berjuanglah Lebih Keras !";
        }

        private void OpenPanel()
        {
            Background.gameObject.SetActive(true);
            // All three groups start invisible so they can be faded in one after another. The
            // texts start at "0" so each scramble tween rolls from there to the reward value.
            NextButtonConvas.alpha = 0f;
            XPRewardCanvas.alpha = 0f;
            WinMedalRewardCanvas.alpha = 0f;

            XPReward.text = "0";
            WinMedalReward.text = "0";

            PlaceTheReward();
        }

        private void PlaceTheReward()
        {
            StartCoroutine(PlaceReward());
        }

        IEnumerator PlaceReward()
        {
            // The reward starts at PopPosition with zero scale. It fades in over 0.4 s and travels
            // to ShowPosition while growing to 1.2 over 0.8 s. The sound and the text scramble
            // start only when that growth completes.
            XPRewardCanvas.transform.position = PopPosition.position;
            XPRewardCanvas.transform.localScale = Vector3.zero;
            XPRewardCanvas.gameObject.SetActive(true);
            XPRewardCanvas.DOFade(1, 0.4f);
            XPRewardCanvas.transform.DOMove(ShowPosition.position, 0.8f).SetEase(Ease.InOutBack);
            XPRewardCanvas.transform.DOScale(1.2f, 0.8f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                Sound.PlayTextChangeSound();
                XPReward.DOText(CurrentXPReward.ToString(), 0.6f, false, scrambleMode: ScrambleMode.All);
            });

            yield return PlaceRewardFirstWait;
            // After the first wait the reward drops to XPEndPosition and shrinks back to scale 1.
            // The second wait lets this finish before the medal reward pops.
            XPRewardCanvas.transform.DOMove(XPEndPosition.position, 0.5f).SetEase(Ease.InBack);
            XPRewardCanvas.transform.DOScale(1f, 0.5f);
            yield return PlaceRewardSecondWait;

            WinMedalRewardCanvas.transform.position = PopPosition.position;
            WinMedalRewardCanvas.transform.localScale = Vector3.zero;
            WinMedalRewardCanvas.gameObject.SetActive(true);
            WinMedalRewardCanvas.DOFade(1, 0.4f);
            WinMedalRewardCanvas.transform.DOMove(ShowPosition.position, 0.8f).SetEase(Ease.InOutBack);
            WinMedalRewardCanvas.transform.DOScale(1.2f, 0.8f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                Sound.PlayTextChangeSound();
                WinMedalReward.DOText(CurrentWinReward.ToString(), 0.6f, false, scrambleMode: ScrambleMode.All);
            });

            yield return PlaceRewardFirstWait;
            WinMedalRewardCanvas.transform.DOMove(WinMedalEndPosition.position, 0.5f).SetEase(Ease.InBack);
            WinMedalRewardCanvas.transform.DOScale(1f, 0.5f);
            yield return PlaceRewardSecondWait;

            // Experience is granted only after both reward animations have been started and waited
            // out.
            Inventory.AddExperience(CurrentXPReward);
            if (Inventory.CanLevelUp() == true)
            {
                // Current health, gems, coins and level are captured before DoLevelUp so the
                // level-up panel can show before-and-after figures. The health gain is the next
                // level's health minus the current health; for example, 120 next and 100 now gives
                // 20.
                PlayerLevelResourceItem _nextPlayerLevelResource = Resources.PlayerResource.GetNextPlayerLevelResource();

                int _currentPlayerHealth = 0;
                _currentPlayerHealth += Resources.PlayerResource.GetCurrentPlayerLevelHealth();
                int _additionalPlayerHealth = 0;
                _additionalPlayerHealth += _nextPlayerLevelResource.Health - _currentPlayerHealth;

                int _currentPlayerGems = 0;
                _currentPlayerGems += (int)Inventory.GemsDisplayLong;
                int _additionalPlayerGems = 0;
                _additionalPlayerGems += _nextPlayerLevelResource.BonusGem;

                int _currentPlayerCoins = 0;
                _currentPlayerCoins += (int)Inventory.CoinsDisplayLong;
                int _additionalPlayerCoins = 0;
                _additionalPlayerCoins += _nextPlayerLevelResource.BonusCoin;

                int _currentPlayerLevel = 0;
                _currentPlayerLevel = Inventory.PlayerLevelDisplayNumber;

                // The bonus gems, bonus coins and the level-up panel are handled in the callback
                // given to DoLevelUp, using the values captured above.
                Inventory.DoLevelUp(() => 
                { 
                    Inventory.AddGems(_additionalPlayerGems, false);
                    Inventory.AddCoins(_additionalPlayerCoins, false);
                    UI.LevelUpUI.OpenPanel(_currentPlayerHealth, _additionalPlayerHealth, 
                    _currentPlayerGems, _additionalPlayerGems, 
                    _currentPlayerCoins, _additionalPlayerCoins, _currentPlayerLevel);
                });
            }

            // Saving happens whether or not a level-up ran, and the Next button fades in only
            // after this point.
            Data.SaveGameData(true);
            NextButtonConvas.DOFade(1, 0.4f);

            // The chapter stages are rebuilt before Continue reopens the chapter panel.
            UI.Chapter.InitializeStages();
        }

        private void Continue()
        {
            // This hides every tab and this panel, then opens the chapter panel and the PVP home
            // panel, in that order.
            UI.CloseAllTab();
            Background.gameObject.SetActive(false);
            UI.Chapter.OpenPanel();
            UI.PVPUI.OpenHomePanel();
        }
        #endregion
    }
}
