// Stand-in for the VMax ads plugin's native ad component: once up it hands the game a native ad whose
// icon is a picture on the game server, hands icon downloads to the game's VMaxNativeUtil and hears
// their end (SDK stand-in; not VMax's code).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class VMaxNativeAdComponent : MonoBehaviour
{
    public Image iconImageSprite;
    public Button iconButton;

    public Sprite originalImageSprite { get; private set; }

    // Stand-in: whether the last icon download ended with a sprite.
    public bool IconLoaded { get; private set; }

    void Awake()
    {
        if (iconButton != null && iconButton.image != null)
        {
            originalImageSprite = iconButton.image.sprite;
        }
    }

    // The ad's icon: a picture path the game server answers (GAME_SERVER sends the host there).
    private const string IconUrl = "http://ads.example/native/icon/picture";

    // The ad arrives: the plugin makes the game's VmaxNativeAd (outside this assembly, so found by
    // name) for this component and sets its icon's url, which starts the download.
    void Start()
    {
        Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("VmaxNativeAd")).FirstOrDefault(t => t != null);
        object icon = type.GetField("iconImage").GetValue(Activator.CreateInstance(type, new object[] { this }));
        icon.GetType().GetProperty("url").SetValue(icon, IconUrl);
    }

    // The download helper (VMaxNativeUtil) is a game script here, outside this assembly, so it is
    // found on this object by name. Without one the icon is left blank and counts as loaded.
    public void DownloadImage(string url, Image image)
    {
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
        {
            MethodInfo download = behaviour.GetType().GetMethod("downloadImg");
            if (behaviour.GetType().Name == "VMaxNativeUtil" && download != null)
            {
                download.Invoke(behaviour, new object[] { this, url, image });
                return;
            }
        }
        image.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        OnDownLoadComplete(image.sprite);
    }

    public void OnDownLoadComplete(Sprite sprite)
    {
        if (sprite == null)
        {
            ThrowFailedToLoadAd();
            return;
        }
        IconLoaded = true;
        Debug.Log("[vmax] native ad icon loaded");
    }

    public void ThrowFailedToLoadAd()
    {
        IconLoaded = false;
        Debug.Log("[vmax] native ad failed to load");
    }
}
