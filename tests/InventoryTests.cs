using Host;
using Quanenex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The inventory and party (J8); the card detail, upgrade, frames and evolve (J9).</summary>
    public class InventoryTests
    {
        // The menu scene, started afresh in the same data folder; the save it holds.
        private static SaveData StartMenu()
        {
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene("UI");
            Engine.Step();
            return GlobalManager.Instance.m_Data.SaveData;
        }

        // Test setup: a card of the save at that level, card XP and stock.
        private static CardData Card(SaveData save, string id, CardType type, int level, int xp, int stock)
        {
            CardData card = save.AddCard(id, type, 0);
            card.CardLevel = new Currency(level);
            card.CardXP = xp;
            card.CardStock = new Currency(stock);
            return card;
        }

        [Fact]
        public void CardsAreDraggedIntoAndOutOfTheParty()
        {
            using (Game game = new Game())
            {
                StartMenu();
                // A card already in the party cannot be dragged from its tile.
                game.Do("click InventoryTab", "drag OrangeMagma Slot5", "drag FireBolt Slot4", "drag Slot1 DropReceiver");
                Assert.Equal("4", Player.Find("Slot4/ManaUsageParent/ManaUsage").GetComponent<Text>().text);
                Assert.Null(Player.Find("Slot1/ManaUsageParent"));
                Assert.Equal(new[] { "", "Red Bucket", "Yellow Crusher", "Fire Bolt", "", "" }, StartMenu().Party);
            }
        }

        [Fact]
        public void ACancelledDragLeavesNoCardForALaterDrop()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                // Slot1's card is dropped on nothing; then an empty slot is dragged onto another.
                game.Do("click InventoryTab", "drag Slot1 nowhere", "drag Slot5 Slot6", "drag FireBolt nowhere", "drag Slot4 Slot5");
                Assert.Equal(new[] { "Orange Magma", "Red Bucket", "Yellow Crusher", "", "", "" }, save.Party);
            }
        }

        [Fact]
        public void ACardIsUpgradedFramesAreBoughtAndTwoMaxCardsAreFused()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                Card(save, "Orange Magma", CardType.Character, 10, 199, 45);
                Card(save, "Mister Tukal", CardType.Character, 1, 0, 0).CardStockBuyCount = 1;
                save.Gems = new Currency(30);
                game.Do("click InventoryTab", "click OrangeMagma", "click LevelUpgradeButton", "show");
                Assert.Contains("Card XP not Enough !", game.Screen.ToString());
                Assert.Equal(10, save.GetCard("Orange Magma").CardLevel.DisplayLong);

                // A skill shows while it is held.
                EventSystem.Press(Player.Find("Skill1"));
                Assert.Equal("Cleve", Build.Field<Text>(UserInterface.Instance.CharacterDetailUI, "SkillNameText").text);
                EventSystem.Release(Player.Find("Skill1"));

                save.GetCard("Orange Magma").CardXP = 200;
                game.Do("click LevelUpgradeButton", "show", "click CloseButton");
                Assert.Contains("Level: Level 11/ 40", game.Screen.ToString());

                // Alpha frames cost gems: 20 for the second, 40 for the third (refused with 10).
                game.Do("click MisterTukal", "click LevelFrameBuyButton", "click LevelFrameBuyButton", "click CloseButton");
                Assert.Equal(10, save.Gems.DisplayLong);

                Card(save, "Red Bucket", CardType.Character, 40, 0, 5);
                Card(save, "Yellow Crusher", CardType.Character, 40, 0, 5);
                game.Do("click GundalaPetir", "show", "click evolveGem");
                Assert.Contains("robot1FrameLabel: 5/5", game.Screen.ToString());

                save = StartMenu();
                Assert.Equal(7600, save.Coins.DisplayLong);
                Assert.Equal(1, save.GetCard("Mister Tukal").CardStock.DisplayLong);
                Assert.Equal(100, save.GetCard("Gundala Petir").CardStock.DisplayLong);
                Assert.Equal(11, save.GetCard("Orange Magma").CardLevel.DisplayLong);
                Assert.Equal(1, save.GetCard("Red Bucket").CardLevel.DisplayLong);
                Assert.Equal(0, save.GetCard("Yellow Crusher").CardStock.DisplayLong);
            }
        }

        [Fact]
        public void ASpellUpgradeAsksItsOwnRanksXP()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                // Liquid Splash is Beta: 600 XP at level 10; the last character shown is Basic (200).
                Card(save, "Liquid Splash", CardType.Spell, 10, 200, 200);
                game.Do("click InventoryTab", "click OrangeMagma", "click CloseButton", "click LiquidSplash", "click LevelUpgradeButton");
                Assert.Equal(10, save.GetCard("Liquid Splash").CardLevel.DisplayLong);
                save.GetCard("Liquid Splash").CardXP = 600;
                game.Do("click LevelUpgradeButton");
                Assert.Equal(11, save.GetCard("Liquid Splash").CardLevel.DisplayLong);
            }
        }
    }
}
