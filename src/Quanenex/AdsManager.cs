/*
 * Wraps the VMAXPlugin interstitial ad plugin. DoStart creates and configures the plugin and
 * caches a first ad. ShowTheAds either shows a ready ad or asks for a load. The plugin then
 * reports back through the public callback methods on this object. The id given to ShowTheAds is
 * kept in m_VideoRewardID until onAdEnd passes it to onAdEnds subscribers, so only the most recent
 * request's id is reported. Each end, error or dismissal caches the next ad, and the button
 * methods only choose which id to send.
 */
using System;
using UnityEngine;

namespace Quanenex
{
    public class AdsManager : BaseClass
    {
        public delegate void OnAdEnds(string _id);
        /// <summary>
        /// Raised from onAdEnd with the id stored by the latest ShowTheAds call.
        /// </summary>
        public event OnAdEnds onAdEnds;

        /// <summary>
        /// Stays null if construction in DoStart throws, and ShowTheAds checks for that.
        /// </summary>
        private VMAXPlugin vmaxPlugin;
        private int orientationTypeSelected;

        /// <summary>
        /// Overwritten by every ShowTheAds call that gets past its checks, whether an ad was shown
        /// or a load was requested.
        /// </summary>
        public string m_VideoRewardID;

        public string adSpotId = "YOUR_AD_SPOT_ID";
        public int adRequestCode = 10;

        public void DoStart()
        {
            try
            {
                vmaxPlugin = new VMAXPlugin(adSpotId, VMAXPlugin.UX_INTERSTITIAL);
                vmaxPlugin.setAppOrientation(VMAXPlugin.ORIENTATION_LANDSCAPE);
                vmaxPlugin.setRequestCode(adRequestCode);
                vmaxPlugin.setAdListener();
                // The plugin routes onAdEnd, onAdError and onAdDismissed to the object with this
                // name.
                vmaxPlugin.setCallbackHandlerName(gameObject.name);
                vmaxPlugin.cacheAd();
            }
            catch (Exception ex)
            {
                // Failures are only logged; if the constructor threw, vmaxPlugin stays null and
                // ShowTheAds then does nothing.
                Debug.Log("vmaxPlugin = " + ex.Message);
            }


        }

        void OnDestroy()
        {
            VMAXPlugin.unregisterVmaxAdRewardListener();
        }

        public void ShowTheAds(string _id)
        {
            // Without the plugin (its set-up failed) no ad can show, as offline.
            if (Application.internetReachability != NetworkReachability.NotReachable && vmaxPlugin != null)
            {
                // An ad that is not ready only starts a load here, and nothing is shown by this
                // call.
                if (vmaxPlugin.getAdState().Equals("STATE_AD_READY"))
                {
                    vmaxPlugin.showAd();
                    m_VideoRewardID = _id;

                }
                else
                {
                    m_VideoRewardID = _id;
                    LoadAd();
                }
            }
        }

        void LoadAd()
        {
            vmaxPlugin.loadAd();
        }

        public void onAdEnd(string response) //Callback
        {
            // The next ad is cached before subscribers react to this one ending.
            vmaxPlugin.cacheAd();
            if (onAdEnds != null)
            {
                onAdEnds(m_VideoRewardID);
            }
        }

        public void onAdError(string requestCode) //Callback
        {
            vmaxPlugin.cacheAd();
        }

        public void onAdDismissed(string requestCode) //Callback
        {
            vmaxPlugin.cacheAd();
        }

        //CALLED FROM BUTTON
        public void AdsPendapatanOffline()
        {
            ShowTheAds("Offline");
        }

        public void AdsProfitBisnis()
        {
            ShowTheAds("AdsProfitBisnis");
        }

        public void AdsDoubleUnlimited()
        {
            ShowTheAds("DoubleUnlimited");
        }

        public void AdsDoubleChapterWin()
        {
            ShowTheAds("DoubleChapterWin");
        }

        public void AdsChangeOpponent()
        {
            ShowTheAds("ChangeOpponent");
        }

        public void AdsFreeChest()
        {
            ShowTheAds("FreeChest");
        }

        public void AdsFreeGems()
        {
            ShowTheAds("FreeGems");
        }
    }
}
