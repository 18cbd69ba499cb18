/*
 * Runs a social panel with share, invite and close buttons. Opening requires a Facebook session:
 * if already logged in, the stored ID and photo are refreshed and the panel opens; otherwise a
 * login is requested and the panel opens only if it succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class FacebookUI : BaseClass
    {

        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;
        [Header("Button")]
        public Button ShareButton;
        public Button InviteButton;
        public Button CloseButton;

        // Use this for initialization
        void Start()
        {
            ShareButton.onClick.AddListener(Share);
            InviteButton.onClick.AddListener(Invite);
            CloseButton.onClick.AddListener(ClosePanel);
        }

        public void OpenPanel()
        {
            Sound.PlayClickSound();
            if (Socials.LoggedIn)
            {
                Socials.setFBID();
                Socials.SetLoginPhoto();
                UI.OpenPanel(Background, Container, 0.7f)
                .OnStart(() =>
                {
                })
                .OnMiddle(() =>
                {
                })
                .OnComplete(() =>
                {
                })
                .Start();
            }
            else
            {
                Socials.FBLogin(
                (status, photo) =>
                {
                    // On success, the returned photo becomes UI.HeroIcon and LoggedInToFacebook is
                    // saved before the panel opens; on failure the panel stays closed and nothing
                    // is stored.
                    if (status)
                    {
                        UI.HeroIcon.sprite = photo;
                        Data.SaveData.LoggedInToFacebook = true;
                        Data.SaveGameData();
                        UI.OpenPanel(Background, Container, 0.7f)
                        .OnStart(() =>
                        {
                        })
                        .OnMiddle(() =>
                        {
                        })
                        .OnComplete(() =>
                        {
                        })
                        .Start();
                    }
                    else
                    {
                        //FACEBOOK CONNECT rejected
                    }
                });
            }
        }



        public void ClosePanel()
        {
            // Closing only plays the cancel sound at the start of the animation; no login or panel
            // state is reset.
            UI.ClosePanel(Background, Container)
            .OnStart(() =>
            {
                Sound.PlayCancelSound();
            })
            .OnMiddle(() =>
            {
            })
            .OnComplete(() =>
            {
            })
            .Start();
        }

        /// <summary>
        /// Share and Invite play a click and hand off to Socials; neither checks the login state
        /// here, so they rely on the panel having been opened through OpenPanel.
        /// </summary>
        void Share()
        {
            Sound.PlayClickSound();
            Socials.ShareToFacebook();
        }

        void Invite()
        {
            Sound.PlayClickSound();
            Socials.InviteFriends();
        }
    }
}
