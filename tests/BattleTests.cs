using System.Linq;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The core loop: chapter map and fight screen (J5), battle (J6, with its helpers J25) and the
    /// result screens (J7), played with the start program's commands.
    /// </summary>
    public class BattleTests
    {
        private static SaveData Save
        {
            get { return GlobalManager.Instance.m_Data.SaveData; }
        }

        /// <summary>The menu, then stage 1's fight screen, then Fight and a tap once the battle has loaded.</summary>
        private static void StartStageOne(Game game)
        {
            SceneManager.LoadScene("UI");
            Engine.Step();
            game.Do("wait 2", "click Stage1", "wait 2", "click FightButton", "wait 4", "tap 0 0", "wait 1");
        }

        /// <summary>Spawns the whole party over and over until the battle is over.</summary>
        private static void SpawnUntilTheEnd(Game game)
        {
            for (int round = 0; round < 40 && BattleManager.Instance.BattleOn; round++)
            {
                game.Do("click Character1", "click Character2", "click Character3");
            }
        }

        [Fact]
        public void AStageOpensTheFightScreenAndChangingTheOpponentCostsGems()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                // Stage 2 is locked until stage 1 is won.
                game.Do("wait 2", "click Stage2", "wait 2");
                Assert.False(UserInterface.Instance.FightUI.Background.gameObject.activeSelf);
                game.Do("click Stage1", "wait 2", "show");
                Assert.Contains("PlayerPowerText: Power : 180", game.Screen.ToString());
                Assert.Contains("EnemyPowerText: Power : 120", game.Screen.ToString());
                Assert.Equal(2, Save.GetStageEnemiesData("Chapter 1 - 1").Count);

                // From chapter 4 the enemy team is rolled to the party's size; changing it takes 10 gems.
                Save.CurrentChapter = "Chapter 4";
                Save.CompleteStage("Chapter 1 - 5");
                Save.Gems = new Currency(5);
                game.Do("click FightUI/Background/Container/CancelButton", "click Stage1", "wait 2");
                Assert.Equal(3, Save.GetStageEnemiesData("Chapter 4 - 1").Count);
                string before = string.Join(",", Save.GetStageEnemiesData("Chapter 4 - 1").Select(c => c.CardID + c.CardLevel.Display));
                game.Do("click ChangeOpponentWithGemsButton", "wait 1");
                Assert.Equal(5, Save.Gems.DisplayLong);
                Assert.Equal(before, string.Join(",", Save.GetStageEnemiesData("Chapter 4 - 1").Select(c => c.CardID + c.CardLevel.Display)));

                // Fight hands the stage to the loading screen, which loads the battle.
                game.Do("click FightButton", "wait 4");
                Assert.Equal("Battle", game.Scene);
                Assert.Equal("Chapter 4 - 1", LoadingManager.Instance.BattleBridgeData.BattleStageData.ID);
            }
        }

        [Fact]
        public void ABattleSpendsManaPutsUnitsOnTheLaneAndEndsWhenAnAvatarFalls()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                Save.Party[3] = "Fire Bolt";
                game.Do("wait 2", "click Stage1", "wait 2", "click FightButton", "wait 4", "tap 0 0", "wait 1");
                BattleManager battle = BattleManager.Instance;
                Assert.True(battle.BattleOn);
                Assert.True(GameObject.Find("BG1") != null && GameObject.Find("BG2") == null);

                // A coin drop pays once, however often it is tapped.
                Object.FindObjectOfType<DropItem>().showDropInFreeSlot(Vector2.zero, 0);
                game.Do("click Drop1", "click Drop1", "click Drop1");
                Assert.Equal(8000 + int.Parse(GameObject.Find("DropText").GetComponent<Text>().text), Save.Coins.DisplayLong);

                // A spawn costs its mana (3, while mana refills 2 a second).
                game.Do("click Character1");
                Assert.InRange(battle.PlayerSpawner.Mana, 8.9f, 9.1f);
                Assert.Single(battle.InstantiatedPlayerCharacter);
                game.Do("wait 3");
                Assert.NotEmpty(battle.InstantiatedEnemyCharacter);

                // The spell is readied by its button and cast by a tap on the field: 4 mana.
                Assert.Equal(10f, battle.PlayerSpawner.Mana, 1);
                game.Do("click Spell1");
                // While it is aimed, a spawn button that is ready stays greyed.
                Assert.Equal(GlobalManager.Instance.m_Resource.MaterialGreyscaleUI, battle.BattleUI.CharacterSpawner[1].CharacterSpawnBG.material);
                game.Do("tap 0 -2");
                Assert.InRange(battle.PlayerSpawner.Mana, 7.8f, 8.1f);

                // Units meet, hit (numbers and health bars follow) and the battle ends.
                game.Do("wait 4");
                Assert.NotEmpty(battle.BattleUI.DamageHitHUD.HitTexts);
                Assert.Contains(Object.FindObjectsOfType<CharacterUI>(), c => c.HealthBar.fillAmount < 1f);
                SpawnUntilTheEnd(game);
                Assert.False(battle.BattleOn);
                Assert.Equal(battle.PlayerWin, battle.EnemySpawner.Health <= 0);
                Assert.All(battle.BattleUI.HitSpark.HitSpark, s => Assert.False(s.gameObject.activeSelf));
                game.Do("wait 6");
                Assert.Equal("UI", game.Scene);
            }
        }

        [Fact]
        public void HealLeavesTheHealedUnitsInTheBattleWithTheirCostumeHealth()
        {
            using (Game game = new Game())
            {
                // Beskap (Fighter health +20%) is bought and worn: Orange Magma, a Fighter, starts with it.
                SceneManager.LoadScene("UI");
                Engine.Step();
                game.Do("click InventoryTab", "click CostumeButton", "click bodyCategory", "click Beskap", "click buyButton", "click buyButton");
                StartStageOne(game);
                game.Do("click Character1");
                BattleManager battle = BattleManager.Instance;
                BasicBehaviour fighter = battle.InstantiatedPlayerCharacter[0];
                float full = fighter.Health;
                CharacterSkillResource heal = GlobalManager.Instance.m_Resource.GetSkill("Heal");
                for (int i = 0; i < 30; i++)
                {
                    heal.OnAttack(fighter);
                }
                Assert.Equal(full, fighter.Health, 3);
                game.Do("click Character2", "click Character3");
                int units = battle.InstantiatedPlayerCharacter.Count;
                Assert.True(units >= 2);
                for (int i = 0; i < 30; i++)
                {
                    heal.OnAttack(battle.InstantiatedPlayerCharacter[0]);
                }
                Assert.Equal(units, battle.InstantiatedPlayerCharacter.Count);
            }
        }

        [Fact]
        public void AKnockedBackUnitLeavesTheAvatarItCannotReachAndASlowedOneWaitsLonger()
        {
            using (Game game = new Game())
            {
                StartStageOne(game);
                game.Do("wait 5");
                BattleManager battle = BattleManager.Instance;
                Collider2D avatar = battle.PlayerSpawner.GetComponent<Collider2D>();
                Assert.Contains(battle.InstantiatedEnemyCharacter, e => e.Targets.Contains(avatar));

                // Knocked back out of the avatar's reach, the enemies meet a new unit: it alone is their target.
                battle.InstantiatedEnemyCharacter.ForEach(e => e.setKnockback(5f));
                game.Do("click Character1");
                Assert.Contains(battle.InstantiatedEnemyCharacter, e => e.Targets.Count > 0);
                Assert.All(battle.InstantiatedEnemyCharacter, e => Assert.DoesNotContain(avatar, e.Targets));

                // A half slow makes the wait between attacks half as long again, until it wears off.
                BasicBehaviour unit = battle.InstantiatedEnemyCharacter[0];
                unit.setSlowDown(new SlowParameter { timer = 2f, percentage = 0.5f });
                Assert.Equal(unit.AttackSpeed * 1.5f, unit.mAttackSpeed, 3);
                game.Do("wait 3");
                Assert.Equal(unit.AttackSpeed, unit.mAttackSpeed, 3);
            }
        }

        [Fact]
        public void AFireSpellHitsTheUnitsListedAfterOneDestroyedBeforeItsDamage()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                Save.Party[3] = "Fire Bolt";
                game.Do("wait 2", "click Stage1", "wait 2", "click FightButton", "wait 4", "tap 0 0", "wait 6");
                // Two Orange Magmas strike the avatar side by side; the first is gone before the spell's damage frame.
                BattleManager battle = BattleManager.Instance;
                BasicBehaviour first = battle.InstantiatedEnemyCharacter[0], second = battle.InstantiatedEnemyCharacter[2];
                Assert.Equal(first.transform.position.x, second.transform.position.x, 3);
                float health = second.Health;
                game.Do("click Spell1");
                Input.Tap(new Vector3(second.transform.position.x, -2f, 0f));
                Engine.Step();
                Engine.Step();
                Engine.Step();
                first.destroyMe();
                game.Do("wait 1");
                Assert.Equal(health - battle.CurrentSpell.Damage, second.Health, 3);
            }
        }

        [Fact]
        public void AWinPaysCoinsAndExperienceAndMarksTheStage()
        {
            using (Game game = new Game())
            {
                StartStageOne(game);
                SpawnUntilTheEnd(game);
                // The double-reward offer waits for the reveal, and then pays once.
                game.Do("wait 6", "tap 0 0", "wait 1", "click DoubleRewardButton", "wait 7", "show");
                string screen = game.Screen.ToString();
                Assert.Contains("CoinsReward: 100", screen);
                Assert.Contains("ExperienceReward: 200", screen);
                Assert.Contains("LevelText: Level 2", screen);
                Assert.Contains("xpIncreaseLabel: EXP :+200", screen);
                // 100 for the stage, 1000 for reaching level 2; 200 XP spent on the level.
                Assert.Equal(9100, Save.Coins.DisplayLong);
                Assert.Equal(2, Save.PlayerLevel.DisplayLong);
                Assert.Equal(0, Save.Experience.DisplayLong);
                Assert.True(Save.HasStage("Chapter 1 - 1"));
                Assert.Equal(3, Save.GetCard("Orange Magma").CardStock.DisplayLong);
                Assert.Equal(3, Save.GetCard("Red Bucket").CardLevel.DisplayLong);
                game.Do("click DoubleRewardButton", "wait 3", "click DoubleRewardButton", "wait 3");
                Assert.Equal(9200, Save.Coins.DisplayLong);
            }
        }

        [Fact]
        public void ALossOffersARematch()
        {
            using (Game game = new Game())
            {
                StartStageOne(game);
                game.Do("wait 60");
                Assert.False(BattleManager.Instance.PlayerWin);
                game.Do("wait 6", "tap 0 0", "wait 2", "show");
                Assert.Contains("RematchButton", game.Screen.ToString());
                Assert.Equal(8000, Save.Coins.DisplayLong);
                Assert.False(Save.HasStage("Chapter 1 - 1"));
                game.Do("click RematchButton", "wait 1");
                Assert.True(UserInterface.Instance.FightUI.Background.gameObject.activeSelf);
                Assert.Equal("Chapter 1 - 1", UserInterface.Instance.FightUI.CurrentStageData.ID);
            }
        }

        [Fact]
        public void TheUnlimitedStagePaysForTheWavesWon()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                Save.CurrentChapter = "Chapter 4";
                Save.CompleteStage("Chapter 1 - 5");
                Save.CompleteStage("Chapter 4 - 1");
                UserInterface.Instance.Chapter.InitializeStages();
                // A lost run pays nothing for its first wave, a won one pays the wave's 50 coins.
                foreach (bool win in new[] { false, true })
                {
                    game.Do("wait 2", "click Stage6", "wait 2", "click FightButton", "wait 4", "tap 0 0", "wait 1");
                    Assert.Equal("50", BattleManager.Instance.BattleUI.UnlimitedCoinsReward.text);
                    if (win)
                    {
                        SpawnUntilTheEnd(game);
                    }
                    game.Do("wait 60", "tap 0 0", "wait 8");
                    Assert.Equal(win ? "50" : "0", UserInterface.Instance.UnlimitedFighEndtUI.CoinsReward.text);
                    Assert.Equal(win ? 8050 : 8000, Save.Coins.DisplayLong);
                    // The ad doubles the coins once, however often its button is clicked.
                    game.Do("click DoubleRewardButton", "wait 3", "click DoubleRewardButton", "wait 3");
                    Assert.Equal(win ? 8100 : 8000, Save.Coins.DisplayLong);
                    game.Do("click UnlimitedFighEndtUI/Background/Container/NextButton");
                }
            }
        }

        [Fact]
        public void TheChaptersLastStagePaysTheChapterRewardAndOpensTheNextChapter()
        {
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                Save.CompleteStage("Chapter 1 - 1");
                Save.CompleteStage("Chapter 1 - 2");
                Save.CompleteStage("Chapter 1 - 3");
                Save.CompleteStage("Chapter 1 - 4");
                UserInterface.Instance.Chapter.InitializeStages();
                game.Do("click Stage5", "wait 8");
                Assert.Equal(8500, Save.Coins.DisplayLong);
                Assert.Equal(60, Save.Gems.DisplayLong);
                Assert.Equal(5, Save.GetCard("Si Pitung").CardStock.DisplayLong);
                Assert.Equal("Chapter 4", Save.CurrentChapter);
                game.Do("click ChapterReward/Background/Container/NextButton", "show");
                Assert.Contains("ChapterName: Chapter 4", game.Screen.ToString());
            }
        }
    }
}
