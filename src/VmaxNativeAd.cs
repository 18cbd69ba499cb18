using UnityEngine;


// Vmax Native classes
public class VmaxNativeAd
{
	VMaxNativeAdComponent context;

	public VmaxNativeImage iconImage;

	#region Constructors
	private VmaxNativeAd()
	{

	}

	public VmaxNativeAd(VMaxNativeAdComponent context)
	{
		this.context = context;
		// The image shares this ad's component, so setting its url starts downloads on that
		// component.
		iconImage = new VmaxNativeImage(context);
	}
	#endregion
}

public class VmaxNativeImage
{
	VMaxNativeAdComponent context;

	private string _url;
	public string url
	{
		get
		{
			return _url;
		}
		set
		{
			_url = value;

			// A null url restores the original sprite, drops all click handlers and reports a
			// failed load. A non-null url downloads only when iconImageSprite is set.
			if (_url != null)
			{
				if (context.iconImageSprite != null)
				{
					context.DownloadImage(value, context.iconImageSprite);
				}
			}
			else
			{
				context.iconButton.image.sprite = context.originalImageSprite;
				context.iconButton.onClick.RemoveAllListeners();
				context.ThrowFailedToLoadAd();
			}
		}
	}

	public int width, height;

	#region Constructors
	private VmaxNativeImage()
	{

	}

	public VmaxNativeImage(VMaxNativeAdComponent context)
	{
		this.context = context;
	}
	#endregion
}
