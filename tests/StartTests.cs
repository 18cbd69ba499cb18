/*
 * Checks how the game starts from the splash screen and how the loading screen behaves between
 * scenes. Game.Start begins at the splash; with no save it leads to the Tutorial, and with a save
 * to the menu. A save is made by loading the UI scene once. Engine.Reset and Scenes.Register
 * before Start then stand for a second launch.
 */
using System.IO;
using Host;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashLoadsTheTutorialWithoutASave()
        {
            using (Game game = new Game())
            {
                game.Start();
                game.Do("wait 3");
                Assert.Equal("Tutorial", game.Scene);
            }
        }

        [Fact]
        public void SplashLoadsTheMenuWithASave()
        {
            using (Game game = new Game())
            {
                // A first run of the menu writes SaveData.dat; then the game starts again.
                SceneManager.LoadScene("UI");
                Engine.Step();
                Assert.True(File.Exists(Path.Combine(game.Folder, "SaveData.dat")));
                Engine.Reset();
                Scenes.Register();
                game.Start();
                game.Do("wait 3", "show");
                Assert.Equal("UI", game.Scene);
                Assert.Contains("Coins: 8000", game.Screen.ToString());
                Assert.Contains("OptionsTab", game.Screen.ToString());
            }
        }

        [Fact]
        public void AnOlderSaveWithoutPvpDataStartsAndAsksForAName()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                // Nulling PVPData and writing the save mimics an older save, which must still
                // start and ask for a name that fills a new PVPData.
                GlobalManager.Instance.m_Data.SaveData.PVPData = null;
                GlobalManager.Instance.m_Data.SaveGameData();
                Engine.Reset();
                Scenes.Register();
                game.Start();
                game.Do("wait 3", "type NameInput Ayu", "click NameOKButton");
                Assert.Equal("UI", game.Scene);
                Assert.Equal("Ayu", GlobalManager.Instance.m_Data.SaveData.PVPData.UserName);
            }
        }

        [Fact]
        public void TheLoadingScreenTakesATapOnlyOnceTheSceneHasLoaded()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                UserInterface menu = UserInterface.Instance;
                LoadingManager loading = LoadingManager.Instance;
                // Back to the menu as from a battle the player quit (the chapter map opens after the tap).
                loading.PlayerQuit = true;
                // Exactly one of the random loading pictures must be active, and the text reads
                // Loading... until the scene is ready.
                loading.LoadUI();
                Assert.Single(GlobalManager.Instance.m_LoadingRandom.LoadingObject, p => p.activeSelf);
                Assert.Equal("Loading...", loading.loadingText.text);

                // The first tap comes before the scene has loaded, so the screen stays.
                game.Do("tap 0 0");
                // The old UserInterface compares equal to null once destroyed and a new one
                // exists, yet the canvas and touch blocker stay up after this early tap.
                Assert.True(menu == null && UserInterface.Instance != null);
                Assert.True(loading.LoadingCanvas.gameObject.activeSelf);
                Assert.True(UserInterface.Instance.panelPenghalangTouch.activeSelf);

                // After the wait the prompt changes, and only then does a tap close the canvas and
                // free the touch blocker.
                game.Do("wait 2");
                Assert.Equal("Tap to continue", loading.loadingText.text);
                game.Do("tap 0 0");
                Assert.False(loading.LoadingCanvas.gameObject.activeSelf);
                Assert.False(UserInterface.Instance.panelPenghalangTouch.activeSelf);
            }
        }
    }
}
