using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class VMaxNativeUtil : MonoBehaviour
{
	public void downloadImg (VMaxNativeAdComponent context, string url, Image spriteToReplace)
	{
		StartCoroutine (downloadImage (context, url, spriteToReplace));
	}

	IEnumerator downloadImage (VMaxNativeAdComponent context, string url, Image spriteToReplace)
	{
		// The 1x1 texture is a placeholder that LoadImageIntoTexture resizes.
		Texture2D texture = new Texture2D (1, 1);
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
			Debug.Log ("Error Code : 900");
			context.OnDownLoadComplete (null);
		} else if (www.texture.width == 8 && www.texture.height == 8) {
			Debug.Log ("Error Code : 901");
			// An 8x8 texture counts as not loaded. The text from the first '=' on is dropped and
			// the download starts again; a url without '=' has nothing left to drop and counts as an error.
			if (url.Contains ("=")) {		
				url = url.Split ('=') [0];				
				StartCoroutine (downloadImage (context, url, spriteToReplace));		
			} else {
				context.OnDownLoadComplete (null);
			}				
		} else {		
			www.LoadImageIntoTexture (texture);			
			spriteToReplace.sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));		    
			context.OnDownLoadComplete (spriteToReplace.sprite);		
		}
	}
}
