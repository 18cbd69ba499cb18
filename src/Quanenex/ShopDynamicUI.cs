using UnityEngine;
using DG.Tweening;
#if UNITY_ANDROID || UNITY_IOS
    using UnityEngine.Analytics;
#endif
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
