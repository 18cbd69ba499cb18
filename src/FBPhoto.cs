/*
 * Downloads the image at imageLink once when the object starts. It wraps the whole downloaded
 * texture in a sprite with a centered pivot and shows that sprite in PhotoFrame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FBPhoto : MonoBehaviour
{
    public string imageLink;
    public Sprite downloadedSprite;

    public Image PhotoFrame;

    private void Start()
    {
        StartCoroutine(LoadPhoto());
    }

    IEnumerator LoadPhoto()
    {
        Texture2D temp = new Texture2D(0, 0);

        WWW www = new WWW(imageLink);

        yield return www;

        temp = www.texture;

        downloadedSprite = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), new Vector2(0.5f, 0.5f));

        PhotoFrame.sprite = downloadedSprite;
    }
}
