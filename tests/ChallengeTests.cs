/*
 * Two tests drive the challenge screen through the same command strings a player would use. The
 * first picks a three-card deck, starts the battle and fights it to the win panel, reward and
 * return to the menu. The second fills the third slot while the second stays empty and checks that
 * the gap is left out of the battle. Each test builds a Game, so it runs in its own data folder
 * and the engine is reset when it ends.
 */
using System.Linq;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class ChallengeTests
    {
        [Fact]
        public void ADeckIsPickedAndTheChallengeIsFoughtToItsPanel()
        {
            using (Game game = new Game())
            {
                // Reseeds with the same value Game's constructor uses, so the battle's random
                // draws start from a known point here.
                Random.InitState(1);
                SceneManager.LoadScene("UI");
                Engine.Step();
                game.Do("type NameInput Ayu", "click NameOKButton", "click ChallengeButton");
                Assert.Equal(Host.Scenes.Challenge, game.Scene);

                game.Do("click DeckSlot1", "click SiPitungInfo");
                CardInfoData info = Object.FindObjectOfType<CardInfoData>();
                Assert.Equal("Health : 440", info.Health.text);
                Assert.Equal("Damage : 110", info.Damage.text);
                game.Do("click SiPitung", "click DeckSlot2", "click RedBucket", "click DeckSlot3", "click YellowCrusher");
                CardContainer deck = Object.FindObjectOfType<CardContainer>();
                // myCard is ordered by slot, not by the order of the picks.
                Assert.Equal(new[] { "Si Pitung", "Red Bucket", "Yellow Crusher" }, deck.myCard.Select(c => c.CardID));
                Assert.Equal("2", deck.cards[0].level.text);
                Assert.Equal("3", deck.cards[1].level.text);

                game.Do("click StartBattleButton");
                BattleManager battle = BattleManager.Instance;
                // Same, not Equal: the battle holds the deck's own list object, so a later change
                // to the deck would show in the battle.
                Assert.Same(deck.myCard, battle.TestingPlayerCardData);
                Assert.Equal(2, battle.PlayerSpawner.PlayerCharacterData[0].Level);
                game.Do("wait 2");
                Assert.Contains(battle.InstantiatedEnemyCharacter, c => c.ID == "Orange Magma");
                ChallangeBattleWinUI win = ((ChallangeBattleUI)battle.BattleUI).WinUI;
                // Each round clicks all three characters and stops as soon as the win buttons
                // show. The cap of 100 rounds keeps a battle that never ends from hanging the
                // test, and the asserts below then fail.
                for (int i = 0; i < 100 && !win.buttonPanel.activeSelf; i++)
                {
                    game.Do("click Character1", "click Character2", "click Character3");
                }
                Assert.True(win.buttonPanel.activeSelf);
                Assert.True(battle.PlayerWin);
                Assert.True(win.winPanels.activeSelf);
                Assert.False(win.losePanels.activeSelf);
                // The 20 seconds of waiting give the battle time to remove its defeated enemies.
                game.Do("wait 20");
                Assert.Empty(battle.InstantiatedEnemyCharacter);

                game.Do("click RewardButton", "wait 5");
                Assert.Equal("8000", win.CoinsReward.text);
                game.Do("click NextButton", "wait 3");
                Assert.Equal("UI", game.Scene);
            }
        }

        [Fact]
        public void ACardGoesToItsSlotPastAnEmptyOneAndTheGapIsLeftOutOfTheBattle()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                game.Do("type NameInput Ayu", "click NameOKButton", "click ChallengeButton");
                game.Do("click DeckSlot3", "click SiPitung", "click DeckSlot1", "click OrangeMagma");
                CardContainer deck = Object.FindObjectOfType<CardContainer>();
                // Index 2 is the third slot, which Si Pitung took while slots 1 and 2 were still
                // empty.
                Assert.Equal("2", deck.cards[2].level.text);
                // The null-conditional is needed because the empty slot holds a null card, which
                // keeps its place in the list.
                Assert.Equal(new[] { "Orange Magma", null, "Si Pitung" }, deck.myCard.Select(c => c?.CardID));

                game.Do("click StartBattleButton");
                // The battle's list drops the null, so two cards reach it and the spawner gets two
                // characters.
                Assert.Equal(new[] { "Orange Magma", "Si Pitung" }, BattleManager.Instance.TestingPlayerCardData.Select(c => c.CardID));
                Assert.Equal(2, BattleManager.Instance.PlayerSpawner.PlayerCharacterData.Count);
            }
        }
    }
}
