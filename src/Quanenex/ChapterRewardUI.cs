/*
 * Shows the reward screen for clearing a chapter's last stage. UnlockLastStage adds the stage's
 * reward card stock to the save at once, stores the coin and gem amounts, and opens the panel
 * through the shared UI open sequence. That sequence resets the display when it starts and
 * launches the PlaceReward coroutine when it completes. The coroutine animates the card into its
 * slot, credits coins and then gems, marks the stage complete, moves to the next chapter if there
 * is one, saves, and reveals the Next button. The Next button returns to chapter selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Quanenex
{
    public class ChapterRewardUI : BaseClass 
    {
        [Header ("Panel")]
        public Image Background;
        public CanvasGroup Container;
        
        [Header ("Position")]
        public RectTransform PopPosition;
        public RectTransform ShowPosition;
        public RectTransform[] CardRewardsPosition;

        [Header ("UI")]
        public Button NextButton;
        public CanvasGroup NextButtonCanvas;
        public CanvasGroup CoinsContainer;
        public Text CoinsText;
        public CanvasGroup GemsContainer;
        public Text GemsText;
        public CharacterCardRewardUIItem[] CardRewards;

        private int CurrentCoinsReward = 0;
        private int CurrentGemsReward = 0;
        private List<CardRewardData> CurrentCardReward = new List<CardRewardData>();
        /// <summary>
        /// Kept so the coroutine can mark this stage complete only after all rewards have been
        /// credited.
        /// </summary>
        private StageResourceData CurrentStageData;

        private WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds(1.8f);
        private WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds(0.5f);
        private WaitForSeconds PlaceRewardThirdWait = new WaitForSeconds(0.7f);

        private void Start ( )
        {
            NextButton.onClick.AddListener(Next);
        }

        public void UnlockLastStage(StageResourceData _stageData)
        {
            CurrentStageData = _stageData;

            if(CurrentCardReward == null) CurrentCardReward = new List<CardRewardData>();

            CurrentCardReward.Clear();

            // Here the first-time coins are always used and no VIP multiplier applies. Gems come
            // from the stage's Gems field.
            CurrentCoinsReward = _stageData.FirstTimeCoins;
            CurrentGemsReward = _stageData.Gems;

            bool _newCard = !Data.SaveData.HasCard(_stageData.RewardCardID);

            int _currentCardStock =  0;
            int _additionalCardStock =  0;

            if(!_newCard)
            {
                _currentCardStock += (int)Data.SaveData.GetCard(_stageData.RewardCardID).CardStock.DisplayLong;
            }

            CardData _cardData = Data.SaveData.AddCard(_stageData.RewardCardID, _stageData.RewardCardType, _stageData.FirstTimeFrame);
            _additionalCardStock += (int)_cardData.CardStock.DisplayLong;

            CardRewardData _rewardData = new CardRewardData();
            _rewardData.CardData = _cardData;
            _rewardData.NewCard = _newCard;
            // Stock after AddCard minus stock before. For a card not yet owned, the before value
            // is 0.
            _rewardData.AdditionalStock = _additionalCardStock - _currentCardStock;

            CurrentCardReward.Add(_rewardData);
            
            OpenPanel();
        }

        private void OpenPanel()
		{
			UI.OpenPanel(Background, Container, 1f)
				.OnStart(() =>
				{
					// Sets the window position to the chest reward screen while the panel is open;
					// ClosePanel sets it back to Shop.
					State.UIWindowPosition = UIWindowPosition.ChestReward;
					NextButtonCanvas.alpha = 0f;
					CoinsContainer.alpha = 0f;
					GemsContainer.alpha = 0f;

					CoinsText.text = "0";
					GemsText.text = "0";

                    // All slots are hidden, then one is shown for each reward. CardRewards must be
                    // at least as long as CardRewardsPosition.
                    for(int i = 0; i < CardRewardsPosition.Length; i++)
                    {
                        CardRewardsPosition[i].gameObject.SetActive(false);
                        CardRewards[i].gameObject.SetActive(false);
                    }

                    for(int i = 0; i < CurrentCardReward.Count; i++)
                    {
                        CardRewardsPosition[i].gameObject.SetActive(true);
                    }
				})
				.OnMiddle(() =>
				{

				})
                .OnComplete(() => 
                {
                    // The reveal starts only after the open sequence has completed.
                    PlaceTheReward();
                }).Start();
		}

		public void ClosePanel()
		{
			UI.ClosePanel(Background, Container)
				.OnStart(() =>
				{
					State.UIWindowPosition = UIWindowPosition.Shop;
				})
				.OnMiddle(() =>
				{

				})
                .OnComplete(() => 
                {
                }).Start();
		}

        private void PlaceTheReward()
        {
            Sound.PlayVictorySound();

            StartCoroutine(PlaceReward());


        }

        private IEnumerator PlaceReward()
        {
            yield return null;

            for(int i = 0; i < CurrentCardReward.Count; i++)
            {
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
            
            // Coins and then gems each fade in and wait half a second. Each is then credited and
            // counted up, followed by a 0.7 second wait.
            CoinsContainer.DOFade(1f, 0.5f);

            yield return this.PlaceRewardSecondWait;

            Inventory.AddCoins(CurrentCoinsReward);
            Sound.PlayTextChangeSound();
            CoinsText.DOText(CurrentCoinsReward.ToString(), 0.7f, scrambleMode: ScrambleMode.All);

            yield return this.PlaceRewardThirdWait;

            GemsContainer.DOFade(1f, 0.5f);

            yield return this.PlaceRewardSecondWait;

            Inventory.AddGems(CurrentGemsReward);
            Sound.PlayTextChangeSound();
            GemsText.DOText(CurrentGemsReward.ToString(), 0.7f, scrambleMode: ScrambleMode.All);

            yield return this.PlaceRewardThirdWait;

            // The chapter advances only when StageResource.NextChapter is non-empty; otherwise the
            // current chapter stays.
            Data.SaveData.CompleteStage(CurrentStageData.ID);
            if(Resources.StageResource.NextChapter != string.Empty)
            {
                Data.SaveData.CurrentChapter = Resources.StageResource.NextChapter;
            }

            // Saved after all credits, so the file holds the full chapter reward.
            Data.SaveGameData();

            NextButtonCanvas.DOFade(1f, 0.5f);
        }

        private void Next()
        {
            UI.CloseAllTab();

            Background.gameObject.SetActive(false);
            
            UI.Chapter.OpenPanel();
        }
    }
}
