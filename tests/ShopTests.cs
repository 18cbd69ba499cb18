/*
 * Tests the shop's gem and free chests, real-money packs, VIP levels and chests, the rate-review
 * pop-up and the daily reward, mostly by checking the text lines that "show" prints and the save's
 * totals. StartMenu restarts the menu in the same data folder and returns the save that was
 * loaded. StartPlayedMenu marks the battle tutorial as done, lets the test change the save, writes
 * it and restarts, so every change comes back from disk. Stock adds up the card stock of the whole
 * inventory, so a chest's card payout shows as a difference. Purchases fail unless
 * SetPaidForTests(true) is on.
 */
using System;
using System.Linq;
using Host;
using Quanenex;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>Shop chests (J10), purchases (J11), VIP (J12) and the daily reward (J13).</summary>
    public class ShopTests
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

        // Test setup: a save whose player finished the battle tutorial, changed as the test needs,
        // then the game started again on it.
        private static SaveData StartPlayedMenu(Action<SaveData> setup)
        {
            SaveData save = StartMenu();
            // The tutorial is marked done before setup runs, so setup can still override any
            // field.
            save.Tutorial.LastTutorialID = "Launch Spell";
            setup(save);
            GlobalManager.Instance.m_Data.SaveGameData();
            // Callers get the save read by the second start; the object passed to setup belonged
            // to the earlier run.
            return StartMenu();
        }

        private static long Stock(SaveData save)
        {
            // Summing over every card counts the payout even when it is spread over several cards;
            // an empty inventory gives 0.
            return save.CardInventory.Sum(c => c.CardStock.DisplayLong);
        }

        [Fact]
        public void GemChestsPayCardsAndCoinsAndTheFreeChestStartsItsCooldown()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                long stock = Stock(save);
                // Chest 1 takes all 50 starting gems and pays 10000 coins and 100 cards: 8000 +
                // 10000 = 18000.
                game.Do("click ShopTab", "click ButtonGetChest1", "show", "click ChestBuyButton", "wait 6", "show", "click ChestNextButton");
                Assert.Contains("CoinsAmount: 10000", game.Screen.ToString());
                Assert.Contains("CoinsText: 10000", game.Screen.ToString());
                Assert.Contains("StockCount: 100x", game.Screen.ToString());
                Assert.Contains("Gems: 0", game.Screen.ToString());
                Assert.Equal(18000, save.Coins.DisplayLong);
                Assert.Equal(0, save.Gems.DisplayLong);
                Assert.Equal(stock + 100, Stock(save));

                // 125 gems for chest 2: refused, nothing paid.
                game.Do("click ButtonGetChest2", "click ChestBuyButton", "show", "click ChestCloseButton");
                Assert.Contains("NoticeText: Not enough gems", game.Screen.ToString());
                Assert.Equal(18000, save.Coins.DisplayLong);
                Assert.Equal(stock + 100, Stock(save));

                // The free chest pays after the ad, then counts down its hour.
                game.Do("click FreeChestButton", "click ChestBuyButton", "wait 6", "show", "click ChestNextButton");
                Assert.Contains("CoinsText: 5000", game.Screen.ToString());
                Assert.Contains("StockCount: 25x", game.Screen.ToString());
                // The cooldown reads 00:59 because a few seconds of the hour have already passed
                // during the wait.
                Assert.Contains("FreeChestCooldownText: 00:59:", game.Screen.ToString());
                Assert.False(UserInterface.Instance.ChestReward.FreeChestButton.interactable);
                // Coins: 18000 + 5000 = 23000; cards: 100 + 25 = 125 over the starting stock.
                Assert.Equal(23000, save.Coins.DisplayLong);
                Assert.Equal(stock + 125, Stock(save));
            }
        }

        [Fact]
        public void FiveGemChestsPayFiveCards()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                // Gems are set directly on the in-memory save; no restart is needed, since the
                // test reads the same object.
                save.Gems = new Currency(1000);
                long stock = Stock(save);
                game.Do("click ShopTab", "click ButtonGetChest4", "click ChestBuyButton", "wait 12", "click ChestNextButton",
                    "click ButtonGetChest5", "click ChestBuyButton", "wait 14", "show");
                Assert.Contains("CoinsText: 160000", game.Screen.ToString());
                // Chest 4 costs 275 gems and chest 5 costs 350, which leaves 1000 - 625 = 375.
                Assert.Equal(1000 - 275 - 350, save.Gems.DisplayLong);
                Assert.Equal(8000 + 80000 + 160000, save.Coins.DisplayLong);
                // Chest 4 paid 80000 coins and 700 cards, and chest 5 paid 160000 coins and 1000
                // cards.
                Assert.Equal(stock + 700 + 1000, Stock(save));
            }
        }

        [Fact]
        public void AnUnpaidStarterPackGrantsNothingAndIsOfferedOnceADay()
        {
            using (Game game = new Game())
            {
                // No changes beyond the finished tutorial; the starter pack offer shows up a few
                // seconds after the menu opens.
                StartPlayedMenu(s => { });
                game.Do("click TopupBonusCloseButton", "wait 3", "show", "click StarterpackBuyButton", "show");
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                Assert.Contains("hargaText: $0.01", game.Screen.ToString());
                Assert.Contains("NoticeText: Purchase Failed", game.Screen.ToString());
                Assert.Equal(8000, save.Coins.DisplayLong);
                Assert.Equal(50, save.Gems.DisplayLong);
                Assert.False(save.doneStarterPack);
                // Even a failed purchase records today as the offer's date, which is what keeps
                // the offer hidden for the rest of the day.
                Assert.Equal(DateTime.Now.Date, save.LastStarterPackActive.Date);

                // Started again the same day: no offer.
                StartMenu();
                game.Do("wait 3", "click StarterpackBuyButton");
                // Player prints this line when a click names no active object, so its presence
                // shows the offer stayed closed.
                Assert.Contains("(nothing active named StarterpackBuyButton)", game.Screen.ToString());
            }
        }

        [Fact]
        public void APaidStarterPackGrantsItsCoinsGemsAndCards()
        {
            using (Game game = new Game())
            {
                SaveData save = StartPlayedMenu(s => { });
                // The flag is static, so the finally block turns it off again even when a command
                // throws; otherwise later tests would see paid purchases.
                StandardPurchasingModule.SetPaidForTests(true);
                try
                {
                    game.Do("click TopupBonusCloseButton", "wait 3", "click StarterpackBuyButton", "wait 10");
                }
                finally
                {
                    StandardPurchasingModule.SetPaidForTests(false);
                }
                Assert.True(save.doneStarterPack);
                // Coins: 8000 + 50000 = 58000; gems: 50 + 500 = 550; plus 200 Gogon cards.
                Assert.Equal(58000, save.Coins.DisplayLong);
                Assert.Equal(550, save.Gems.DisplayLong);
                Assert.Equal(200, save.GetCard("Gogon").CardStock.DisplayLong);
            }
        }

        [Fact]
        public void APaidGemsPackPaysItsGemsTheVipBonusAndTheTopupReward()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                // Test setup: VIP 2 (10 bonus gems a pack) with 600 gems bought toward VIP 3's 1000.
                save.VipLevel = 2;
                save.GemsVIPHistory = new Currency(600);
                StandardPurchasingModule.SetPaidForTests(true);
                try
                {
                    // The second TopupNextButton click finds nothing active, as checked below,
                    // which shows the first click closed the screen.
                    game.Do("click TopupButton500", "click BuyGems1", "wait 6", "show", "click TopupNextButton", "click TopupNextButton");
                }
                finally
                {
                    StandardPurchasingModule.SetPaidForTests(false);
                }
                // 500 gems, 10 VIP bonus, 100 of the 500 tier's reward; 600 + 500 reach VIP 3.
                Assert.Contains("GemsText: 100", game.Screen.ToString());
                Assert.Contains("Gems: 660", game.Screen.ToString());
                Assert.Contains("VIPLabel: VIP3", game.Screen.ToString());
                Assert.Contains("(nothing active named TopupNextButton)", game.Screen.ToString());
                Assert.Equal(660, save.Gems.DisplayLong);
                // The 1000 that VIP 3 needed is taken from the 1100 gems bought, leaving 100
                // toward the next level.
                Assert.Equal(600 + 500 - 1000, save.GemsVIPHistory.DisplayLong);
                Assert.Equal(3, save.VipLevel);
                // Coins rise by 5000 (8000 to 13000), and Si Pitung gets 10 cards from the same
                // top-up.
                Assert.Equal(13000, save.Coins.DisplayLong);
                Assert.Equal(10, save.GetCard("Si Pitung").CardStock.DisplayLong);
            }
        }

        [Fact]
        public void TheRateReviewPopupOpensAtTheSecondBattleEndOfTheDay()
        {
            using (Game game = new Game())
            {
                // A started game (its save loaded) waits for the second battle end.
                StartMenu();
                SaveData save = StartMenu();
                // Test setup: two battles lost, each leaving through the lose screen's Continue.
                UserInterface.Instance.FightLoseUI.OpenPanel();
                // After the first loss of the day no pop-up opens, so closing it reports that
                // nothing is active.
                game.Do("click ContinueButton", "click RateReviewCloseButton");
                Assert.Contains("(nothing active named RateReviewCloseButton)", game.Screen.ToString());
                UserInterface.Instance.FightLoseUI.OpenPanel();
                game.Do("click ContinueButton", "click RateReviewCloseButton");
                // Counting the "nothing active" lines shows the count is still 1 after the second
                // loss: the close button was there to click, the pop-up is closed now and today's
                // date is saved.
                Assert.Equal(1, game.Screen.ToString().Split("(nothing active named RateReviewCloseButton)").Length - 1);
                Assert.False(UserInterface.Instance.RateReviewUI.Background.gameObject.activeSelf);
                Assert.Equal(DateTime.Now.Date, save.RateReviewLastOpenTime.Date);

                // A third the same day: not again.
                UserInterface.Instance.FightLoseUI.OpenPanel();
                game.Do("click ContinueButton", "click RateReviewCloseButton");
                // A second "nothing active" line shows that the third loss of the day opened no
                // pop-up.
                Assert.Equal(2, game.Screen.ToString().Split("(nothing active named RateReviewCloseButton)").Length - 1);
            }
        }

        [Fact]
        public void VipLevelFollowsTheGemsBoughtAndOpensItsChests()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                // Test setup: 1200 gems bought climb to VIP 3 (200, then 1000 more).
                save.GemsVIPHistory = new Currency(1200);
                game.Do("click ShopTab", "click VIPOpenButton", "click VIPTab3", "show");
                Assert.Equal(3, save.VipLevel);
                Assert.Contains("VIPLabel: VIP3", game.Screen.ToString());
                Assert.Contains("ProgressAmount: 0/5000", game.Screen.ToString());
                Assert.Equal(5000, UserInterface.Instance.VipUI.ProgressSlider.maxValue);
                // The pages are indexed from 0, so page 2 belongs to VIP tab 3.
                Assert.True(UserInterface.Instance.VipUI.VIPPanelPage[2].activeSelf);

                // The VIP 4 chest is refused; the VIP 2 chest pays for 50 gems.
                game.Do("click VIPTab4", "click vipChest4", "click BuyVIPChestButton", "show", "click CloseVIPChestButton");
                Assert.Contains("NoticeText: Anda Bukan VIP 4", game.Screen.ToString());
                // The refused chest takes no gems.
                Assert.Equal(50, save.Gems.DisplayLong);
                game.Do("click VIPTab2", "click vipChest2", "click BuyVIPChestButton", "wait 8");
                Assert.Equal(0, save.Gems.DisplayLong);
                // The VIP 2 chest costs all 50 gems and pays 25000 coins (8000 to 33000) and 150
                // Mister Tukal cards, and its button is disabled afterwards.
                Assert.Equal(33000, save.Coins.DisplayLong);
                Assert.Equal(150, save.GetCard("Mister Tukal").CardStock.DisplayLong);
                Assert.False(UserInterface.Instance.VipUI.vipChest2.interactable);
            }
        }

        [Fact]
        public void VipFivePagesShowTheDoneMarker()
        {
            using (Game game = new Game())
            {
                SaveData save = StartMenu();
                // Test setup: 31200 gems bought climb to VIP 5 (200, 1000, 5000, then 25000).
                save.GemsVIPHistory = new Currency(31200);
                game.Do("click ShopTab", "click VIPOpenButton", "click VIPTab2");
                Assert.Equal(5, save.VipLevel);
                Assert.True(UserInterface.Instance.VipUI.VIPDone.activeSelf);
            }
        }

        [Fact]
        public void TheDailyRewardIsClaimedOncePerCalendarDay()
        {
            using (Game game = new Game())
            {
                // Test setup: the calendar was last claimed yesterday.
                StartPlayedMenu(s => s.currentDailyDate = DateTime.Now.AddDays(-1));
                // The second click finds no ClaimButton, because claiming hides the button.
                game.Do("show", "click ClaimButton", "show", "click ClaimButton");
                SaveData save = GlobalManager.Instance.m_Data.SaveData;
                Assert.Contains("Day1Prize: 1000 Coins", game.Screen.ToString());
                Assert.Contains("NoticeText: Reward Claimed", game.Screen.ToString());
                Assert.Contains("(nothing active named ClaimButton)", game.Screen.ToString());
                // Day 1 pays 1000 coins: 8000 + 1000 = 9000.
                Assert.Equal(9000, save.Coins.DisplayLong);

                // The same day again: closed. The next day: the second prize.
                StartMenu();
                // Restarted on the same day, the claim stays closed and the coins stay at 9000.
                game.Do("click ClaimButton");
                Assert.Equal(9000, GlobalManager.Instance.m_Data.SaveData.Coins.DisplayLong);
                save = StartPlayedMenu(s => s.currentDailyDate = DateTime.Now.AddDays(-1));
                game.Do("click ClaimButton");
                Assert.Equal(9000, save.Coins.DisplayLong);
                Assert.Equal(60, save.Gems.DisplayLong);
                // Day 2 pays 10 gems instead of coins (50 to 60) and moves the counter from 1 to
                // 2.
                Assert.Equal(2, save.dailyRewardCounter);

                // Day 5's chest is given: it pays 10000 coins and 100 cards, and takes no gems.
                save = StartPlayedMenu(s => { s.currentDailyDate = DateTime.Now.AddDays(-1); s.dailyRewardCounter = 4; });
                long stock = Stock(save);
                game.Do("click ClaimButton", "wait 6");
                Assert.Equal(60, save.Gems.DisplayLong);
                Assert.Equal(19000, save.Coins.DisplayLong);
                // The day 5 chest adds 10000 coins (9000 to 19000) and 100 cards, and leaves the
                // gems at 60.
                Assert.Equal(stock + 100, Stock(save));
            }
        }
    }
}
