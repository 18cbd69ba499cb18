/*
 * Tests PVP battles, the PVP chest and reward screens, and redeem codes. Most tests create a
 * GameServer before the Game and post to it directly, both to set up rivals and wins and to read
 * back what the game reported. Menu loads the UI scene, names the player and marks stage 1-5
 * complete in the in-memory save, which is what opens PVP. The chest-skip test runs without a
 * server.
 */
using System;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>PVP against the game server stand-in (J15) and redeem codes (J16).</summary>
    public class PvpTests
    {
        // The menu of a named player who has cleared stage 1-5 (PVP opens from there).
        private static SaveData Menu(Game game)
        {
            // No engine reset here: Menu expects the fresh state that the Game constructor has
            // just set up.
            SceneManager.LoadScene("UI");
            Engine.Step();
            game.Do("type NameInput Hero", "click NameOKButton");
            SaveData save = GlobalManager.Instance.m_Data.SaveData;
            // The stage is marked only in memory and never saved; the tests all play on in the
            // same run.
            save.CompleteStage("Chapter 1 - 5");
            return save;
        }

        [Fact]
        public void APvpBattleIsFoughtReportedAndPaid()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                // A rival registers from another device, with one card in its party.
                server.Post("robotevolve/PVP/updateUserData", "user_id", "other-device", "user_name", "Rival", "level", "2");
                server.Post("robotevolve/PVP/updateUserInventory", "referal_id", "1", "character1_id", "Red Bucket", "character1_level", "1");
                SaveData save = Menu(game);
                save.pvpChestCounter = 2;

                game.Do("click PVPTab", "wait 2", "click LeagueRow(Clone)", "wait 1");
                // The rival took user 1 (its inventory went to referal_id 1), so the player is
                // given ID 2.
                Assert.Equal("2", save.PVPData.UserID);
                PVPDetailPlayerUI rival = UserInterface.Instance.PVPUI.PlayerDetail;
                Assert.Equal("Rival", rival.UserName.text);
                Assert.True(rival.Teammates[0].gameObject.activeSelf);
                // The rival has one card in its party, so only the first teammate slot is shown.
                Assert.False(rival.Teammates[1].gameObject.activeSelf);

                game.Do("click CloseRival", "click FightButton", "wait 1");
                // The fight's stage is built from the rival's party.
                Assert.Equal("Red Bucket", UserInterface.Instance.FightUI.CurrentStageData.Cards[0].CardID);
                game.Do("click FightButton", "wait 3", "tap 0 0", "wait 3");
                // A fixed 12 rounds of clicks, each with 2 seconds of waiting, are enough to
                // finish the fight; the medal check below confirms the win.
                for (int i = 0; i < 12; i++)
                {
                    game.Do("click Character1", "click Character2", "click Character3", "wait 2");
                }
                game.Do("wait 20", "tap 0 0", "wait 6");
                Assert.Equal("30", UserInterface.Instance.PVPUI.PVPBattleEnd.WinMedalReward.text);
                // The server now holds the 30 medals that the end screen showed for player 2.
                Assert.Equal("{\"win\":30}", server.Post("robotevolve/PVP/getUserWin", "referal_id", "2"));

                // Back home the coin chest waits out its cooldown; gems skip it, and it stays open.
                game.Do("click PVPEndNextButton", "wait 3", "click skipCoin", "click PVPTab", "wait 2", "show");
                Assert.Contains("WinText: 30", game.Screen.ToString());
                // Skipping the coin chest's cooldown cost 10 gems: 50 - 10 = 40.
                Assert.Equal(40, save.Gems.DisplayLong);
                game.Do("click CoinChest", "click PVPGetRewardButton", "wait 5");
                Assert.Equal(1, save.chestOpen);
                Assert.True(save.Coins.DisplayLong > 8000);
                // The opened chest paid coins on top of the starting 8000 and 5 Si Pitung cards.
                Assert.Equal(5, save.GetCard("Si Pitung").CardStock.DisplayLong);
            }
        }

        [Fact]
        public void PvpOpensOnceChapterOnesLastStageIsDone()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                SceneManager.LoadScene("UI");
                Engine.Step();
                game.Do("type NameInput Hero", "click NameOKButton");
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                // Only stages 1 to 4 are completed, and InitializeStages refreshes the stage
                // buttons, so the PVP tab below still refuses.
                for (int i = 1; i <= 4; i++)
                {
                    save.CompleteStage("Chapter 1 - " + i);
                }
                UserInterface.Instance.Chapter.InitializeStages();
                game.Do("wait 2", "click PVPTab", "show");
                Assert.Contains("NoticeText: Complete stage 5 of chapter 1 first", game.Screen.ToString());
                Assert.False(UserInterface.Instance.PVPUI.Background.gameObject.activeSelf);

                // The chapter's last stage marks "Chapter 1 - 5", the stage PVP waits for.
                game.Do("click Stage5", "wait 8", "click ChapterReward/Background/Container/NextButton", "click PVPTab", "wait 2");
                Assert.True(save.HasStage("Chapter 1 - 5"));
                Assert.True(UserInterface.Instance.PVPUI.Background.gameObject.activeSelf);
            }
        }

        [Fact]
        public void AGemSkipOfThePvpChestOutlastsTheNextRefresh()
        {
            using (Game game = new Game())
            {
                SaveData save = Menu(game);
                // Setup: the third chest is counting down from now, so without a skip it would not
                // yet be ready.
                save.pvpChestCounter = 3;
                save.pvpChestCoinLastActive = DateTime.Now;
                game.Do("click PVPTab", "click skipCoin", "click PVPTab");
                // Opening the tab a second time refreshes the chests, and the skipped third chest
                // still stays usable.
                Assert.True(UserInterface.Instance.PVPUI.PVPChest[2].GetComponent<Button>().interactable);
            }
        }

        [Fact]
        public void AFightWithNoOpponentLiftsTheLoadingScreen()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                Menu(game);
                game.Do("click PVPTab", "wait 2", "click FightButton", "wait 2");
                // With no rival registered on the server, the fight finds no opponent, and the
                // loading screen must not be left showing.
                Assert.False(UserInterface.Instance.LoadingBackground.gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheRewardScreenWaitsForItsCardsAndSearchFindsThePlayersRow()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                Menu(game);
                game.Do("click PVPTab", "wait 2");
                // The player is user 1 here because no rival registered first, so this gives the
                // player a win to claim.
                server.Post("robotevolve/PVP/reportUserWin", "referal_id", "1");
                game.Do("click PVPTab", "wait 2", "click PVPGetRewardButton", "click PVPRewardNextButton");
                PVPRewardUI reward = UserInterface.Instance.PVPUI.PVPGetRewardUI;
                // Clicking Next before the cards have appeared leaves the reward screen open;
                // after 3 seconds of waiting the same click closes it.
                Assert.True(reward.Background.gameObject.activeSelf);
                game.Do("wait 3", "click PVPRewardNextButton");
                Assert.False(reward.Background.gameObject.activeSelf);

                game.Do("click PlayerSearchButton", "wait 0.5");
                // The search scrolls to the player's own row, whose image is red.
                Assert.Equal(Color.red, UnityEngine.Object.FindObjectOfType<PVPLeagueItem>().MainImage.color);
            }
        }

        [Fact]
        public void ARedeemCodePaysOnceAndIsThenRefused()
        {
            using (GameServer server = new GameServer())
            using (Game game = new Game())
            {
                SaveData save = Menu(game);
                game.Do("click OptionsTab", "click RedeemButton", "type RedeemCode WELCOME100", "click RedeemExecute");
                // The code paid 100 coins and 10 gems on top of 8000 and 50.
                Assert.Equal(8100, save.Coins.DisplayLong);
                Assert.Equal(60, save.Gems.DisplayLong);
                // After the first use, the server answers that the code is no longer available.
                Assert.Equal("noavail", server.Post("robotevolvetab/services.php", "command", "redeemBinary", "code", "WELCOME100"));

                // A used code and an unknown code give different notices, and neither pays
                // anything.
                game.Do("click RedeemButton", "type RedeemCode WELCOME100", "click RedeemExecute", "type RedeemCode NOSUCHCODE", "click RedeemExecute", "show");
                Assert.Contains("NoticeText: This code has already been used", game.Screen.ToString());
                Assert.Contains("NoticeText: This code is not valid", game.Screen.ToString());
                Assert.Equal(8100, save.Coins.DisplayLong);
            }
        }
    }
}
