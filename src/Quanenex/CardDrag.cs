using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// The card picture that follows the pointer while a card is dragged in the inventory. It
    /// carries the dragged card until a party slot or the drop receiver takes it.
    /// </summary>
    public class CardDrag : BaseClass
    {
        [Header("UI")]
        public Image CardIcon;
        public CanvasGroup CardCanvas;

        [HideInInspector] public CardData CardData;

        /// <summary>
        /// Set by the drop target, read by the drag source's OnEndDrag to tell whether the drop
        /// landed.
        /// </summary>
        [HideInInspector] public bool DroppedAtReceiver;
    }
}
