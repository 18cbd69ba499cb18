using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Quanenex
{
    /// <summary>
    /// Win screen of the tutorial battle, the twin of ChallangeBattleWinUI: shows the cards and
    /// coins the new save starts with, then a loading panel with rotating tips before the "UI"
    /// scene loads.
    /// </summary>
    public class TutorialBattleWinUI : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        /// <summary>
        /// Starts at -1 so the first tip pick can never match it and is never retried.
        /// </summary>
        public int CurrentTipsIndex = -1;

        [Header("Position")]
        public RectTransform PopPosition;
        public RectTransform ShowPosition;
        /// <summary>
        /// Indexed in step with CardRewards, and needs a slot for every card the new save holds.
        /// </summary>
        public RectTransform[] CardRewardsPosition;

        [Header("UI")]
        public Button NextButton;
        public CanvasGroup NextButtonCanvas;
        public CanvasGroup CoinsRewardCanvas;
        public Text CoinsReward;
        public CanvasGroup ExperienceRewardCanvas;
        public Text ExperienceReward;
        public CharacterCardRewardUIItem[] CardRewards;
        private List<CardRewardData> CurrentCardReward = new List<CardRewardData>();

        public CanvasGroup LoadingCanvas;
        public Text TipsText;
        public float timer;
        [TextArea(0, 160)]
        public string[] TipsList;
        private int CurrentCoinsReward;
        private int CurrentExperienceReward;

        private readonly WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds(1.8f);
        private readonly WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds(0.5f);

        public void Start()
        {
            NextButton.onClick.AddListener(Next);
        }

        /// <summary>
        /// The tutorial hands over what the new save already holds: its cards and its coins, with
        /// no experience. Nothing is added to the save here.
        /// </summary>
        public void PlayerWin()
        {
            // Cleared before filling so a second call does not stack the rewards.
            CurrentCardReward.Clear();

            CurrentExperienceReward = 0;
            CurrentCoinsReward = (int)Data.SaveData.Coins.DisplayLong;

            for (int i = 0; i < Data.SaveData.CardInventory.Count; i++)
            {
                CardRewardData _reward = new CardRewardData();
                _reward.CardData = Data.SaveData.CardInventory[i];
                _reward.NewCard = true;
                _reward.AdditionalStock = (int)Data.SaveData.CardInventory[i].CardStock.DisplayLong;
                CurrentCardReward.Add(_reward);
            }

            OpenPanel();
        }

        private void OpenPanel()
        {
            Background.gameObject.SetActive(true);

            NextButtonCanvas.alpha = 0f;
            CoinsRewardCanvas.alpha = 0f;
            ExperienceRewardCanvas.alpha = 0f;
            CoinsReward.text = "0";
            ExperienceReward.text = "0";

            for (int i = 0; i < CardRewardsPosition.Length; i++)
            {
                CardRewardsPosition[i].gameObject.SetActive(false);
                CardRewards[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < CurrentCardReward.Count; i++)
            {
                CardRewardsPosition[i].gameObject.SetActive(true);
            }

            StartCoroutine(PlaceReward());
        }

        private IEnumerator PlaceReward()
        {
            // Waits one frame so the slots just activated have valid positions before cards tween
            // toward them.
            yield return null;
            for (int i = 0; i < CurrentCardReward.Count; i++)
            {
                CardRewards[i].InitializeInTutorial(CurrentCardReward[i]);

                CardRewards[i].transform.position = PopPosition.position;
                CardRewards[i].transform.localScale = Vector3.zero;
                CardRewards[i].gameObject.SetActive(true);

                // Each card pops to ShowPosition at 1.2 scale, holds, then settles into its slot.
                CardRewards[i].transform
                    .DOMove(ShowPosition.position, .8f)
                    .SetEase(Ease.InOutBack);

                Sound.PlayUpgradeSound();

                CardRewards[i].transform
                    .DOScale(1.2f, .8f)
                    .SetEase(Ease.OutBack);

                yield return PlaceRewardFirstWait;

                CardRewards[i].transform
                    .DOMove(CardRewardsPosition[i].position, .5f)
                    .SetEase(Ease.InBack);
                CardRewards[i].transform
                    .DOScale(1, .5f);

                yield return PlaceRewardSecondWait;
            }

            CoinsRewardCanvas.DOFade(1f, 0.5f);

            yield return PlaceRewardSecondWait;

            Sound.PlayTextChangeSound();
            CoinsReward.DOText(CurrentCoinsReward.ToString(), 0.5f, false, ScrambleMode.All);
            ExperienceRewardCanvas.DOFade(1f, 0.5f);

            yield return PlaceRewardSecondWait;

            Sound.PlayTextChangeSound();
            ExperienceReward.DOText(CurrentExperienceReward.ToString(), 0.5f, false, ScrambleMode.All);

            yield return PlaceRewardSecondWait;

            // The Next button fades in last, once every reward has been shown.
            NextButtonCanvas.DOFade(1f, 0.4f);
        }

        private void Next()
        {
            LoadingCanvas.alpha = 0f;
            LoadingCanvas.gameObject.SetActive(true);
            // Tips and scene loading start only after the loading panel is fully opaque.
            LoadingCanvas.DOFade(1f, 0.5f)
                .OnComplete(() =>
                {
                    SetRandomTips();
                    // Called by name, so renaming SetRandomTips stops the repeating tip change.
                    InvokeRepeating("SetRandomTips", 2.5f, 2.5f);
                    StartCoroutine(StartLoadingGameplay());
                });
        }

        private void SetRandomTips()
        {
            int rand = GenerateRandomTipsIndex();
            CurrentTipsIndex = rand;
            TipsText.text = TipsList[rand];
        }

        /// <summary>
        /// Picks a tip different from the current one when more than one tip exists.
        /// </summary>
        private int GenerateRandomTipsIndex()
        {
            int rand = UnityEngine.Random.Range(0, TipsList.Length);
            if (CurrentTipsIndex == rand && TipsList.Length > 1)
                return GenerateRandomTipsIndex();
            else
                return rand;
        }

        private IEnumerator StartLoadingGameplay()
        {
            yield return new WaitForSeconds(timer);
            SceneManager.LoadScene("UI");
        }
    }
}
