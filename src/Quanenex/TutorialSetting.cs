/*
 * Declares serializable holders that list tutorial images, sprites, canvases, raycasters and
 * method targets in the inspector. Fields marked HideInInspector stay serialized but hidden, so
 * per-item values such as originalLayer or an added Canvas travel with each item.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Quanenex
{
    [Serializable]
    public class TutorialImageItem
    {
        public Image theImage;
        [HideInInspector]
        public Canvas theAddedCanvas;
        [HideInInspector]
        public GraphicRaycaster theAddedRaycaster;
    }

    [Serializable]
    public class TutorialSpriteItem
    {
        public SpriteRenderer theSprite;
        [HideInInspector]
        public string originalLayer;
    }

   /// <summary>
   /// This item has only the hidden originalLayer, so it shows no editable fields in the inspector.
   /// </summary>
   [Serializable]
    public class TutorialbuildingItem
    {
        [HideInInspector]
        public string originalLayer;
    }

    [Serializable]
    public class TutorialCanvasItem
    {
        public Canvas theCanvas;
    }

    [Serializable]
    public class TutorialRaycasterItem
    {
        public GraphicRaycaster theRaycaster;
    }

    /// <summary>
    /// Names a method to call on TargetObject by string.
    /// </summary>
    [Serializable]
    public class MethodInGroup
    {
        public GameObject TargetObject;
        public string MethodToCall;
    }
}
