/*
 * Runs the result screen at the end of a challenge battle. PlayerWin builds a fixed reward of 8000
 * coins, no experience and one spell card, and OpenPanel then resets the counters and reward slots
 * and starts the PlaceReward coroutine. That coroutine flies each card in, reveals the coin and
 * experience numbers and finally fades in the Next button. Next fades in a loading overlay that
 * shows a new random tip every 2.5 seconds and loads the UI scene after timer seconds. The win and
 * lose panel methods and the two scene buttons wired in Start form a separate way out.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Quanenex
{
	public class ChallangeBattleWinUI : BaseClass
	{

		[Header ("Panel")]
		public Image Background;
		public CanvasGroup Container;
        public int CurrentTipsIndex = -1;

        [Header ("Position")]
		public RectTransform PopPosition;
		public RectTransform ShowPosition;
        public RectTransform[] CardRewardsPosition;
        [Header ("UI")]
        public Button NextButton;
		public CanvasGroup NextButtonCanvas;
		public CanvasGroup CoinsRewardCanvas;
		public Text CoinsReward;
		public CanvasGroup ExperienceRewardCanvas;
		public Text ExperienceReward;
        public CharacterCardRewardUIItem[] CardRewards;
        private List<CardRewardData> CurrentCardReward = new List<CardRewardData> ();

		public CanvasGroup LoadingCanvas;
		public Text TipsText;
		public float timer;
		[TextArea (0, 160)]
		public string[] TipsList;
        private int CurrentCoinsReward;
        private int CurrentExperienceReward;
        public GameObject winPanels, losePanels, buttonPanel;
        public Button backToHome, resetBattle;

        /// <summary>
        /// These waits are cached and reused on every PlaceReward run instead of creating a new one
        /// for each yield.
        /// </summary>
        private readonly WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds (1.8f);
		private readonly WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds (0.5f);
		private readonly WaitForSeconds PlaceRewardThirdWait = new WaitForSeconds (0.7f);

        public void ResetToMenu()
        {
            SceneManager.LoadScene("UI");
        }

        public void ResetToBattle()
        {
            // Loads the scene at build index 0, not a scene by name.
            SceneManager.LoadScene(0);
        }

        public void selamatKamuMenang() {
            winPanels.SetActive(true);
            buttonPanel.SetActive(true);
        }

        public void maafKamuKurangBeruntung()
        {
            losePanels.SetActive(true);
            buttonPanel.SetActive(true);
        }

		public void Start ()
		{
			NextButton.onClick.AddListener (Next);
            backToHome.onClick.AddListener(ResetToMenu);
            resetBattle.onClick.AddListener(ResetToBattle);
		}

		public void PlayerWin ()
		{
            if (CurrentCardReward == null)
				CurrentCardReward =new List<CardRewardData>();

			CurrentCardReward.Clear ();
            
            CurrentExperienceReward = 0;
            CurrentCoinsReward = 8000;

            // Builds a single spell card reward with a fixed ID, marked as new, with zero stock
            // and AdditionalStock 1.
            CardData cardData = new CardData();
            cardData.CardID = "Tanah";
            cardData.CardType = CardType.Spell;
            cardData.CardStock = new Currency(0);
            CardRewardData rewardData = new CardRewardData();
            rewardData.CardData = cardData;
            rewardData.NewCard = true;
            rewardData.AdditionalStock = 1;
            CurrentCardReward.Add(rewardData);

            OpenPanel ();
		}


		private void OpenPanel ()
		{
			Background.gameObject.SetActive (true);

			NextButtonCanvas.alpha = 0f;
			CoinsRewardCanvas.alpha = 0f;
			ExperienceRewardCanvas.alpha = 0f;
			CoinsReward.text = "0";
			ExperienceReward.text = "0";

			// The loop runs over CardRewardsPosition's length, so CardRewards needs at least as
			// many elements. Every slot is hidden first, and then only as many slots as there are
			// rewards are shown again.
			for (int i = 0; i < CardRewardsPosition.Length; i++)
			{
				CardRewardsPosition [i].gameObject.SetActive (false);
				CardRewards [i].gameObject.SetActive (false);
			}

			for (int i = 0; i < CurrentCardReward.Count; i++)
			{

				CardRewardsPosition [i].gameObject.SetActive (true);
			}

			PlaceTheReward ();
		}

		private void PlaceTheReward ()
		{
			StartCoroutine (PlaceReward ());
		}

		private IEnumerator PlaceReward ()
		{
			// Waits one frame before any animation starts, after OpenPanel has activated the
			// slots.
			yield return null;
			for (int i = 0; i < CurrentCardReward.Count; i++)
			{
                CardRewards[i].InitializeInTutorial (CurrentCardReward [i]);

				CardRewards [i].transform.position = PopPosition.position;
				CardRewards [i].transform.localScale = Vector3.zero;
				CardRewards [i].gameObject.SetActive (true);

				CardRewards [i].transform
					.DOMove (ShowPosition.position, .8f)
					.SetEase (Ease.InOutBack);

                Sound.PlayUpgradeSound();

                CardRewards [i].transform
					.DOScale (1.2f, .8f)
					.SetEase (Ease.OutBack)
					.OnComplete (() =>
					{
                    });

                // Each card spends 1.8 s at the show point and 0.5 s settling into its slot. With
                // one card that is 2.3 s, and after the three 0.5 s waits below the Next button
                // starts fading in about 3.8 s after the coroutine begins.
                yield return PlaceRewardFirstWait;

				CardRewards [i].transform
					.DOMove (CardRewardsPosition [i].position, .5f)
					.SetEase (Ease.InBack);
				CardRewards [i].transform
					.DOScale (1, .5f);

				yield return PlaceRewardSecondWait;
			}

			CoinsRewardCanvas.DOFade (1f, 0.5f);

			yield return PlaceRewardSecondWait;

            Sound.PlayTextChangeSound();
			// DOText replaces the 0 set in OpenPanel with the final value over half a second,
			// scrambling all characters during the change.
			CoinsReward.DOText (CurrentCoinsReward.ToString (), 0.5f, false, ScrambleMode.All);
            ExperienceRewardCanvas.DOFade (1f, 0.5f);

            yield return PlaceRewardSecondWait;

            Sound.PlayTextChangeSound();
			Sound.PlayTextChangeSound();
			ExperienceReward.DOText (CurrentExperienceReward.ToString (), 0.5f, false, ScrambleMode.All);

            yield return PlaceRewardSecondWait;

            NextButtonCanvas.DOFade (1f, 0.4f);

		}

		private void Next ()
		{
			LoadingCanvas.alpha = 0f;
			LoadingCanvas.gameObject.SetActive (true);
			// Tips and scene loading start only once the overlay is fully opaque.
			LoadingCanvas.DOFade (1f, 0.5f)
				.OnComplete (() =>
				{
					SetRandomTips ();
					// InvokeRepeating finds the method by this string, so renaming SetRandomTips
					// would stop the cycling without a compile error.
					InvokeRepeating ("SetRandomTips", 2.5f, 2.5f);
					StartCoroutine (StartLoadingGameplay ());
				});
		}

		private void SetRandomTips ()
		{
			int rand = GenerateRandomTipsIndex ();
			// The index is stored so the next pick can avoid repeating it. The starting value of
			// -1 means the first pick is never rejected, and TipsList must hold at least one tip.
			CurrentTipsIndex = rand;
			TipsText.text = TipsList [rand];
		}

		/// <summary>
		/// Picks a tip index different from the current one when more than one tip exists; with one
		/// tip the same index is allowed to avoid endless recursion.
		/// </summary>
		private int GenerateRandomTipsIndex ()
		{
			int rand = UnityEngine.Random.Range (0, TipsList.Length);
			if (CurrentTipsIndex == rand && TipsList.Length > 1)
				return GenerateRandomTipsIndex ();
			else
				return rand;
		}

		private IEnumerator StartLoadingGameplay ()
		{
			// Waits timer seconds regardless of anything else, then loads the UI scene by name.
			yield return new WaitForSeconds (timer);
            SceneManager.LoadScene("UI");
        }
	}
}
