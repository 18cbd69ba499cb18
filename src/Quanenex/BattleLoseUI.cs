/*
 * Lose screen shown after a battle. Start wires four buttons, and each handler follows the same
 * order: close all tabs, hide this panel's background at once, open a destination screen (fight
 * again with the current stage, inventory, arena or chapter), then open the rate-review popup.
 * OpenPanel shows the panel instantly, allows UI camera panning and initializes chapter stages;
 * ClosePanel runs the shared UI close sequence with empty callbacks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex {
    public class BattleLoseUI : BaseClass {

        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("UI")]
        public Button RematchButton;
        public Button InventoryButton;
        public Button ArenaButton;
        public Button ContinueButton;

        void Start() {
            RematchButton.onClick.AddListener(Rematch);
            InventoryButton.onClick.AddListener(OpenInventory);
            ArenaButton.onClick.AddListener(OpenArena);
            ContinueButton.onClick.AddListener(Continue);
        }

        public void OpenPanel() {
            Background.gameObject.SetActive(true);
            // Alpha is set directly rather than tweened, so the panel appears fully visible in the
            // same frame.
            Container.alpha = 1;
            UICamera.AllowPan = true;

            UI.Chapter.InitializeStages();
        }

        public void ClosePanel() {
            UI.ClosePanel(Background, Container)
                .OnStart(() => {
                })
                .OnMiddle(() => {
                })
                .OnComplete(() => {
                })
                .Start();
        }

        public void QuickClosePanel() {
            // Only the background object is deactivated; the container's alpha is left as it is.
            Background.gameObject.SetActive(false);
        }

        private void Rematch() {
            UI.CloseAllTab();
            QuickClosePanel();
            // Reopens the fight panel with the stage that was just lost.
            UI.FightUI.OpenPanel(Battle.CurrentStageData);
            UI.RateReviewUI.OpenPopup();
        }

        private void OpenInventory() {
            UI.CloseAllTab();
            QuickClosePanel();
            UI.InventoryUI.OpenPanel();
            UI.RateReviewUI.OpenPopup();
        }

        private void OpenArena() {
            UI.CloseAllTab();
            QuickClosePanel();
            UI.PVPUI.OpenPanel();
            UI.RateReviewUI.OpenPopup();
        }

        private void Continue() {
            UI.CloseAllTab();
            QuickClosePanel();
            UI.Chapter.OpenPanel();
            UI.RateReviewUI.OpenPopup();
        }
    }
}
