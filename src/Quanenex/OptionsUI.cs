/*
 * Runs the options panel. Start wires each button to its handler. OpenPanel fades the settings
 * window in, closes other tabs and records Setting as the current window. A nested credits panel
 * fades in but closes instantly. The sound toggles and the game-service button hand off to Sound
 * and UI.GameServiceUI, each after a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

namespace Quanenex
{
    public class OptionsUI : BaseClass
    {
        [Header("Panels")]
        public Image Background;
        public CanvasGroup Container;
        public Image BackgroundCredit;
        public CanvasGroup ContainerCredit;

        [Header("UI")]
        public Button CreditButton;
        public Button FacebookButton;
        public Button GameServiceButton;
        public Button SFXToggleButton;
        public Button BGMToggleButton;
        public Button CloseCreditButton;

        public List<Image> BGMImages;
        public List<Image> SFXImages;

        // Start is called before the first frame update
        void Start()
        {
            CreditButton.onClick.AddListener(OpenCredit);
            CloseCreditButton.onClick.AddListener(CloseCredit);
            FacebookButton.onClick.AddListener(Facebook);
            GameServiceButton.onClick.AddListener(OpenGameservice);
            SFXToggleButton.onClick.AddListener(ToggleSFX);
            BGMToggleButton.onClick.AddListener(ToggleBGM);
        }

        public void OpenPanel()
        {
            // Reopening while settings is already the current, visible window does nothing, so the
            // fade and click sound do not replay.
            if (State.UIWindowPosition == UIWindowPosition.Setting && Background.gameObject.activeInHierarchy)
            {
                return;
            }
            UI.OpenPanel(Background, Container, 1f).OnStart(() =>
            {
                Sound.PlayClickSound();
                // Other tabs close at fade start, and the window position set here is what the
                // guard above checks on the next open.
                UI.CloseAllTab();

                State.UIWindowPosition = UIWindowPosition.Setting;
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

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
        /// Hides the panel at once with no tween, zeroing the container's alpha as well as
        /// deactivating the background.
        /// </summary>
        public void QuickClosePanel()
        {
            Container.alpha = 0f;
            Background.gameObject.SetActive(false);
        }

        public void OpenCredit()
        {
            UI.OpenPanel(BackgroundCredit, ContainerCredit, 1f).OnStart(() =>
            {
                Sound.PlayClickSound();
            }).OnMiddle(() =>
            {

            }).OnComplete(() =>
            {

            }).Start();
        }
        /// <summary>
        /// Deactivates the credits background directly, with no fade or sound; ContainerCredit's
        /// alpha is left as it is.
        /// </summary>
        public void CloseCredit()
        {

            BackgroundCredit.gameObject.SetActive(false);
        }

        public void Facebook()
        {
            Sound.PlayClickSound();
        }

        public void OpenGameservice()
        {
            Sound.PlayClickSound();
            UI.GameServiceUI.OpenPanel();
        }

        public void ToggleSFX()
        {
            Sound.PlayClickSound();
            Sound.ToggleSFX();
        }
        public void ToggleBGM()
        {
            Sound.PlayClickSound();
            Sound.ToggleBGM();
        }
    }
}
