/*
 * Offers a starter pack at most once per calendar day, and only while doneStarterPack is false,
 * the last tutorial ID is "Launch Spell" and the device has network access. If the top-up bonus or
 * chest reward panel is open, a coroutine waits for them before opening. Opening stamps the
 * current time into the save data and saves it, which is what the daily check compares against.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using DG.Tweening;

namespace Quanenex
{
    public class StarterpackUI : BaseClass
    {
        #region Field
        [Header("UI")]
        public Image Background;
        public CanvasGroup Container;
        public Button BuyButton;
        public Text hargaText;
        #endregion
        #region Property
        #endregion
    #region Function
        public void CallMe()
        {
            // AddListener adds one more handler on each call, so each extra CallMe registers
            // buyStarterPack again.
            BuyButton.onClick.AddListener(InApp.buyStarterPack);
            OpenStarterPackPanel();
        }
        public void OpenStarterPackPanel()
        {
            if (Data.SaveData.doneStarterPack)
                return;

            if(Data.SaveData.Tutorial.LastTutorialID != "Launch Spell")
                return;

            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;

            // Only dates are compared. A stamp at 23:59 yesterday still lets the panel open at
            // 00:01 today, but not a second time today.
            if (System.DateTime.Now.Date > Data.SaveData.LastStarterPackActive.Date)
            {
                if (UI.TopupBonusUI.Background.gameObject.activeInHierarchy || UI.ChestReward.Background.gameObject.activeInHierarchy)
                {
                    StartCoroutine(delayOpen());
                }
                else
                {
                    OpenPanel();
                }
            }
        }
        IEnumerator delayOpen()
        {
            // Waits for the chest panel, pauses one second, then waits for the top-up panel. The
            // chest panel is not checked again after the pause.
            while(UI.ChestReward.Background.gameObject.activeInHierarchy)
            {
                yield return null;
            }
            yield return new WaitForSeconds(1);
            while (UI.TopupBonusUI.Background.gameObject.activeInHierarchy)
            {
                yield return null;
            }
            OpenPanel();
        }

        public void OpenPanel()
        {
            // The stamp is saved before the open animation, so the offer counts as shown for today
            // even if the player closes it at once.
            Data.SaveData.LastStarterPackActive = System.DateTime.Now;
            Data.SaveGameData();
            UI.OpenPanel(Background, Container, 0.8f)
                .OnStart(() => { })
                    .OnMiddle(() => { })
                        .OnComplete(() => { })
                            .Start();
        }
        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() => { })
                    .OnMiddle(() => { })
                        .OnComplete(() => { })
                            .Start();
        }

        /// <summary>
        /// Hides immediately, skipping the close animation.
        /// </summary>
        public void QuickClosePanel()
        {
            Container.alpha = 0;
            Background.gameObject.SetActive(false);
        }
        #endregion
    }
}
