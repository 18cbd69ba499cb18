/*
 * Shows the level-up reward panel. OpenPanel hides the gain labels and fades in the pre-level-up
 * values. It then calls RefreshUI, which plays a chain of tweens: the level number bumps, then the
 * health, gem and coin gains pop in one after another, and each total counts up with a sound. Each
 * step starts only in the previous tween's OnComplete, so the steps run strictly in order.
 * AnimationCompleted is cleared on open and set at the end of the chain, and it gates Continue so
 * the panel cannot be closed mid-sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex
{
    public class LevelUpUI : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("UI")]
        public Text LevelText;
        public Text HealthText;
        public Text AdditionalHealthText;
        public Text GemsText;
        public Text AdditionalGemsText;
        public Text CoinsText;
        public Text AdditionalCoinsText;
        public Button ContinueButton;
        public GameObject TapToContinue;

        /// <summary>
        /// False from OpenPanel until the last count-up finishes; Continue ignores taps while it is
        /// false.
        /// </summary>
        private bool AnimationCompleted = false;
        /// <summary>
        /// Gain labels are scaled to this so they stay invisible until their own step pops them in
        /// to full size.
        /// </summary>
        private Vector3 ZeroScale = new Vector3(0, 0, 0);

        void Start()
        {
            ContinueButton.onClick.AddListener(Continue);
        }
        public void OpenPanel(int _currentHealth, int _additionalHealth, int _currentGems, int _additionalGems, int _currentCoins, int _additionalCoins, int _currentLevel)
        {
            TapToContinue.SetActive(false);
            AnimationCompleted = false;
            AdditionalHealthText.transform.localScale = ZeroScale;
            AdditionalGemsText.transform.localScale = ZeroScale;
            AdditionalCoinsText.transform.localScale = ZeroScale;
            // The starting values are written in OnStart, so the panel shows the old numbers as it
            // appears; the reward animation waits for the fade to complete.
            UI.OpenPanel(Background, Container, 0.8f).OnStart(() =>
            {
                LevelText.text = "Level " + _currentLevel;
                HealthText.text = _currentHealth.ToString();
                GemsText.text = _currentGems.ToString();
                CoinsText.text = _currentCoins.ToString();
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {
                RefreshUI(_currentHealth, _additionalHealth, _currentGems, _additionalGems, _currentCoins, _additionalCoins, _currentLevel);
            }).Start();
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
        /// <summary>
        /// Shows _currentLevel + 1, so callers pass the level before the gain: for example 4 shows
        /// "Level 4" and then "Level 5" at the peak of the scale bump.
        /// </summary>
        public void RefreshUI(int _currentHealth, int _additionalHealth, int _currentGems, int _additionalGems, int _currentCoins, int _additionalCoins, int _currentLevel)
        {
            LevelText.transform.DOScale(1.3f, 0.3f).SetEase(Ease.InOutBack)
            .OnComplete(() =>
            {
                LevelText.text = "Level " + (_currentLevel + 1);
                LevelText.transform.DOScale(1f, 0.3f).SetEase(Ease.InOutBack);

                AdditionalHealthText.text = "+" + _additionalHealth.ToString();
                AdditionalHealthText.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    // Totals are summed into the captured parameter only for display; for example
                    // health 100 with +20 animates the label to "120". Nothing outside this panel
                    // is updated.
                    _currentHealth += _additionalHealth;
                    Sound.PlayTextChangeSound();
                    HealthText.DOText(_currentHealth.ToString(), 0.3f).OnComplete(() =>
                    {
                        AdditionalGemsText.text = "+" + _additionalGems.ToString();
                        AdditionalGemsText.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack)
                        .OnComplete(() =>
                        {
                            _currentGems += _additionalGems;
                            Sound.PlayTextChangeSound();
                            GemsText.DOText(_currentGems.ToString(), 0.3f).OnComplete(() =>
                            {
                                AdditionalCoinsText.text = "+" + _additionalCoins.ToString();
                                AdditionalCoinsText.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack)
                                .OnComplete(() =>
                                {
                                    _currentCoins += _additionalCoins;
                                    Sound.PlayTextChangeSound();
                                    CoinsText.DOText(_currentCoins.ToString(), 0.3f).OnComplete(() =>
                                    {
                                        // Only here, after the coin count-up ends, does the prompt
                                        // appear and Continue start to work.
                                        TapToContinue.SetActive(true);
                                        AnimationCompleted = true;
                                    });
                                });
                            });
                        });
                    });
                });
            });
        }
        public void Continue()
        {
            // Taps made before the sequence ends are dropped, not queued.
            if (!AnimationCompleted) { return; }
            Sound.PlayClickSound();
            ClosePanel();
        }
    }
}
