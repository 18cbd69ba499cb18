/*
 * Drives a daily reward calendar. On Start, and only when the tutorial's last recorded ID is
 * "Launch Spell", it wires the day buttons, shows the panel if today's date is later than the
 * saved claim date, and enables only the day at the saved counter. GetReward pays out a day only
 * when its index equals that counter. It multiplies coins, gems and hero cards when the VIP level
 * is high enough, grants chests through the chest reward UI, advances or wraps the counter, stores
 * the claim time and saves.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    [System.Serializable]
    public class RewardPrize
    {
        public Button getReward;
        public GameObject takenLabel;

        //Curency
        public int coin;
        public int gems;

        //Card Inventory
        public string heroCard;
        public int heroCardAmount;

        //Chest inventory
        public chestPrize chest;

        //VIP multiplier
        public vipBonusType VIPs;
        public int VIPPrizeMultiplier;
    }

    public class DailyRewardManager : BaseClass
    {
        public GameObject DailyRewardPanel;

        public bool canGetReward;

        public Button ambil;

        public List<RewardPrize> theReward = new List<RewardPrize>();

        private void Start()
        {
            if (Data.SaveData.Tutorial.LastTutorialID == "Launch Spell")
            {
                GiveButtonListener();
                DateChecker();
                checkAvaliableReward();
            }
        }

        public void GiveButtonListener()
        {
            for (int i = 0; i < theReward.Count; i++)
            {
                // Copies the loop index so each listener keeps its own day; a for loop's variable
                // is shared, so capturing i directly would give every button the value left after
                // the loop ends.
                int _id = i;
                theReward[i].getReward.onClick.AddListener(() =>
                {
                    GetReward(_id);
                });
            }

            // The single claim button always asks for the counter's current day, so it always
            // passes the check in GetReward.
            ambil.onClick.AddListener(() =>
            {
                GetReward(Data.SaveData.dailyRewardCounter);
            });
        }

        public void DateChecker()
        {
            // Compares calendar dates only. A claim saved at 23:59 makes the reward available
            // again at 00:01 the next day, while any later time on the same day keeps it closed.
            if (System.DateTime.Now.Date > Data.SaveData.currentDailyDate.Date)
            {
                DailyRewardPanel.SetActive(true);
                canGetReward = true;
            }
            else
            {
                DailyRewardPanel.SetActive(false);
                canGetReward = false;
            }
        }

        /// <summary>
        /// Marks days before the counter as taken and enables only the current day.
        /// </summary>
        public void checkAvaliableReward()
        {
            //Matiin semua tombol
            for (int i = 0; i < theReward.Count; i++)
            {
                theReward[i].getReward.interactable = false;
                theReward[i].takenLabel.SetActive(false);
            }

            // dailyRewardCounter must stay below theReward.Count, because the entry at the counter
            // index is enabled after this loop; GetReward wraps the counter to keep that true.
            for (int i = 0; i < Data.SaveData.dailyRewardCounter; i++)
            {
                theReward[i].getReward.interactable = false;
                theReward[i].takenLabel.SetActive(true);
            }
            //Hasilkan reward
            theReward[Data.SaveData.dailyRewardCounter].getReward.interactable = true;
        }

        public void GetReward(int id) 
        {
            // Any other id, such as the button of an earlier day, does nothing.
            if (Data.SaveData.dailyRewardCounter == id)
            {
                int coins = theReward[id].coin;
                int gems = theReward[id].gems;
                int heroCards = theReward[id].heroCardAmount;

                // Each tier needs VIP.VipLevel to be at least its number. For example, a vip2 day
                // with multiplier 3 and 100 coins pays 300 to a level 2 or 3 player but 100 to a
                // level 1 player. Any other VIPs value keeps the base amounts.
                if (theReward[id].VIPs == vipBonusType.vip1)
                {
                    if (VIP.VipLevel >= 1)
                    {
                        coins *= theReward[id].VIPPrizeMultiplier;
                        gems *= theReward[id].VIPPrizeMultiplier;
                        heroCards *= theReward[id].VIPPrizeMultiplier;
                    }
                }
                else if (theReward[id].VIPs == vipBonusType.vip2)
                {
                    if (VIP.VipLevel >= 2)
                    {
                        coins *= theReward[id].VIPPrizeMultiplier;
                        gems *= theReward[id].VIPPrizeMultiplier;
                        heroCards *= theReward[id].VIPPrizeMultiplier;
                    }
                }
                else if (theReward[id].VIPs == vipBonusType.vip3)
                {
                    if (VIP.VipLevel >= 3)
                    {
                        coins *= theReward[id].VIPPrizeMultiplier;
                        gems *= theReward[id].VIPPrizeMultiplier;
                        heroCards *= theReward[id].VIPPrizeMultiplier;
                    }

                }
                else if (theReward[id].VIPs == vipBonusType.vip4)
                {
                    if (VIP.VipLevel >= 4)
                    {
                        coins *= theReward[id].VIPPrizeMultiplier;
                        gems *= theReward[id].VIPPrizeMultiplier;
                        heroCards *= theReward[id].VIPPrizeMultiplier;
                    }
                }
                else if (theReward[id].VIPs == vipBonusType.vip5)
                {
                    if (VIP.VipLevel >= 5)
                    {
                        coins *= theReward[id].VIPPrizeMultiplier;
                        gems *= theReward[id].VIPPrizeMultiplier;
                        heroCards *= theReward[id].VIPPrizeMultiplier;
                    }
                }

                // This tests the base amount rather than the scaled one, so a zero base pays
                // nothing whatever the multiplier is.
                if (theReward[id].coin > 0)
                {
                    Inventory.AddCoins(coins);
                }
                if (theReward[id].gems > 0)
                {
                    Inventory.AddGems(gems);
                }
                // Hero cards are added as character cards, using the same multiplied count.
                if (!string.IsNullOrEmpty(theReward[id].heroCard))
                {                
                        Data.SaveData.AddCard(theReward[id].heroCard, CardType.Character, heroCards);                    
                }
                // A chest prize pays as the shop's chest does, at no price.
                if (theReward[id].chest == chestPrize.normal)
                {
                    UI.ChestReward.GetChest1Action(10000, 100, 0, 1);
                }
                if (theReward[id].chest == chestPrize.rare)
                {
                    UI.ChestReward.GetChest2Action(20000, 250, 0, 2);
                }

                // Wraps after the last day: with seven days the counter goes from 6 to 0. The
                // refresh that follows then clears every taken label and enables day 0.
                if (Data.SaveData.dailyRewardCounter == theReward.Count - 1)
                {
                    Data.SaveData.dailyRewardCounter = 0;
                }
                else
                {
                    Data.SaveData.dailyRewardCounter++;
                }
                checkAvaliableReward();

                // Stores the full time, but DateChecker reads only its date part.
                Data.SaveData.currentDailyDate = System.DateTime.Now;
                Data.SaveGameData();

                DailyRewardPanel.SetActive(false);
                Notif.ShowNotification("Reward Claimed", 3);
            }
        }
    }
}
