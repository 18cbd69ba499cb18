using DG.Tweening;
using Facebook.Unity;
using System;
using UnityEngine.Networking;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
#if UNITY_ANDROID || UNITY_IOS
using UnityEngine.Analytics;
#endif

namespace Quanenex
{
    [Serializable]
    public class ChestPopupFrame
    {
        public GameObject Parent;
        public Text FrameAmount;
        public Text FrameType;

    }

    [Serializable]
    public class ChestPopup
    {
        public Image Background;
        public CanvasGroup Container;

        public Text ChestType;
        public Image ChestImage;

        public ChestPopupFrame FirstFrame;
        public ChestPopupFrame SecondFrame;
        public ChestPopupFrame ThirdFrame;

        public Text CoinsAmount;
        public Text GemsAmount;
        public Button BuyButton;
        public Button CloseButton;
    }

    [Serializable]
    public class CoinsPopup
    {
        public Image Background;
        public CanvasGroup Container;

        public Image CoinsImage;

        public Text CoinsAmount;
        public Text GemsAmount;

        public Button BuyButton;
        public Button CloseButton;
    }

    [Serializable]
    public class GemsPopup
    {
        public Image Background;
        public CanvasGroup Container;

        public Button BuyButton;
        public Button CloseButton;
    }
}
