/*
 * Drives the game-services panel. Opening it signs the player in through Unity's Social API when
 * needed, and a successful sign-in stores the Google Play Games user id in the save data and then
 * calls either GameService.AlreadyHaveData or the automatic save calls. The buttons forward to
 * GameService for achievements, leaderboards, SaveGPGSaveData and ShowSelectUI. A second
 * load-at-start panel reuses the same LoadGame handler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class GameServiceUI : BaseClass
    {
        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Load At Start Panel")]
        public Image LoadStartBackground;
        public CanvasGroup LoadStartContainer;
        public Button LoadStartLoadButton;
        public Button LoadStartCloseButton;

        [Header("Button")]
        public Button AchievmentButton;
        public Button LeaderboardButton;
        public Button SaveGameButton;
        public Button LoadGameButton;
        public Button ClosePanelButton;

        [Header("Button")]
        public GameObject LoadDataSuccessPanel;

        void Start()
        {
            AchievmentButton.onClick.AddListener(OpenAchievment);
            LeaderboardButton.onClick.AddListener(OpenLeaderboard);
            SaveGameButton.onClick.AddListener(SaveGameData);
            LoadGameButton.onClick.AddListener(LoadGame);
            // Both load buttons share LoadGame, so loading from the start panel and from the main
            // panel behave the same.
            LoadStartLoadButton.onClick.AddListener(LoadGame);
            LoadStartCloseButton.onClick.AddListener(CloseLoadStartPanel);
            ClosePanelButton.onClick.AddListener(ClosePanel);
        }

        public void OpenPanel()
        {
            Sound.PlayClickSound();
            // Sign-in is tried only when the user isn't authenticated and the device reports
            // carrier or local network reachability. An already signed-in user just sees the
            // panel.
            if (!UnityEngine.Social.localUser.authenticated)
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
                    || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    // A failed authentication shows nothing, because the panel opens only inside
                    // the success branch.
                    UnityEngine.Social.localUser.Authenticate((bool success) =>
                    {
                        if (success)
                        {
                            UI.OpenPanel(Background, Container, 0.7f)
                            .OnStart(() => { })
                            .OnMiddle(() => { })
                            .OnComplete(() =>
                            {
                                // The cast requires the active Social platform to be Google Play
                                // Games. The user's id is stored as PVPData.ConsoleID and
                                // GoogleSignIn is set before either branch below runs.
                                GooglePlayGames.PlayGamesLocalUser _local = (GooglePlayGames.PlayGamesLocalUser)UnityEngine.Social.localUser;
                                Data.SaveData.PVPData.ConsoleID = _local.id;
                                Data.SaveData.GoogleSignIn = true;
                                // A new game calls GameService.AlreadyHaveData. An existing game
                                // calls AutoSave and then saveToServerAutomatically.
                                if (Data.NewGame)
                                {
                                    GameService.AlreadyHaveData();
                                }
                                else
                                {
                                    GameService.AutoSave();
                                    GameService.saveToServerAutomatically();
                                }
                            })
                            .Start();
                        }
                    });
                }
                else
                {
                    // The offline message is picked by ActiveLanguage: English gets one literal
                    // text and any other language gets the other. Neither goes through
                    // GetLocalizedText.
                    if(Language.ActiveLanguage == Languages.English)
                    {
                        UI.Notif.ShowNotification("there seems to be problem with contacting game server", 1);
                    }
                    else
                    {
                        UI.Notif.ShowNotification("tidak terhubung ke server cek koneksi internet", 1);
                    }
                }
            }
            else
            {
                UI.OpenPanel(Background, Container, 0.7f)
                            .OnStart(() => { })
                            .OnMiddle(() => { })
                            .OnComplete(() => 
                            {

                            })
                            .Start();
            }
        }

        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() => { Sound.PlayCancelSound(); })
                .OnMiddle(() => { })
                .OnComplete(() => { })
                .Start();
        }

        public void OpenAchievment()
        {
            Sound.PlayClickSound();
			GameService.ShowAchievments();
		}

		public void OpenLeaderboard()
		{
            Sound.PlayClickSound();
            GameService.ShowLeaderboards();
		}

		public void SignOut()
		{
            Sound.PlayClickSound();
            GameService.SignOutGoogle();
            ClosePanel();
            UI.reScaleButton();
        }

        /// <summary>
        /// ShowLoading is called before the save request, and HideLoading is not called in this
        /// method.
        /// </summary>
        public void SaveGameData()
        {
            UI.ShowLoading();
            GameService.SaveGPGSaveData();
        }

        public void LoadGame()
        {
            GameService.ShowSelectUI();
        }

        public void QuitRestart()
        {
            Application.Quit();
        }

        public void OpenLoadStartPanel()
        {
            UI.OpenPanel(LoadStartBackground, LoadStartContainer, 0.7f)
            .OnStart(() => { })
            .OnMiddle(() => { })
            .OnComplete(() => { })
            .Start();
        }

        public void CloseLoadStartPanel()
        {
            UI.ClosePanel(LoadStartBackground, LoadStartContainer)
                .OnStart(() => { Sound.PlayCancelSound(); })
                .OnMiddle(() => { })
                .OnComplete(() => { })
                .Start();
        }
    }
}
