using Host;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class CostumeTests
    {
        private static void LoadMenu()
        {
            SceneManager.LoadScene("UI");
            Engine.Step();
        }

        // Both dalang previews, the shop's and the inventory's, show the worn Blangkon.
        private static void BothWearBlangkon()
        {
            foreach (CustomDalangTatakan dalang in new[] { UserInterface.Instance.DalangCostumUI.tatakan, UserInterface.Instance.InventoryUI.CharSule.GetComponent<CustomDalangTatakan>() })
            {
                Assert.True(dalang.GroupKepala.Find(g => g.name == "Blangkon").acceccory[0].activeSelf);
            }
        }

        [Fact]
        public void ACostumeIsBoughtWornSeenInStatsAndKeptAfterARestart()
        {
            using (Game game = new Game())
            {
                LoadMenu();
                // 50 gems: the 30-gem Blangkon (Fighter damage +10%) is bought and worn; the 40-gem Beskap is refused.
                game.Do("click InventoryTab", "click CostumeButton", "click Blangkon", "click buyButton", "click buyButton",
                    "click bodyCategory", "click Beskap", "click buyButton", "show");
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                Assert.Equal(20, save.Gems.DisplayLong);
                Assert.Equal("Blangkon", save.UsedCostums.Kepala);
                Assert.True(save.ItemDalangData.costume.Find(c => c.name == "Blangkon").used);
                Assert.False(save.ItemDalangData.costume.Find(c => c.name == "Beskap").unlocked);
                Assert.Contains("fighterDamage: 10%", game.Screen.ToString());

                // Orange Magma (a Fighter, attack 80) shows 88 in its card and gets 88 in battle; Red Bucket (a Ranger) keeps 60.
                game.Do("click CostumeCloseButton", "click InventoryTab", "click OrangeMagma");
                BothWearBlangkon();
                Assert.Equal("88", UserInterface.Instance.CharacterDetailUI.Attack.text);
                game.Do("click CloseButton", "click RedBucket");
                Assert.Equal("60", UserInterface.Instance.CharacterDetailUI.Attack.text);
                game.Do("click CloseButton", "click ChapterTab", "click Stage1", "wait 2", "click FightButton", "wait 4", "tap 0 0", "wait 1", "click Character1");
                BasicBehaviour unit = BattleManager.Instance.InstantiatedPlayerCharacter[0];
                Assert.Equal("Orange Magma", unit.ID);
                Assert.Equal(88f, unit.Damage, 3);

                // A restart: the save brings the costume back to its slot and its tile.
                Engine.Reset();
                Scenes.Register();
                LoadMenu();
                Assert.Equal("Blangkon", GlobalManager.Instance.m_DalangCostum.Kepala.namaCostum);
                Assert.True(UserInterface.Instance.DalangCostumUI.CostumeUIContainer.Find(c => c.name == "Blangkon").costumeItemUi.used);
                Assert.Equal(20, GlobalManager.Instance.m_Data.SaveData.Gems.DisplayLong);
                game.Do("click InventoryTab");
                BothWearBlangkon();
            }
        }

        [Fact]
        public void TheWornTileClickedAfterAnotherBecomesTheSelection()
        {
            using (Game game = new Game())
            {
                LoadMenu();
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                save.Gems = new Currency(100);
                // Blangkon is bought and worn; Beskap is looked at, then the worn Blangkon clicked and the button pressed.
                game.Do("click InventoryTab", "click CostumeButton", "click Blangkon", "click buyButton", "click buyButton",
                    "click bodyCategory", "click Beskap", "click headCategory", "click Blangkon", "click buyButton");
                Assert.Equal("Used", UserInterface.Instance.DalangCostumUI.priceLabel.text);
                Assert.False(save.ItemDalangData.costume.Find(c => c.name == "Beskap").unlocked);
                Assert.Equal(70, save.Gems.DisplayLong);
            }
        }
    }
}
