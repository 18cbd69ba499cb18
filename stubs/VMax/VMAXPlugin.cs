// Stand-in for the VMax ads plugin's VMAXPlugin: caches at once and "shows" no ad; the ad's end is
// reported to the callback object by name, as the plugin does (SDK stand-in; not VMax's code).
using SdkStandIn;
using UnityEngine;

public class VMAXPlugin
{
    public const int UX_INTERSTITIAL = 1;
    public const int ORIENTATION_LANDSCAPE = 2;

    private const string STATE_AD_NOT_REQUESTED = "STATE_AD_NOT_REQUESTED";
    private const string STATE_AD_READY = "STATE_AD_READY";

    // Stand-in: how many ads were shown (ended), for tests.
    public static int AdsShown { get; private set; }

    private readonly string m_AdSpotId;
    private int m_RequestCode;
    private string m_CallbackHandlerName;
    private string m_State = STATE_AD_NOT_REQUESTED;

    public VMAXPlugin(string adSpotId, int uxType)
    {
        m_AdSpotId = adSpotId;
    }

    public static void unregisterVmaxAdRewardListener()
    {
    }

    public void setAppOrientation(int orientation)
    {
    }

    public void setRequestCode(int requestCode)
    {
        m_RequestCode = requestCode;
    }

    public void setAdListener()
    {
    }

    public void setCallbackHandlerName(string name)
    {
        m_CallbackHandlerName = name;
    }

    public void cacheAd()
    {
        m_State = STATE_AD_READY;
    }

    public void loadAd()
    {
        m_State = STATE_AD_READY;
    }

    public string getAdState()
    {
        return m_State;
    }

    // No ad plays: next frame the handler hears onAdEnd then onAdDismissed (onAdError when not ready).
    public void showAd()
    {
        bool ready = m_State == STATE_AD_READY;
        m_State = STATE_AD_NOT_REQUESTED;
        string code = m_RequestCode.ToString();
        Debug.Log("[vmax] " + m_AdSpotId + (ready ? " ad shown" : " ad not ready"));
        if (ready)
        {
            AdsShown++;
        }
        NextFrame.Run(() =>
        {
            GameObject handler = GameObject.Find(m_CallbackHandlerName);
            if (handler == null)
            {
                return;
            }
            if (ready)
            {
                handler.SendMessage("onAdEnd", code);
                handler.SendMessage("onAdDismissed", code);
            }
            else
            {
                handler.SendMessage("onAdError", code);
            }
        });
    }
}
