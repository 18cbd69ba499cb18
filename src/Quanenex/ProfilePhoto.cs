/*
 * Holds the two profile sprites that every Photo in the scene shows: the local player's and the
 * opponent's. With no network, each check sets a preset sprite at once; otherwise a coroutine
 * downloads a picture and stores it. Either way, RefreshPhoto is then called on every Photo so it
 * picks up the new sprite. The opponent's picture takes two requests: the game server is asked for
 * the opponent's account ID by username and user ID, and that ID is then used to fetch a large
 * public profile picture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace Quanenex
{
    public class ProfilePhoto : BaseClass
    {
        [Header("Source")]
        public Sprite MyFacebookPhoto;
        public Sprite EnemyFacebookPhoto;

        public Sprite FotoSule;
        public Sprite FotoEnemy;

        #region Void Section

        void Start()
        {
            // Only the local picture is checked at start; the opponent's waits for CheckEnemyPict
            // to be called with that player's details.
            CheckMyPict();
        }

        public void CheckMyPict()
        {
            // When the network is NotReachable, no coroutine runs and the fallback is applied in
            // the same frame.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine(CheckMyPhoto());
            }
            else
            {
                MyFacebookPhoto = FotoSule;
                Photo[] thePict = FindObjectsOfType<Photo>();

                for (int i = 0; i < thePict.Length; i++)
                {
                    thePict[i].RefreshPhoto();
                }
            }
        }

        public void CheckEnemyPict(string username, string userid)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine(CheckEnemyPhoto(username, userid));
            }
            else
            {
                EnemyFacebookPhoto = FotoEnemy;
                Photo[] thePict = FindObjectsOfType<Photo>();

                for (int i = 0; i < thePict.Length; i++)
                {
                    thePict[i].RefreshPhoto();
                }
            }
        }
        #endregion

        #region IEnumerator Section

        IEnumerator CheckMyPhoto()
        {
            // A missing or empty saved account ID means no download is made, and FotoSule is used
            // instead.
            if (!string.IsNullOrEmpty(Data.SaveData.FacebookID))
            {
                string imageLink = "http://graph.facebook.com/" + Data.SaveData.FacebookID + "/picture?type=large";
                WWW www = new WWW(imageLink);

                yield return www;

                Texture2D temp = www.texture;

                Sprite downloadedSprite = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), new Vector2(0.5f, 0.5f));

                MyFacebookPhoto = downloadedSprite;
            }
            else
            {
                MyFacebookPhoto = FotoSule;
            }

            // The refresh runs after both branches, so Photo objects update even when only the
            // fallback was set.
            Photo[] thePict = FindObjectsOfType<Photo>();

            for (int i = 0; i < thePict.Length; i++)
            {
                thePict[i].RefreshPhoto();
            }
        }

        IEnumerator CheckEnemyPhoto(string username, string userid)
        {
            string url = "http://game1.server.example/robotevolvetab/FBPhoto.php";

            WWWForm form = new WWWForm();
            form.AddField("command", "getFB");
            form.AddField("username", username);
            form.AddField("userid", userid);

            WWW page = new WWW(url, form);

            yield return page;

            Debug.Log("Result = " + page.text);

            // A reply that contains "empty", is empty, or is one or two spaces counts as no
            // account, and the preset opponent sprite is kept.
            if (page.text.Contains("empty") || string.IsNullOrEmpty(page.text) || page.text == " " || page.text == "  " || page.text == string.Empty)
            {
                Debug.Log("Ga Dapet");

                EnemyFacebookPhoto = FotoEnemy;
            }
            else
            {
                Debug.Log("Dapet");

                // The reply is trimmed so whitespace around the ID does not end up in the picture
                // request.
                string fbid = page.text.Trim();
                Debug.Log("FB ID : " + fbid);

                string imageLink = "http://graph.facebook.com/" + fbid + "/picture?type=large";
                WWW www = new WWW(imageLink);

                yield return www;

                Texture2D temp = www.texture;

                Sprite downloadedSprite = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), new Vector2(0.5f, 0.5f));

                EnemyFacebookPhoto = downloadedSprite;
            }

            Photo[] thePict = FindObjectsOfType<Photo>();

            for (int i = 0; i < thePict.Length; i++)
            {
                thePict[i].RefreshPhoto();
            }
        }
        #endregion
    }
}
