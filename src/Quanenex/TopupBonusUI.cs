using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// The top-up bonus popup. StarterpackUI waits while it is showing.
    /// </summary>
    public class TopupBonusUI : BaseClass
    {
        #region Field
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;
        #endregion

        #region Function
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
