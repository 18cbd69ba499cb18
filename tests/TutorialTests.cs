/*
 * Checks the tutorials: the menu steps record progress in SaveData and resume at the right step
 * after a restart, a step set to close itself moves on once, and a first start plays the tutorial
 * battle step by step into the menu. Shows tells which step panel is up by finding its object by
 * name, and Save reads the current save through GlobalManager on each access.
 */
using System.IO;
using System.Reflection;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        private static SaveData Save
        {
            get { return GlobalManager.Instance.m_Data.SaveData; }
        }

        /// <summary>
        /// True when Host.Player.Find returns an object for the name.
        /// </summary>
        private static bool Shows(string name)
        {
            return Host.Player.Find(name) != null;
        }

        [Fact]
        public void MenuTutorialStepsOnSavesAndResumes()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                game.Do("wait 1");
                Assert.True(Shows("Menu1Info"));
                game.Do("click Menu1");
                Assert.False(Shows("Menu1Info"));
                Assert.True(Shows("Menu2Info"));
                // SavedTutorial already names the next step as soon as Menu1 is clicked, which is
                // what a restart resumes from.
                Assert.Equal("Menu2", Save.SavedTutorial);

                game.Do("type NameInput Ayu", "click NameOKButton", "wait 1");
                Assert.True(Shows("Activate Spell 0"));
                game.Do("click TutorialNext");
                Assert.True(Shows("Activate Spell 1"));
                // LastTutorialID stays empty while a sequence runs and is set only when its last
                // step closes, as the checks below show.
                Assert.Equal(string.Empty, Save.Tutorial.LastTutorialID);
                game.Do("click TutorialNext");
                Assert.False(Shows("Activate Spell 1"));
                Assert.False(Save.Tutorial.TutorialActive);
                Assert.Equal("Activate Spell", Save.Tutorial.LastTutorialID);

                // Restart: the name and completed sequence survive, Activate Spell is not shown
                // again, and the menu tutorial resumes at Menu2, skipping Menu1.
                Engine.Reset();
                Host.Scenes.Register();
                SceneManager.LoadScene("UI");
                Engine.Step();
                game.Do("wait 1");
                Assert.Equal("Ayu", Save.PVPData.UserName);
                Assert.Contains("Activate Spell", Save.Tutorial.CompletedTutorial);
                Assert.False(Shows("Activate Spell 0"));
                Assert.False(Shows("Menu1Info"));
                Assert.True(Shows("Menu2Info"));
                // A tap anywhere closes Menu2Info and marks the menu tutorial Done.
                game.Do("tap 100 100");
                Assert.False(Shows("Menu2Info"));
                Assert.Equal("Done", Save.SavedTutorial);
            }
        }

        [Fact]
        public void AnAutoClosingStepOpensOnceAndLeadsToTheNextStep()
        {
            using (Game game = new Game())
            {
                // Test setup: the first menu step closes itself after 2 s, as the Inspector may set.
                MethodInfo ui = typeof(Host.Scenes).GetMethod("UI", BindingFlags.NonPublic | BindingFlags.Static);
                SceneManager.AddScene("UI", () =>
                {
                    ui.Invoke(null, null);
                    tutorialItem step = Object.FindObjectOfType<TutorialManagerNew>().currentTutorial;
                    step.autoClose = true;
                    step.timer = 2;
                });
                SceneManager.LoadScene("UI");
                Engine.Step();
                // Three seconds outlasts the two-second timer, so the step closes by itself and
                // Menu2 follows.
                game.Do("wait 3");
                Assert.True(Shows("Menu2Info"));
                Assert.Equal("Menu2", Save.SavedTutorial);
            }
        }

        [Fact]
        public void FirstStartPlaysTheTutorialBattleStepByStepIntoTheMenu()
        {
            using (Game game = new Game())
            {
                // A fixed random seed makes the battle play the same way on every run.
                Random.InitState(1);
                game.Start();
                game.Do("wait 3");
                Assert.Equal("Tutorial", game.Scene);
                // No save yet: the UI scene makes it, knowing a new game (the cloud save check).
                Assert.False(File.Exists(Path.Combine(game.Folder, "SaveData.dat")));
                Assert.True(Shows("Tutorial Battle 0"));
                Assert.False(BattleManager.Instance.BattleOn);

                game.Do("click TutorialNext", "wait 1", "click Character1", "click Character3", "wait 3", "click Character1", "wait 4");
                Assert.True(BattleManager.Instance.BattleOn);
                Assert.True(Shows("Tutorial Battle 2"));
                Assert.True(BattleManager.Instance.isPause);
                // The Red Bucket character is not yet in battle while step 2 holds the pause; it
                // joins only after TutorialNext resumes the battle.
                Assert.DoesNotContain(BattleManager.Instance.InstantiatedPlayerCharacter, c => c.ID == "Red Bucket");
                game.Do("click TutorialNext");
                Assert.False(BattleManager.Instance.isPause);
                Assert.Contains(BattleManager.Instance.InstantiatedPlayerCharacter, c => c.ID == "Red Bucket");
                game.Do("wait 4");
                Assert.True(Shows("Tutorial Battle 3"));
                game.Do("click TutorialNext");
                TutorialBattle tutorial = Object.FindObjectOfType<TutorialBattle>();
                Assert.False(tutorial.TutorialActive);
                Assert.Equal("Tutorial Battle", tutorial.LastTutorialID);

                TutorialBattleWinUI win = ((TutorialBattleUI)BattleManager.Instance.BattleUI).WinUI;
                // Attacks until the win screen appears, capped at 30 rounds so the test cannot
                // loop forever.
                for (int i = 0; i < 30 && !win.Background.gameObject.activeSelf; i++)
                {
                    game.Do("click Character1", "click Character2", "click Character3");
                }
                Assert.True(BattleManager.Instance.PlayerWin);
                Assert.True(win.Background.gameObject.activeSelf);
                game.Do("wait 12");
                Assert.Equal("8000", win.CoinsReward.text);
                game.Do("click NextButton", "wait 3");
                Assert.Equal("UI", game.Scene);
                // After the tutorial battle the menu has four cards in the inventory and asks for
                // a name.
                Assert.Equal(4, Save.CardInventory.Count);
                Assert.True(Shows("NameOKButton"));
            }
        }
    }
}
