// Stand-in for the VMax ads plugin's native ad component: holds the icon Image and Button, hands icon
// downloads to the game's VMaxNativeUtil and hears their end (SDK stand-in; not VMax's code).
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
