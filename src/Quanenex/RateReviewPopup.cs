using System;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// Asks the player to rate the game after a battle. Its state is kept in the save's
    /// RateReview fields.
    /// </summary>
    public class RateReviewPopup : BaseClass
    {
        #region Field
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;
        #endregion

        #region Function
        /// <summary>
        /// Called at every battle end. Never opens once the player has rated or chose not to see
        /// it again; otherwise the counter counts the calls down and the popup opens when it
        /// reaches zero, at most once per calendar day. LoadData sets the counter back to 2 at every
        /// start, so the second battle end of a session is the first that can open it.
        /// </summary>
        public void OpenPopup()
        {
            if (Data.SaveData.RateReviewOpened || Data.SaveData.RateReviewDontDisplayAgain)
            {
                return;
            }

            Data.SaveData.RateReviewCounter--;
            if (Data.SaveData.RateReviewCounter > 0)
            {
                return;
            }

            // Compares dates only, so any time the next day qualifies.
            if (DateTime.Now.Date <= Data.SaveData.RateReviewLastOpenTime.Date)
            {
                return;
            }

            Data.SaveData.RateReviewLastOpenTime = DateTime.Now;
            Data.SaveGameData();

            UI.OpenPanel(Background, Container, 0.8f).OnStart(() =>
            {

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
        #endregion
    }
}
