/*
 * A native ad holds one icon image bound to a VMaxNativeAdComponent. Setting the image url to a
 * value asks the component to download it into its icon sprite. Setting it to null restores the
 * original icon, clears the click listeners and reports a failed load.
 */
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
		// When the url is not null but the component has no iconImageSprite, the value is only
		// stored and no download starts.
		set
		{
			_url = value;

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
