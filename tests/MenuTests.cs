/*
 * Tests of the menu scene, most of which restart it within one test to check what was saved.
 * StartMenu resets the engine and reloads the UI scene but leaves Game's data folder alone, so the
 * restarted game reads whatever the previous run wrote. PastTheTutorial marks the menu tutorial as
 * done, writes the save and restarts, so later clicks reach the menu itself. The Mixer helpers
 * read the values the sound toggles wrote into the AudioMixer by reflection, because the tests
 * have no public way to read them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using Quanenex;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        // The menu scene, started afresh in the same data folder.
        private static void StartMenu()
        {
            // Only engine state is cleared here; the GAME_DATA_PATH folder set by Game stays, and
            // it carries the save across restarts.
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene("UI");
            Engine.Step();
        }

        // Saves as a player who has finished the menu tutorial (its last step is "Perpisahan"), and starts again.
        private static void PastTheTutorial()
        {
            GlobalManager.Instance.m_Data.SaveData.Tutorial.LastTutorialID = "Perpisahan";
            // The save must be written before the restart, since the restart reads the data folder
            // again and an unsaved change would be lost.
            GlobalManager.Instance.m_Data.SaveGameData();
            StartMenu();
        }

        [Fact]
        public void AFirstRunTakesANameAndTheNextStartLoadsTheSameSave()
        {
            using (Game game = new Game())
            {
                StartMenu();
                DataManager data = GlobalManager.Instance.m_Data;
                // NewGame is true on this first run because the fresh folder holds no save yet.
                Assert.True(data.NewGame);
                Assert.Equal("Chapter 1 - 1", data.SaveData.CurrentStage);
                // With no text after the field name, an empty name is typed; the notice appears
                // and the user name stays empty.
                game.Do("type NameInput", "click NameOKButton", "show");
                Assert.Contains("NoticeText: Please enter your name", game.Screen.ToString());
                Assert.Equal(string.Empty, data.SaveData.PVPData.UserName);
                game.Do("type NameInput Budi", "click NameOKButton");
                // A non-empty name closes the name dialog.
                Assert.False(UserInterface.Instance.NameInputUI.Background.gameObject.activeSelf);

                StartMenu();
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                Assert.False(GlobalManager.Instance.m_Data.NewGame);
                Assert.Equal("Budi", save.PVPData.UserName);
                // These are a new save's starting values: 8000 coins, 50 gems, three starter cards
                // in a six-slot party with empty strings for the free slots, and four cards in the
                // inventory.
                Assert.Equal(8000, save.Coins.DisplayLong);
                Assert.Equal(50, save.Gems.DisplayLong);
                Assert.Equal(new[] { "Orange Magma", "Red Bucket", "Yellow Crusher", "", "", "" }, save.Party);
                Assert.Equal(4, save.CardInventory.Count);
                Assert.Equal("Chapter 1", save.CurrentChapter);
                Assert.Equal("Chapter 1 - 1", save.CurrentStage);
                // Because the name was saved, the second start does not ask for it again.
                Assert.False(UserInterface.Instance.NameInputUI.Background.gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheMenuShowsTheSaveTabsOpenAndEscapeLeadsToQuitWhichSaves()
        {
            using (Game game = new Game())
            {
                StartMenu();
                game.Do("type NameInput Budi", "click NameOKButton");
                GlobalManager.Instance.m_Inventory.AddCoins(500);
                GlobalManager.Instance.m_Inventory.AddExperience(50);
                PastTheTutorial();
                UserInterface ui = UserInterface.Instance;
                // The 500 added coins were saved by PastTheTutorial and read back: 8000 + 500 =
                // 8500.
                Assert.Equal("8500", ui.Coins.text);
                Assert.Equal("50", ui.Gems.text);
                Assert.Equal("Lvl 1", ui.Level.text);
                // The bar shows experience over 200 at level 1: 50 / 200 = 0.25.
                Assert.Equal(50f / 200f, ui.levelBar.fillAmount);

                game.Do("click TopupBonusCloseButton", "click OptionsTab");
                Assert.True(ui.Options.Background.gameObject.activeSelf);
                game.Do("click OptionsCloseButton");
                Assert.False(ui.Options.Background.gameObject.activeSelf);
                game.Do("click OptionsTab", "click CreditButton");
                Assert.True(ui.Options.BackgroundCredit.gameObject.activeSelf);
                game.Do("key Escape");
                // Escape on the credits steps back one layer to the options panel rather than
                // closing everything.
                Assert.True(ui.Options.Background.gameObject.activeSelf);
                Assert.False(ui.Options.BackgroundCredit.gameObject.activeSelf);

                game.Do("click ChapterTab");
                Assert.False(ui.Options.Background.gameObject.activeSelf);

                // These 100 coins are never saved by the test, so the 8600 read after the restart
                // proves that quitting through the dialog saved them: 8500 + 100 = 8600.
                GlobalManager.Instance.m_Inventory.AddCoins(100);
                game.Do("key Escape");
                Assert.True(ui.Quit.Background.gameObject.activeSelf);
                game.Do("click QuitYesButton");
                // The test checks that quitting was requested; the process keeps running and the
                // test goes on.
                Assert.True(Application.QuitRequested);
                StartMenu();
                Assert.Equal(8600, GlobalManager.Instance.m_Data.SaveData.Coins.DisplayLong);
            }
        }

        [Fact]
        public void OptionsMuteEachSoundAndALanguagePickFollowsOnScreenAndAtTheNextStart()
        {
            using (Game game = new Game())
            {
                StartMenu();
                game.Do("type NameInput Budi", "click NameOKButton");
                PastTheTutorial();
                game.Do("click OptionsTab", "click BGMToggleButton");
                SoundManager sound = GlobalManager.Instance.m_SoundManager;
                UserInterface ui = UserInterface.Instance;
                // Turning off the music writes -80 to bgmvolume only; sfxvolume stays unset until
                // its own toggle is clicked.
                Assert.Equal(-80f, Mixer(sound, "bgmvolume"));
                Assert.False(Mixer(sound).ContainsKey("sfxvolume"));
                Assert.Same(sound.BGMoff, ui.Options.BGMImages[0].sprite);
                game.Do("click SFXToggleButton");
                Assert.Equal(-80f, Mixer(sound, "sfxvolume"));
                Assert.Same(sound.SFXoff, ui.Options.SFXImages[0].sprite);

                game.Do("click LanguageButton", "click IndonesiaButton", "show");
                // The choice takes effect on screen at once: the title text, the logo sprite and
                // the banner images all switch, and the language pop-up closes.
                Assert.Equal(Languages.Indonesian, GlobalManager.Instance.m_LanguageManager.ActiveLanguage);
                Assert.Contains("OptionsTitle: Pengaturan", game.Screen.ToString());
                Assert.Equal("IND", ui.Options.Container.transform.Find("OptionsLogo").GetComponent<UnityEngine.UI.Image>().sprite.name);
                Assert.True(ui.Options.Container.transform.Find("OptionsBanner/IND").gameObject.activeSelf);
                Assert.False(ui.Options.Container.transform.Find("OptionsBanner/ENG").gameObject.activeSelf);
                Assert.False(ui.LanguagePopUp.activeSelf);

                StartMenu();
                // The save stores the choice as languageId 2, and the restart applies it again
                // before anything is shown.
                Assert.Equal(2, GlobalManager.Instance.m_Data.SaveData.languageId);
                Assert.Equal(Languages.Indonesian, GlobalManager.Instance.m_LanguageManager.ActiveLanguage);
                game.Do("click OptionsTab", "show");
                Assert.Contains("OptionsTitle: Pengaturan", game.Screen.ToString());
            }
        }

        [Fact]
        public void AChapterFourEnemyPairsEachRankWithItsCardTypeAtLevelOneOrMore()
        {
            using (Game game = new Game())
            {
                StartMenu();
                game.Do("type NameInput Budi", "click NameOKButton");
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                // The two cards are added at level 0 and put into party slots 2 and 3; the chapter
                // is then set to 4 and stage 1-5 is completed, and the restart in PastTheTutorial
                // picks all of this up from disk.
                save.AddCard("Si Pitung", CardType.Character, 0);
                save.AddCard("Liquid Splash", CardType.Spell, 0);
                save.Party[1] = "Si Pitung";
                save.Party[2] = "Liquid Splash";
                save.CurrentChapter = "Chapter 4";
                save.CompleteStage("Chapter 1 - 5");
                PastTheTutorial();
                game.Do("wait 2", "click Stage1", "wait 2");
                List<CardData> enemy = GlobalManager.Instance.m_Data.SaveData.GetStageEnemiesData("Chapter 4 - 1");
                // Stage 4-1's enemies follow the party's card types in order, and the first two
                // copy the party's own cards.
                Assert.Equal(new[] { CardType.Character, CardType.Spell, CardType.Character }, enemy.Select(c => c.CardType));
                Assert.Equal(new[] { "Si Pitung", "Liquid Splash" }, enemy.Take(2).Select(c => c.CardID));
                // Each enemy is at least level 1, even though the copied player cards are level 0.
                Assert.All(enemy, c => Assert.True(c.CardLevel.DisplayLong >= 1));
            }
        }

        // What the toggles set on the mixer that SoundManager's sources play through.
        private static Dictionary<string, float> Mixer(SoundManager sound)
        {
            // This reads the private m_Values field of the AudioMixer; the cast fails if the field
            // is of a different type.
            return (Dictionary<string, float>)typeof(AudioMixer).GetField("m_Values", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sound.m_Mixer);
        }

        private static float Mixer(SoundManager sound, string name)
        {
            // The indexer throws for a name the mixer never set, which is why the music test uses
            // ContainsKey for sfxvolume.
            return Mixer(sound)[name];
        }
    }
}
