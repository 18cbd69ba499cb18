/*
 * Shows the card won as a PVP reward, with animation, after recording it in save data.
 * GivePlayerReward compares the card's stock before and after the grant and queues one
 * CardRewardData with the new-card flag and the stock gained. It then opens the panel, and the
 * PlaceReward coroutine starts once the open animation completes. The coroutine flies each queued
 * card from PopPosition to ShowPosition and then into its slot. Only after that does it save the
 * game and enable Next, which hands control back to PVPUI.CheckPVPReward. CardRewards and
 * CardRewardsPosition are read with the same index, so they must line up and must hold at least as
 * many entries as there are queued rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
namespace Quanenex
{
    public class PVPRewardUI : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Position")]
        public RectTransform PopPosition;
        public RectTransform ShowPosition;
        /// <summary>
        /// One slot per reward card, matched by index to CardRewards; OpenPanel shows only as many
        /// slots as there are queued rewards.
        /// </summary>
        public RectTransform[] CardRewardsPosition;

        [Header("UI")]
        public Button NextButton;
        public CanvasGroup NextButtonCanvas;
        public CharacterCardRewardUIItem[] CardRewards;

        int CurrentCoinsReward;
        int CurrentGemsReward;

        StageResourceData CurrentStageData;
        /// <summary>
        /// Rewards for the panel now opening; GivePlayerReward clears it and adds exactly one entry
        /// each call, and PlaceReward reads it after the open animation.
        /// </summary>
        List<CardRewardData> CurrentCardReward = new List<CardRewardData>();

        private void Start()
        {
            NextButton.onClick.AddListener(Next);
        }

        /// <summary>
        /// Adds the reward to the save data and records its ID as rewarded. Saving to disk waits
        /// until the animation ends.
        /// </summary>
        public void GivePlayerReward(RewardItem _reward, CardType _cardType)
        {
            if (CurrentCardReward == null)
                CurrentCardReward = new List<CardRewardData>();
            CurrentCardReward.Clear();

            // Ownership is checked before AddCard, so the flag and the previous amount describe
            // the state before this grant.
            bool TempCardNew = !Data.SaveData.HasCard(_reward.rewardID);
            int TempCardPreviousAmount = 0;
            int TempCardCurrentAmount = 0;

            // A new card keeps a previous amount of 0, so its AdditionalStock is its whole stock
            // after the add; for an owned card whose stock goes from 3 to 5, AdditionalStock is 2.
            if (TempCardNew == false)
                TempCardPreviousAmount = (int)Data.SaveData.GetCard(_reward.rewardID).CardStock.DisplayLong;

            CardData TempCardData = Data.SaveData.AddCard(_reward.rewardID, _cardType, _reward.jumlah);
            TempCardCurrentAmount += (int)TempCardData.CardStock.DisplayLong;
            // The reward entry's own ID is stored here, not the card ID passed to AddCard.
            Data.SaveData.PVPData.PVPRewardedID.Add(_reward.ID);

            CardRewardData TempRewardCardData = new CardRewardData();
            TempRewardCardData.CardData = TempCardData;
            TempRewardCardData.NewCard = TempCardNew;
            TempRewardCardData.AdditionalStock = TempCardCurrentAmount - TempCardPreviousAmount;

            CurrentCardReward.Add(TempRewardCardData);
            OpenPanel();
        }

        void OpenPanel()
        {
            UI.OpenPanel(Background, Container, 1)
                .OnStart(() =>
                {
                    State.UIWindowPosition = UIWindowPosition.ChestReward;

                    // Next is hidden and disabled at open; only the end of PlaceReward turns it
                    // back on, so the player cannot leave mid-animation.
                    NextButtonCanvas.alpha = 0;
                    NextButton.interactable = false;
                    for (int i = 0; i < CardRewardsPosition.Length; i++)
                    {
                        CardRewardsPosition[i].gameObject.SetActive(false);
                        CardRewards[i].gameObject.SetActive(false);
                    }

                    // Slots are shown here but the cards stay hidden until PlaceReward reveals
                    // each one in turn.
                    for (int i = 0; i < CurrentCardReward.Count; i++)
                        CardRewardsPosition[i].gameObject.SetActive(true);
                })
                .OnMiddle(() =>
                {

                })
                .OnComplete(() =>
                {
                    PlaceTheReward();
                })
                .Start();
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

                })
                .Start();
        }

        void PlaceTheReward()
        {
            Sound.PlayVictorySound();
            StartCoroutine(PlaceReward());
        }

        IEnumerator PlaceReward()
        {
            // One frame passes before the first card is placed.
            yield return null;
            {
                for (int i = 0; i < CurrentCardReward.Count; i++)
                {
                    CardRewards[i].Initialize(CurrentCardReward[i]);

                    // Each card starts at PopPosition at zero scale. Over 0.8s it grows to 1.2
                    // while moving to ShowPosition, and after a 1.8s wait it shrinks to 1 while
                    // moving into its slot over 0.5s, followed by a further 0.5s wait. One reward
                    // therefore takes about 2.3s plus a frame.
                    CardRewards[i].transform.position = PopPosition.position;
                    CardRewards[i].transform.localScale = Vector3.zero;
                    CardRewards[i].gameObject.SetActive(true);
                    CardRewards[i].transform.DOMove(ShowPosition.position, 0.8f).SetEase(Ease.InOutBack);
                    Sound.PlayUpgradeSound();
                    CardRewards[i].transform.DOScale(1.2f, 0.8f).SetEase(Ease.OutBack).OnComplete(() =>
                    {

                    });
                    yield return PlaceRewardFirstWait;

                    CardRewards[i].transform.DOMove(CardRewardsPosition[i].position, 0.5f).SetEase(Ease.InBack);
                    CardRewards[i].transform.DOScale(1, 0.5f);
                    yield return PlaceRewardSecondWait;
                }
            }
            // Saving waits until every card has been placed.
            Data.SaveGameData();
            NextButton.interactable = true;
            NextButtonCanvas.DOFade(1, 0.5f);
        }

        /// <summary>
        /// Wait objects are created once per component and reused on every yield.
        /// </summary>
        WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds(1.8f);
        WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds(0.5f);
        WaitForSeconds PlaceRewardThirdWait = new WaitForSeconds(0.7f);

        void Next()
        {
            // Next only deactivates the background object rather than running the close animation,
            // then lets the PVP UI check for further rewards.
            Background.gameObject.SetActive(false);

            UI.PVPUI.CheckPVPReward();
        }
    }
}
