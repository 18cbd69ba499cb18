using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Quanenex
{
    public class FacebookManager : BaseClass
    {
        public GameObject DialogProfilePic;

        public string FacebookID
        {
            get { return Data.SaveData.FacebookID; }
            set { Data.SaveData.FacebookID = value; }
        }

        public bool LoggedIn
        {
            get { return FB.IsLoggedIn; }
        }

        public void DoStart()
        {
            if (!FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                FB.Init(SetInit, OnHideUnity);
            }
            else
            {
                // Already initialized, signal an app activation App Event
                FB.ActivateApp();
            }
        }

        private void SetInit()
        {
            if (FB.IsInitialized)
            {
                // Signal an app activation App Event
                FB.ActivateApp();
            }
            else
            {
                Notif.ShowNotification(Language.GetLocalizedText("failfacebooksdk"), 1f);
            }
        }

        private void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                // Pause the game - we will need to hide
                Time.timeScale = 0;
            }
            else
            {
                // Resume the game - we're getting focus again
                Time.timeScale = 1;
            }
        }

        public void setFBID()
        {
            FacebookID = AccessToken.CurrentAccessToken.UserId;
        }

        public void SetLoginPhoto()
        {
            StartCoroutine(SetFacebookIDToServer());
            FindObjectOfType<ProfilePhoto>().CheckMyPict();
        }

        public void FBLogin(System.Action<bool, Sprite> OnComplete)
        {
            List<string> permissions = new List<string>();
            permissions.Add("public_profile");


            FB.LogInWithReadPermissions(permissions, (result) =>
            {
                if (FB.IsLoggedIn)
                {
                    Notif.ShowNotification(Language.GetLocalizedText("successfblogin"), 1f);
                    setFBID();
                    Data.SaveData.LoggedInToFacebook = true;
                    Data.SaveGameData(true);
                    FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, (IGraphResult results) =>
                    {
                        if (results.Texture != null)
                        {
                            Sprite _tempSprite = Sprite.Create(results.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
                            if (OnComplete != null) OnComplete(true, _tempSprite);
                        }

                    });

                    SetLoginPhoto();

                }
                else
                {
                    Notif.ShowNotification(Language.GetLocalizedText("failfblogin"), 1f);
                    if (OnComplete != null) OnComplete(false, null);
                }

            });
        }

        IEnumerator SetFacebookIDToServer()
        {
            string url = "http://game1.example/robotevolvetab/FBPhoto.php";

            WWWForm form = new WWWForm();
            form.AddField("command", "setFB");
            form.AddField("username", Data.SaveData.PVPData.UserName);
            form.AddField("userid", Data.SaveData.PVPData.UserID);
            form.AddField("fbid", FacebookID);

            WWW page = new WWW(url, form);
            yield return page;

            Debug.Log("log : " + page.text);
        }

        private void DisplayProfilePic(IGraphResult result)
        {
            if (result.Texture != null)
            {
                Image photoImage = DialogProfilePic.GetComponent<Image>();
                photoImage.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
            }
        }


        public void ShareToFacebook()
        {
            if (FB.IsLoggedIn)
            {

                FB.FeedShare(
                    string.Empty,
                    new System.Uri("https://play.google.com/store/apps/details?id=com.example.robotevolve"),
                    "Robot Evolved : Clash Mobile",
                    "Ayo download dan mainkan Game Robot Evolved : Clash Mobile di Play Store !!",
                    "Buruan download game Robot Evolved dan koleksi robot terkuat mu !!",
                    new System.Uri("http://game1.example/robotevolvetab/images/Icon.png"),
                    string.Empty,
                    ShareCallback
                );
            }
        }

        private void ShareCallback(IShareResult result)
        {
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                Notif.ShowNotification("ShareLink Cancel: " + result.Error, 1f);
            }
            else if (!string.IsNullOrEmpty(result.PostId))
            {
                // Show post identifier of the shared content
                Notif.ShowNotification(result.PostId, 1f);
            }
            else
            {
                // Share succeeded without postID
                Notif.ShowNotification(Language.GetLocalizedText("happyshare"), 1f);
            }
        }

        public void InviteFriends()
        {
            FB.Mobile.AppInvite(new System.Uri("https://play.google.com/store/apps/details?id=com.example.robotevolve"),
                                new System.Uri("http://game1.example/robotevolvetab/images/Icon.png"),
                                AppInviteCallback);
        }

        private void AppInviteCallback(IAppInviteResult result)
        {

        }

        public void ShareToSocial(string _filepath)
        {
            Debug.Log("Sharing File : " + _filepath);
#if UNITY_ANDROID
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "image/*");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", _filepath);
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", chooser);
#endif
        }

    }
}
