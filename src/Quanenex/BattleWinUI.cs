/*
 * Shows the victory screen after a stage is won and pays out its rewards. PlayerWin works out
 * coins, card stock and experience from the stage in Loading.BattleBridgeData, adds the card to
 * the save right away and opens the panel. The PlaceReward coroutine then animates the card,
 * credits coins and experience, runs any level-ups, saves the game and reveals the navigation
 * buttons. The coin total stays in a field so that a finished double-reward ad, heard through
 * Ads.onAdEnds while the panel is enabled, can pay it once more. The Next and Chapter buttons lead
 * to the next stage or back to chapter selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Quanenex
{
    public class BattleWinUI : BaseClass 
    {
        [Header ("Panel")]
        public Image Background;
		public CanvasGroup Container;
		
		[Header ("Position")]
		public RectTransform PopPosition;
        public RectTransform ShowPosition;
        /// <summary>
        /// Slot anchors for reward cards. CardRewards is indexed in step with this array, so it
        /// needs at least as many entries.
        /// </summary>
        public RectTransform[] CardRewardsPosition;

        [Header ("UI")]
        public Button NextButton;
        public Button ChapterButton;
        public Button DoubleRewardButton;
        public CanvasGroup NextButtonCanvas;
        public CanvasGroup ChapterButtonCanvas;
        public CanvasGroup CoinsRewardCanvas;
        public CanvasGroup DoubleRewardCanvas;
        public Text CoinsReward;
        public CanvasGroup ExperienceRewardCanvas;
        public Text ExperienceReward;
        public CharacterCardRewardUIItem[] CardRewards;

        [Header("Party Card XP Progress")]
        public PartyProgressUI[] partyProgressCard;

        /// <summary>
        /// Set by PlayerWin and read later by the coroutine and the ad callback, so it must stay
        /// unchanged from the win to the end of the reveal.
        /// </summary>
        private int CurrentCoinsReward = 0;
        private int CurrentExperienceReward = 0;
        private List<CardRewardData> CurrentCardReward = new List<CardRewardData>();

        /// <summary>
        /// Cached waits that are reused at every yield, so no new WaitForSeconds is created each
        /// time.
        /// </summary>
        private WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds(1.8f);
        private WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds(0.5f);

        private void Start ( )
        {
            // Listeners are added once in Start. The ad button only asks Ads to play the
            // double-reward ad, and the payout arrives later through OnDoubleRewardEnd.
            NextButton.onClick.AddListener(NextBattle);
            ChapterButton.onClick.AddListener(BackToChapterSelection);
            DoubleRewardButton.onClick.AddListener(Ads.AdsDoubleChapterWin);
		}

        private void OnEnable()
        {
            // Subscribing only while enabled means a hidden panel does not react to ads that end
            // elsewhere. OnDisable removes the same handler.
            Ads.onAdEnds += OnDoubleRewardEnd;
        }

        private void OnDisable()
        {
            Ads.onAdEnds -= OnDoubleRewardEnd;
        }

        private void OnDoubleRewardEnd(string _id)
        {
            // Only this panel's ad id triggers the payout, and any other id is ignored.
            if(_id == "DoubleChapterWin")
            {
                // PlaceReward has already credited the base reward, so adding it once more makes
                // the total double, and the text shows that total. For example, a 150 coin reward
                // displays 300.
                Inventory.AddCoins(CurrentCoinsReward);
                int _currentCoinsValue = CurrentCoinsReward * 2;
                CoinsReward.DOText(_currentCoinsValue.ToString(), 0.4f, scrambleMode: ScrambleMode.All);
                // Hides the offer once it has been paid.
                DoubleRewardCanvas.alpha = 0f;
                DoubleRewardCanvas.gameObject.SetActive(false);
            }
        }

        public void PlayerWin()
        {
            // The list is reused between wins, and clearing it drops the previous stage's card.
            if(CurrentCardReward == null) CurrentCardReward = new List<CardRewardData>();

            CurrentCardReward.Clear();

            string _stageID = Loading.BattleBridgeData.BattleStageData.ID;

            string _cardID = Loading.BattleBridgeData.BattleStageData.RewardCardID;
            CardType _cardType = Loading.BattleBridgeData.BattleStageData.RewardCardType;

            CurrentExperienceReward = Loading.BattleBridgeData.BattleStageData.Experience;

            CurrentCoinsReward = 0;

            int _stockReward = 0;

            // A stage not yet in the save pays the first-time amounts and is marked complete here.
            // A replay of the same stage therefore takes the else branch and gets the second-time
            // amounts.
            if(!Data.SaveData.HasStage(_stageID))
            {
                CurrentCoinsReward += Loading.BattleBridgeData.BattleStageData.FirstTimeCoins;
                _stockReward += Loading.BattleBridgeData.BattleStageData.FirstTimeFrame;

                // A VIP level of 2 or more multiplies both amounts by the level. For example, 100
                // first-time coins at level 3 become 300, while levels below 2 leave the amounts
                // unchanged.
                if (VIP.VipLevel >= 2)
                {
                    CurrentCoinsReward *= VIP.VipLevel;
                    _stockReward *= VIP.VipLevel;
                }

                Data.SaveData.CompleteStage(_stageID);
                Notif.SetChapterTags(Data.SaveData.CurrentChapter);
            }
            else
            {
                CurrentCoinsReward += Loading.BattleBridgeData.BattleStageData.SecondTimeCoins;
                _stockReward += Loading.BattleBridgeData.BattleStageData.SecondTimeFrame;

                if (VIP.VipLevel >= 2)
                {
                    CurrentCoinsReward *= VIP.VipLevel;
                    _stockReward *= VIP.VipLevel;
                }
            }

            // Card stock is read before and after AddCard so the panel can show how much this win
            // added. A card not yet owned counts from 0.
            bool _newCard = !Data.SaveData.HasCard(_cardID);

            int _currentCardStock =  0;
            int _additionalCardStock =  0;

            if(!_newCard)
            {
                _currentCardStock += (int)Data.SaveData.GetCard(_cardID).CardStock.DisplayLong;
            }

            CardData _cardData = Data.SaveData.AddCard(_cardID, _cardType, _stockReward);
            _additionalCardStock += (int)_cardData.CardStock.DisplayLong;

            CardRewardData _rewardData = new CardRewardData();
            _rewardData.CardData = _cardData;
            _rewardData.NewCard = _newCard;
            // For example, a stock of 5 before and 8 after gives an AdditionalStock of 3.
            _rewardData.AdditionalStock = _additionalCardStock - _currentCardStock;

            CurrentCardReward.Add(_rewardData);

            // By this point the save already holds the stage and the card, but coins and
            // experience are credited only later, during the animated reveal.
            OpenPanel();

            Analytic.LogCompleteStageNew(Data.SaveData.CurrentChapter, Loading.BattleBridgeData.BattleStageData.ID);
        }

        private void OpenPanel()
        {
            UI.DisableCanvasSorting();

            Background.gameObject.SetActive(true);

            NextButtonCanvas.alpha = 0f;
            ChapterButtonCanvas.alpha = 0f;
            CoinsRewardCanvas.alpha = 0f;
            ExperienceRewardCanvas.alpha = 0f;
            // The double-reward offer stays hidden until the coins are paid at the reveal's end.
            DoubleRewardCanvas.gameObject.SetActive(false);

            CoinsReward.text = "0";
            ExperienceReward.text = "0";

            // Every slot and card is hidden first, then one slot is shown for each pending reward.
            // CurrentCardReward must not hold more entries than there are slots.
            for(int i = 0; i < CardRewardsPosition.Length; i++)
            {
                CardRewardsPosition[i].gameObject.SetActive(false);
                CardRewards[i].gameObject.SetActive(false);
            }

            for(int i = 0; i < CurrentCardReward.Count; i++)
            {
                CardRewardsPosition[i].gameObject.SetActive(true);
            }

            PlaceTheReward();
		}

        private void PlaceTheReward()
        {
            Debug.Log("ini udh kepanggil");
            StartCoroutine(PlaceReward());
        }

        private IEnumerator PlaceReward()
        {
            // Every party member gets the experience of the stage fought, as the other rewards do.
            for (int i = 0; i < Data.SaveData.Party.Count; i++)
            {
                Resources.increaseCharacterXP(Data.SaveData.Party[i], Loading.BattleBridgeData.BattleStageData.Experience, i);
            }
            Debug.Log("ini udh masuk place reward");
            // Waits one frame before the card animation starts.
            yield return null;

            for(int i = 0; i < CurrentCardReward.Count; i++)
            {
                // Each card pops from PopPosition at zero scale and grows at ShowPosition for 1.8
                // seconds. It then moves and shrinks into its slot before the next card starts.
                CardRewards[i].Initialize(CurrentCardReward[i]);

                CardRewards[i].transform.position = PopPosition.position;
                CardRewards[i].transform.localScale = Vector3.zero;

                CardRewards[i].gameObject.SetActive(true);

                CardRewards[i].transform.DOMove(ShowPosition.position, 0.8f).SetEase(Ease.InOutBack);
                Sound.PlayUpgradeSound();
                CardRewards[i].transform.DOScale(1.2f, 0.8f).SetEase(Ease.OutBack).OnComplete(() =>
                 {
                 });

                yield return this.PlaceRewardFirstWait;

                CardRewards[i].transform.DOMove(CardRewardsPosition[i].position, 0.5f).SetEase(Ease.InBack);
                CardRewards[i].transform.DOScale(1f, 0.5f);

                yield return this.PlaceRewardSecondWait;
            }

            // Coins and experience each fade in and wait half a second, then are credited and
            // counted up with scrambled text.
            CoinsRewardCanvas.DOFade(1f, 0.5f);

            yield return this.PlaceRewardSecondWait;

            Inventory.AddCoins(CurrentCoinsReward, false);
            Sound.PlayTextChangeSound();
            CoinsReward.DOText(CurrentCoinsReward.ToString(), 0.5f, scrambleMode: ScrambleMode.All);

            ExperienceRewardCanvas.DOFade(1f, 0.5f);

            yield return this.PlaceRewardSecondWait;

            Inventory.AddExperience(CurrentExperienceReward);
            Sound.PlayTextChangeSound();

            Sound.PlayTextChangeSound();
            ExperienceReward.DOText(CurrentExperienceReward.ToString(), 0.5f, scrambleMode: ScrambleMode.All);

            yield return this.PlaceRewardSecondWait;

            // The double-reward offer appears only when the device reports some network
            // reachability; otherwise it stays hidden.
            DoubleRewardCanvas.alpha = 0f;

            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                DoubleRewardCanvas.gameObject.SetActive(true);
                DoubleRewardCanvas.DOFade(1f, 0.5f);
            }

            yield return this.PlaceRewardSecondWait;

            // Levels up as many times as the credited experience allows. The current and
            // next-level values are captured before each DoLevelUp. Because they are declared
            // inside the loop body, each callback keeps the values of its own pass.
            while (Inventory.CanLevelUp())
            {
                PlayerLevelResourceItem _newData = Resources.PlayerResource.GetNextPlayerLevelResource();

                int _currentPlayerHealth = 0;
                _currentPlayerHealth += Resources.PlayerResource.GetCurrentPlayerLevelHealth();

                int _additionalPlayerHealth = 0;
                _additionalPlayerHealth += _newData.Health - _currentPlayerHealth;

                int _currentPlayerGems = 0;
                _currentPlayerGems += (int)Inventory.GemsDisplayLong;

                int _additionalPlayerGems = 0;
                _additionalPlayerGems += _newData.BonusGem;

                int _currentPlayerCoins = 0;
                _currentPlayerCoins += (int)Inventory.CoinsDisplayLong;

                int _additionalPlayerCoins = 0;
                _additionalPlayerCoins += _newData.BonusCoin;

                int _currentPlayerLevel = 0;
                _currentPlayerLevel = Inventory.PlayerLevelDisplayNumber;

                // The callback pays the level's bonus gems and coins, then opens the level-up
                // panel with the earlier values and the gains.
                Inventory.DoLevelUp(() =>
                {
                    Inventory.AddGems(_additionalPlayerGems);
                    Inventory.AddCoins(_additionalPlayerCoins);
                    UI.LevelUpUI.OpenPanel(_currentPlayerHealth, _additionalPlayerHealth, _currentPlayerGems, _additionalPlayerGems, _currentPlayerCoins, _additionalPlayerCoins, _currentPlayerLevel);

                });
            }


            // Saving comes after all credits and level-ups, so the save holds the whole payout.
            Data.SaveGameData();

            // Next appears only if the stage has a following stage. Chapter appears when there is
            // no following stage, or when the next stage ID contains the current chapter string,
            // so both buttons can show at once.
            if(Loading.BattleBridgeData.BattleStageData.NextStageID != string.Empty)
            {
                NextButtonCanvas.DOFade(1f, 0.4f);
            }
            if (Loading.BattleBridgeData.BattleStageData.NextStageID.Contains(Data.SaveData.CurrentChapter) ||  Loading.BattleBridgeData.BattleStageData.NextStageID == string.Empty)
            {
                ChapterButtonCanvas.DOFade(1f, 0.4f);
            }

            // Rebuilds the chapter's stages after the save has changed.
            UI.Chapter.InitializeStages();
        }

		public void ClosePanel()
		{
			// Plays the shared close sequence on this panel's background and container.
			UI.ClosePanel(Background, Container)
				.OnStart(() =>
				{
				})
				.OnMiddle(() =>
				{
				})
                .OnComplete(() => 
                {
                }).Start();
		}

        private void NextBattle()
        {
            UI.CloseAllTab();

            Background.gameObject.SetActive(false);

            // The next stage is looked up from Battle.CurrentStageData. A null result, meaning no
            // following stage, sends the player to chapter selection instead.
            StageResourceData _nextStage = Resources.StageResource.GetStageData(Battle.CurrentStageData.NextStageID);

            if(_nextStage != null)
            {
                Data.SaveData.CurrentStage = _nextStage.ID;
                // If the next stage's ID no longer contains the current chapter string, the
                // chapter advances to StageResource.NextChapter.
                if(!Data.SaveData.CurrentStage.Contains(Data.SaveData.CurrentChapter))
                {
                    Data.SaveData.CurrentChapter = Resources.StageResource.NextChapter;
                }

                UI.FightUI.OpenPanel(_nextStage);
            }
            else
            {
                UI.Chapter.OpenPanel();
            }

            // Both exits end by opening the rate-and-review popup.
            UI.RateReviewUI.OpenPopup();
        }

        private void BackToChapterSelection()
        {
            UI.CloseAllTab();
            Background.gameObject.SetActive(false);

            UI.Chapter.OpenPanel();

            UI.RateReviewUI.OpenPopup();
        }
    }
}
