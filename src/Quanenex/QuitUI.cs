/*
 * A quit confirmation panel. Start wires Cancel to close the panel with its animation and Quit to
 * play a click, save the game and exit the application. OpenPanel plays a click and runs the
 * shared open animation from UI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

namespace Quanenex
{
    public class QuitUI : BaseClass
    {
        [Header("Panels")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Button")]
        public Button QuitButton;
        public Button CancelButton;

        private void Start()
        {
            CancelButton.onClick.AddListener(ClosePanel);
            QuitButton.onClick.AddListener(ExitGame);
        }

        public void OpenPanel()
        {
            Sound.PlayClickSound();
            UI.OpenPanel(Background, Container, 1)
                .OnStart(() =>
                {

                })
                .OnMiddle(() =>
                {

                })
                .OnComplete(() =>
                {

                })
                .Start();
        }

        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() =>
                {

                })
                .OnMiddle(() =>
                {

                })
                .OnComplete(() =>
                {

                })
                .Start();
        }

        /// <summary>
        /// Saves before quitting so progress is kept.
        /// </summary>
        void ExitGame()
        {
            Sound.PlayClickSound();
            Data.SaveGameData();
            // Application.Quit has no effect in the Unity Editor, so there the save still happens
            // but the game keeps running.
            Application.Quit();
        }
    }
}
