/*
 * Serializable pairing of an ID with the placed-menu card items grouped under it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Quanenex
{
    [System.Serializable]
    public class InventoryUIPlacedMenuList
    {
        public string ID;
        public List<PlacedMenuCardUIItem> Cards;
    }
}
