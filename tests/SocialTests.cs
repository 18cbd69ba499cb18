/*
 * Drives the menu with a scripted Game player to check Facebook login and sharing, the Play Games
 * achievements, leaderboards and cloud save and load, redeem codes, ads, push tags and analytics
 * events. Each test opens a Game, and a GameServer where the server is involved, in using blocks
 * so both are disposed at the end. It clears the lists that the service classes record into, then
 * loads the menu through LoadMenu. It asserts on the save reached through Save, on the screen
 * dump, or on those lists. Engine.Reset, then Host.Scenes.Register and a scene load, restart the
 * game within one test.
 */
using System.IO;
using Facebook.Unity;
using GooglePlayGames;
using Quanenex;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SocialTests
    {
        /// <summary>
        /// Loads the UI scene and runs one Engine.Step, the same pair every test uses before it
        /// drives a freshly loaded scene.
        /// </summary>
        private static void LoadMenu()
        {
            SceneManager.LoadScene("UI");
            Engine.Step();
        }

        /// <summary>
        /// Reads through GlobalManager on every access instead of keeping a reference, so after a
        /// reset or a cloud load it yields whatever SaveData is current.
        /// </summary>
        private static SaveData Save
        {
            get { return GlobalManager.Instance.m_Data.SaveData; }
        }

        [Fact]
        public void FacebookLoginStoresTheIdSendsItToTheServerAndShowsThePicture()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                // Only requests sent from here on stay in FB.Sent, so the Contains checks at the
                // end see just this test's login, share and invite.
                FB.Sent.Clear();
                // Sets the static CurrentAccessToken to null (null target, since the property is
                // static) so that pressing the Facebook button has to log in from scratch.
                typeof(AccessToken).GetProperty("CurrentAccessToken").SetValue(null, null);
                LoadMenu();
                // The show command comes before every read of game.Screen in these tests; the
                // one-second wait lets the login finish.
                game.Do("type NameInput Wayang", "click NameOKButton", "click OptionsTab", "click FacebookButton", "show", "wait 1");
                Assert.Contains("NoticeText: Logged in to Facebook", game.Screen.ToString());
                Assert.Equal(FB.LocalUserId, Save.FacebookID);
                Assert.True(Save.LoggedInToFacebook);
                // The server, asked with the user name typed above, must return the same id the
                // client stored, proving the id was posted under that name.
                Assert.Equal(FB.LocalUserId, server.Post("robotevolvetab/FBPhoto.php", "command", "getFB", "username", "Wayang"));
                // The server's picture (1x1) on the menu's photo.
                Assert.Equal(1, GameObject.Find("PlayerPhoto").GetComponent<Image>().sprite.texture.width);

                // Invite, then share; the notice is checked on the screen and both requests in
                // FB.Sent.
                game.Do("click InviteButton", "click ShareButton", "show");
                Assert.Contains("NoticeText: Thanks for sharing!", game.Screen.ToString());
                Assert.Contains("login", FB.Sent);
                Assert.Contains(FB.Sent, s => s.StartsWith("feedshare "));
                Assert.Contains(FB.Sent, s => s.StartsWith("appinvite "));
            }
        }

        [Fact]
        public void TheCloudSaveComesBackIntoAFreshInstall()
        {
            using (Game game = new Game())
            {
                // Signing out first means the GameServiceButton press performs a fresh sign-in,
                // and clearing Reported leaves only this test's entries.
                PlayGamesPlatform.Reported.Clear();
                PlayGamesPlatform.Instance.SignOut();
                LoadMenu();
                game.Do("type NameInput Wayang", "click NameOKButton", "click OptionsTab", "click GameServiceButton", "wait 1",
                    "click AchievmentButton", "click LeaderboardButton", "click SaveGameButton", "wait 1");
                // Exact order matters: the two menu buttons report in click order, and the save
                // adds no entry.
                Assert.Equal(new[] { "show achievements", "show leaderboards" }, PlayGamesPlatform.Reported);
                Assert.True(File.Exists(Path.Combine(PlayGamesPlatform.CloudFolder, "undefined")));

                // The same account on a fresh install, the Tutorial scene first: the load-at-start popup reads the cloud save.
                Engine.Reset();
                // Removing SaveData.dat and signing out leaves only the cloud copy, as on a new
                // device with the same account.
                File.Delete(Path.Combine(game.Folder, "SaveData.dat"));
                PlayGamesPlatform.Instance.SignOut();
                // Registration is repeated after every Engine.Reset before a scene is loaded
                // again.
                Host.Scenes.Register();
                SceneManager.LoadScene("Tutorial");
                Engine.Step();
                LoadMenu();
                // An empty user name shows that the local save really is new before the cloud
                // load.
                Assert.Equal(string.Empty, Save.PVPData.UserName);
                // LoadStartLoadButton belongs to the popup that offers the cloud save at start;
                // two seconds covers the load.
                game.Do("click OptionsTab", "click GameServiceButton", "wait 1", "click LoadStartLoadButton", "wait 2", "show");
                Assert.Equal("Wayang", Save.PVPData.UserName);
                Assert.Contains("QuitRestartButton", game.Screen.ToString());
                Assert.False(game.Player.Do("click QuitRestartButton"));

                // The restart signs in at start and autosaves to the cloud.
                Engine.Reset();
                // Second restart: only the menu is loaded, and one second is enough for the
                // sign-in at start and the autosave file to appear.
                Host.Scenes.Register();
                LoadMenu();
                game.Do("wait 1");
                Assert.True(File.Exists(Path.Combine(PlayGamesPlatform.CloudFolder, "autosave_1")));
            }
        }

        [Fact]
        public void AFailingCloudSaveHidesTheLoadingAndSavesCountPlayedTimeOnce()
        {
            using (Game game = new Game())
            {
                PlayGamesPlatform.Instance.SignOut();
                LoadMenu();
                // Two saves thirty seconds apart, so that played time would be counted twice if
                // each save added the session again.
                game.Do("type NameInput Wayang", "click NameOKButton", "click OptionsTab", "click GameServiceButton", "wait 1",
                    "click SaveGameButton", "wait 30", "click SaveGameButton", "wait 1");
                string played = File.ReadAllLines(Path.Combine(PlayGamesPlatform.CloudFolder, "undefined.meta"))[0];
                // The first line of the meta file holds played time in ticks. If the second save
                // added the full session on top of the first, after roughly 32 s it would store
                // about 2 s plus 32 s, more than realtimeSinceStartup, and this check would fail.
                Assert.True(System.TimeSpan.FromTicks(long.Parse(played)).TotalSeconds <= Time.realtimeSinceStartup);

                // The service fails (signed out) on a save, and on the load of a picked save: the loading screen goes.
                GameObject loading = UserInterface.Instance.LoadingBackground.gameObject;
                PlayGamesPlatform.Instance.SignOut();
                // A save while signed out fails, and the loading background must be hidden again
                // afterwards.
                game.Do("click SaveGameButton", "wait 1");
                Assert.False(loading.activeSelf);
                Social.localUser.Authenticate(ok => { });
                game.Do("wait 1");
                // Clicks directly and signs out before the wait, so the failure lands on loading
                // the picked save and not on opening the picker.
                EventSystem.Click(GameObject.Find("LoadGameButton"));
                PlayGamesPlatform.Instance.SignOut();
                game.Do("wait 2");
                Assert.False(loading.activeSelf);

                // The picker's error closes it; it does not reopen until the service is back and then load by itself.
                game.Do("click LoadGameButton", "wait 1");
                Social.localUser.Authenticate(ok => { });
                game.Do("wait 2");
                Assert.False(UserInterface.Instance.GameServiceUI.LoadDataSuccessPanel.activeSelf);
            }
        }

        [Fact]
        public void ARedeemCodePressedTwiceBeforeTheReplyPaysOnce()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                LoadMenu();
                game.Do("type NameInput Wayang", "click NameOKButton", "click OptionsTab", "click RedeemButton", "type RedeemCode WELCOME100");
                // Two direct clicks with no wait between them, so the second press comes before
                // the server has answered the first.
                EventSystem.Click(GameObject.Find("RedeemExecute"));
                EventSystem.Click(GameObject.Find("RedeemExecute"));
                game.Do("wait 2");
                // A fresh menu shows 8000 coins, so 8100 means the code paid out only once.
                Assert.Equal(8100, Save.Coins.DisplayLong);
            }
        }

        [Fact]
        public void ARewardedAdPaysTheFreeChestAndANativeAdIconLoads()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                LoadMenu();
                // AdsShown is a running count, so the test compares against the value read before
                // the chest.
                int shown = VMAXPlugin.AdsShown;
                game.Do("click ShopTab", "click FreeChestButton", "wait 1", "click ChestBuyButton", "wait 5");
                Assert.Equal(shown + 1, VMAXPlugin.AdsShown);
                // The free chest pays 5000 on top of the starting 8000 only after the rewarded ad
                // is shown.
                Assert.Equal(8000 + 5000, Save.Coins.DisplayLong);

                // The plugin handed the menu's native ad its icon url; VMaxNativeUtil loaded it into the icon.
                VMaxNativeAdComponent native = GameObject.Find("NativeAd").GetComponent<VMaxNativeAdComponent>();
                // The menu's native ad must already have its icon downloaded, one pixel wide like
                // the server's pictures.
                Assert.True(native.IconLoaded);
                Assert.Equal(1, native.iconImageSprite.sprite.texture.width);

                // An icon url (no '=') that answers no picture ends the download as a failure.
                native.GetComponent<VMaxNativeUtil>().downloadImg(native, "http://game1.example/robotevolvetab/services.php", native.iconImageSprite);
                game.Do("wait 2");
                Assert.False(native.IconLoaded);
            }
        }

        [Fact]
        public void PushIsSetUpAndTagsAndEventsReachTheStandIns()
        {
            using (Game game = new Game())
            {
                // Both recorders are cleared so the event and tag checks see only this run.
                Analytics.Events.Clear();
                OneSignal.Tags.Clear();
                LoadMenu();
                // Push setup runs when the menu loads and passes this app id.
                Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.AppId);
                game.Do("click InventoryTab", "click CostumeButton", "click Blangkon", "click buyButton", "click CostumeCloseButton");
                // Buying the costume logs a customDalang event whose Kepala entry names the item
                // bought.
                Assert.Contains(Analytics.Events, e => e.Key == "customDalang" && (string)e.Value["Kepala"] == "Blangkon");

                // A first win of stage 1 tags the player's chapter and logs it.
                game.Do("click ChapterTab", "click Stage1", "wait 2", "click FightButton", "wait 4", "tap 0 0", "wait 1");
                // Keeps attacking with all three characters until BattleOn goes false, capped at
                // 40 rounds so a battle that never ends cannot hang the test.
                for (int round = 0; round < 40 && BattleManager.Instance.BattleOn; round++)
                {
                    game.Do("click Character1", "click Character2", "click Character3");
                }
                // Waits and taps through the result screen back to the menu, where the chapter tag
                // and completeChapter event must exist.
                game.Do("wait 6", "tap 0 0", "wait 8");
                Assert.Equal("Chapter 1", OneSignal.Tags["Chapter"]);
                Assert.Contains(Analytics.Events, e => e.Key == "completeChapter" && e.Value.ContainsKey("Chapter 1"));
            }
        }
    }
}
