using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Facebook, game services and the profile picture as the scene wired them: Options'
        /// FacebookButton also opens FacebookUI; the menu's PlayerPhoto (a Photo of the hero) shows
        /// ProfilePhoto's picture; GameServiceUI's load-at-start popup starts hidden with its buttons
        /// inside, its SignOutButton sits on the panel and QuitRestartButton on the "loaded" notice;
        /// the ad plugin's NativeAd.
        /// </summary>
        static partial void Social(UserInterface ui)
        {
            ui.Options.FacebookButton.onClick.AddListener(ui.FacebookUI.OpenPanel);

            Build.Add<ProfilePhoto>(ui.transform);
            Photo photo = Build.Add<Photo>(ui.transform, "PlayerPhoto");
            photo.Photos = photo.gameObject.AddComponent<Image>();
            photo.myType = fotoType.Hero;

            GameServiceUI services = ui.GameServiceUI;
            services.LoadStartBackground.transform.SetParent(services.transform, false);
            services.LoadStartBackground.gameObject.SetActive(false);
            services.LoadStartContainer.transform.SetParent(services.LoadStartBackground.transform, false);
            services.LoadStartLoadButton.transform.SetParent(services.LoadStartContainer.transform, false);
            services.LoadStartCloseButton.transform.SetParent(services.LoadStartContainer.transform, false);
            Build.Button(services.Container.transform, "SignOutButton", services.SignOut);
            services.LoadDataSuccessPanel.transform.SetParent(services.transform, false);
            services.LoadDataSuccessPanel.SetActive(false);
            Build.Button(services.LoadDataSuccessPanel.transform, "QuitRestartButton", services.QuitRestart);

            // The ad plugin's native ad: its icon Image and Button, downloads through VMaxNativeUtil.
            VMaxNativeAdComponent native = Build.Add<VMaxNativeAdComponent>(ui.transform, "NativeAd");
            native.iconImageSprite = native.gameObject.AddComponent<Image>();
            native.iconButton = native.gameObject.AddComponent<Button>();
            native.gameObject.AddComponent<VMaxNativeUtil>();
        }
    }
}
