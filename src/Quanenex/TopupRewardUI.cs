/*
 * Grants and presents a top-up reward. GetTopupReward adds one character card to the save data,
 * records whether it was new and how much stock it added, then opens the panel. When the open
 * animation completes, the PlaceReward coroutine flies each card from PopPosition to ShowPosition
 * and into its slot. It then fades in and credits coins and gems with scrambled text, saves, and
 * shows the Next button. The reward card list and the coin and gem amounts stay in fields between
 * GetTopupReward and the coroutine, so a new call replaces them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

namespace Quanenex
{
    public class TopupRewardUI : BaseClass
    {
        #region Field
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Position")]
        public RectTransform PopPosition;
        public RectTransform ShowPosition;

        /// <summary>
        /// Paired by index with CardRewards. OpenPanel iterates CardRewardsPosition's length over
        /// both arrays, so CardRewards needs at least as many entries.
        /// </summary>
        public RectTransform[] CardRewardsPosition;

        [Header("UI")]
        public Button NextButton;
        public CanvasGroup NextButtonCanvas;

        public CanvasGroup CoinsContainer;
        public Text CoinsText;

        public CanvasGroup GemsContainer;
        public Text GemsText;

        public CharacterCardRewardUIItem[] CardRewards;
        
        /// <summary>
        /// Cached waits reused on every run: 1.8 s to show a card, 0.5 s between steps, and 0.7 s
        /// after each counter.
        /// </summary>
        WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds(1.8f);
        WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds(0.5f);
        WaitForSeconds PlaceRewardThirdWait = new WaitForSeconds(0.7f);

        int CurrentCoinsReward;
        int CurrentGemsReward;
        List<CardRewardData> CurrentCardReward = new List<CardRewardData>();
        #endregion

        void Start()
        {
            NextButton.onClick.AddListener(Next);
        }

        public void GetTopupReward(int _gemsReward, int _coinsReward, string _charIDReward, int _charFrameReward)
        {
            if (CurrentCardReward == null)
                CurrentCardReward = new List<CardRewardData>();
            CurrentCardReward.Clear();

            CurrentCoinsReward = _coinsReward;
            CurrentGemsReward = _gemsReward;

            // Checked before AddCard so the flag reflects ownership from before this reward.
            bool NewCardReward = !Data.SaveData.HasCard(_charIDReward);

            int startingStock = 0;
            int additionStock = 0;

            //Store character (passive character) stock before adding new stock
            if (!NewCardReward)
            {
                // Stock is read before the add so the difference is what this reward added. For
                // example, 3 before and 5 after gives AdditionalStock 2; a new card starts from 0
                // and reports its full stock.
                startingStock += (int)Data.SaveData.GetCard(_charIDReward).CardStock.DisplayLong;
            }

            //Add new stock and get the new card data
            var NewCard = Data.SaveData.AddCard(_charIDReward, CardType.Character, _charFrameReward);
            additionStock += (int)NewCard.CardStock.DisplayLong;

            //character (passive character) stock after adding new stock and difference of stock (new stock - old stock)
            CardRewardData _newItem = new CardRewardData();
            _newItem.CardData = NewCard;
            _newItem.NewCard = NewCardReward;
            _newItem.AdditionalStock = additionStock - startingStock;
            CurrentCardReward.Add(_newItem);

            OpenPanel();
        }

        #region Function
        void OpenPanel()
        {
            UI.OpenPanel(Background, Container, 1f)
                .OnStart(() => {
                    // Uses the ChestReward window position while this panel is up; ClosePanel
                    // switches it to Shop.
                    State.UIWindowPosition = UIWindowPosition.ChestReward;
                    NextButtonCanvas.alpha = 0;
                    // Everything is hidden first, then one slot is shown per reward. With the
                    // single card GetTopupReward adds, only slot 0 appears.
                    for (int i = 0; i < CardRewardsPosition.Length; i++)
                    {
                        CardRewardsPosition[i].gameObject.SetActive(false);
                        CardRewards[i].gameObject.SetActive(false);
                    }

                    for (int i = 0; i < CurrentCardReward.Count; i++)
                    {
                        CardRewardsPosition[i].gameObject.SetActive(true);
                    }

                    CoinsContainer.alpha = 0;
                    GemsContainer.alpha = 0;

                    // Counters start at "0" so the scramble tweens later have something to change
                    // from.
                    CoinsText.text = "0";
                    GemsText.text = "0";
                })
                    .OnMiddle(() =>
                    {

                    })
                        .OnComplete(() => {
                            PlaceTheReward();
                        })
                            .Start();
        }
        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() => {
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
        #endregion
        #region Reward Spawn
        void PlaceTheReward()
        {
            Sound.PlayVictorySound();
            StartCoroutine(PlaceReward());
        }

        IEnumerator PlaceReward()
        {
            yield return null;

            // Each card's timeline: 0.8 s to pop to ShowPosition at 1.2 scale, held until 1.8 s,
            // then 0.5 s into its slot, and the next card starts 0.5 s after that.
            for (int i = 0; i < CurrentCardReward.Count; i++)
            {
                CardRewards[i].Initialize(CurrentCardReward[i]);

                //Pop up the character
                CardRewards[i].transform.position = PopPosition.position;
                CardRewards[i].transform.localScale = Vector3.zero;

                CardRewards[i].gameObject.SetActive(true);
                CardRewards[i].transform.DOMove(ShowPosition.position, 0.8f).SetEase(Ease.InOutBack);

                Sound.PlayUpgradeSound();
                CardRewards[i].transform.DOScale(1.2f, 0.8f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                });

                //Move the item to its reward slot.
                yield return PlaceRewardFirstWait;

                CardRewards[i].transform.DOMove(CardRewardsPosition[i].position, 0.5f).SetEase(Ease.InBack);
                CardRewards[i].transform.DOScale(1, 0.5f);

                yield return PlaceRewardSecondWait;
            }

            CoinsContainer.DOFade(1, 0.5f);
            yield return PlaceRewardSecondWait;
            // Coins and gems reach the inventory only here, partway through the animation, while
            // the card was already added in GetTopupReward.
            Inventory.AddCoins(CurrentCoinsReward, false);
            Sound.PlayTextChangeSound();
            CoinsText.DOText(CurrentCoinsReward.ToString(), 0.7f, richTextEnabled: false, scrambleMode: ScrambleMode.All);
            yield return PlaceRewardThirdWait;

            GemsContainer.DOFade(1, 0.5f);
            yield return PlaceRewardSecondWait;
            Inventory.AddGems(CurrentGemsReward, false);
            Sound.PlayTextChangeSound();
            GemsText.DOText(CurrentGemsReward.ToString(), 0.7f, richTextEnabled: false, scrambleMode: ScrambleMode.All);
            yield return PlaceRewardThirdWait;

            // With one card, the save happens about 4.7 s after the open completes: 2.3 s for the
            // card plus 0.5 + 0.7 + 0.5 + 0.7 s for the counters.
            Data.SaveGameData();

            NextButtonCanvas.DOFade(1, 0.5f);
        }

        void Next()
        {
            // Hides only the background and does not call ClosePanel, so the window position set
            // in OpenPanel is left as is.
            Background.gameObject.SetActive(false);
        }
        #endregion
    }
}
