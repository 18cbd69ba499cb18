/*
 * Asks for a player name, stores it as the PVP user name, saves the game and closes. The close
 * sequence then shows the Activate Spell tutorial step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class InputNameUI : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;
        [Header("Button")]
        public Button OKButton;
        [Header("Input")]
        public InputField NameInput;

        void Start()
        {
            OKButton.onClick.AddListener(OK);
        }

        public void OpenPanel()
        {
            Sound.PlayClickSound();
            UI.OpenPanel(Background, Container, 0.7f)
            .OnStart(() => { })
            .OnMiddle(() => { })
            .OnComplete(() => { })
            .Start();
        }

        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() => { Sound.PlayCancelSound(); })
                .OnMiddle(() => { })
                .OnComplete(() => { Tutorial.ShowTutorial("Activate Spell", 0); })
                .Start();
        }

        public void OK()
        {
            // Only an exactly empty string is rejected, so a whitespace-only name passes and is
            // saved as typed.
            if (NameInput.text == string.Empty)
            {
                Notif.ShowNotification(Language.GetLocalizedText("nameempty"), 1);
                return;
            }

            Data.SaveData.PVPData.UserName = NameInput.text;
            // The name is saved before ClosePanel starts the close that leads to the tutorial
            // step.
            Data.SaveGameData(true);
            ClosePanel();

        }
    }
}
