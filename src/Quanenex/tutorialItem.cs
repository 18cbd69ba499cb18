/*
 * Serializable settings for one tutorial step: its ID and next ID, the UI to highlight, show or
 * hide, the opening delay, whether finishing moves on and what it saves, and the auto-close and
 * tap-to-finish options.
 */
using UnityEngine.UI;
using UnityEngine;
using System;


namespace Quanenex {
    [System.Serializable]
    public class tutorialItem {
        [Header("Tutorial ID's")]
        public string tutorialID;
        public string nextTutorialID;

        [Header("Referenced Objects")]
        public Image Highlight;
        public RectTransform itemPosition;
        public GameObject[] objectToHide;

        [Header("Options")]
        public float delayToOpen;
        public bool LoadNext;
        public saveType saveState;

        [Header("AutoClose")]
        public bool autoClose;
        public float timer;

        [Header("Tap Screen")]
        public bool tapToNext;

        [Header("Information")]
        public GameObject Info;
    }
}
