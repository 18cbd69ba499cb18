using UnityEngine;
using DG.Tweening;
using UI;
#if UNITY_ANDROID || UNITY_IOS
    using UnityEngine.Analytics;
#endif
using UnityEngine.SceneManagement;
using Data;
using UnityEngine.UI;
using Prosperous;

namespace Quanenex
{
    public class ShopDynamicUI : BaseClass
    {
        public Button ShopSpecial;
        public Image SpecialBanner;

        void Start()
        {

        }
    }
}
