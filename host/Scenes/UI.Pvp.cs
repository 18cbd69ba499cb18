using Quanenex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// PVP (its tab is UI.Menu.cs's PVPTab): a league section for each PVPManager.LeagueData
        /// entry, the league row prefab, the home panel's chest track (nine slots, the coin, gem and
        /// card chests at 3, 6 and 9, with their gem skips, hidden until a cooldown shows them), the
        /// rival's six cards, the reward card slot; and the redeem-code panel (RedeemManager), opened
        /// from the options.
        /// </summary>
        static partial void Pvp(UserInterface ui)
        {
            PVPUI pvp = ui.PVPUI;
            PVPManager manager = (PVPManager)s_Made[typeof(PVPManager)];

            // The row prefab stands in for the scene object made for the ItemPrefab field.
            Object.DestroyImmediate(pvp.ItemPrefab.gameObject);
            PVPLeagueItem row = Build.Add<PVPLeagueItem>(null, "LeagueRow");
            row.MainButton = row.gameObject.AddComponent<Button>();
            pvp.ItemPrefab = Engine.MakePrefab(row.gameObject).GetComponent<PVPLeagueItem>();

            foreach (PVPLeagueData data in manager.LeagueData)
            {
                PVPLeague league = Build.Add<PVPLeague>(pvp.LeagueScroll.transform, data.id);
                league.id = data.id;
                league.leagueName = data.id + " League";
                pvp.Leagues.Add(league);
            }

            // The chest track is on the home panel, outside the PVP screen: its countdowns run (and
            // read the skip buttons' price texts) while that screen is closed. Nothing hides it.
            Transform home = pvp.HomePanel.transform;
            home.SetParent(pvp.transform, false);
            UnityAction[] chests = { pvp.PVPChestCoin, pvp.PVPChestGem, pvp.PVPChestCard };
            string[] names = { "CoinChest", "GemChest", "CardChest" };
            pvp.PVPChest = new GameObject[9];
            for (int i = 0; i < pvp.PVPChest.Length; i++)
            {
                pvp.PVPChest[i] = i % 3 == 2 ? Build.Button(home, names[i / 3], chests[i / 3]).gameObject : Build.Object("Win" + (i + 1), home);
                pvp.PVPChest[i].SetActive(false);
            }
            Button[] skips = { pvp.skipCoin, pvp.skipGem, pvp.skipCard };
            Text[] countdowns = { pvp.pvpChestCoinCooldownText, pvp.pvpChestGemCooldownText, pvp.pvpChestCardCooldownText };
            UnityAction[] skipped = { pvp.skipCoinPVPChest, pvp.skipGemsPVPChest, pvp.skipCardPVPChest };
            for (int i = 0; i < skips.Length; i++)
            {
                skips[i].transform.SetParent(home, false);
                countdowns[i].transform.SetParent(home, false);
                skips[i].gameObject.AddComponent<Text>();
                skips[i].onClick.AddListener(skipped[i]);
                skips[i].gameObject.SetActive(false);
            }

            // Buttons that show with others of the same name get names of their own.
            PVPDetailPlayerUI detail = pvp.PlayerDetail;
            detail.FightButton.name = "FightRival";
            detail.CloseButton.name = "CloseRival";
            pvp.PVPBattleEnd.NextButton.name = "PVPEndNextButton";
            pvp.PVPGetRewardUI.NextButton.name = "PVPRewardNextButton";
            for (int i = 0; i < 6; i++)
            {
                detail.Teammates.Add(Build.Add<PVPCardUIItem>(detail.Container.transform, "Teammate" + (i + 1)));
            }

            PVPRewardUI reward = pvp.PVPGetRewardUI;
            reward.CardRewardsPosition = new[] { (RectTransform)Build.Object("CardSlot", reward.Container.transform).transform };
            reward.CardRewards = new[] { Build.Add<CharacterCardRewardUIItem>(reward.Container.transform, "RewardCard") };

            RedeemManager redeem = Build.Add<RedeemManager>(ui.transform);
            redeem.RedeemPanel = Build.Object("RedeemPanel", redeem.transform);
            redeem.redeemInput = Build.Add<InputField>(redeem.RedeemPanel.transform, "RedeemCode");
            redeem.executeRedeem = Build.Add<Button>(redeem.RedeemPanel.transform, "RedeemExecute");
            Build.Button(redeem.RedeemPanel.transform, "RedeemClose", () => redeem.RedeemPanel.SetActive(false));
            Build.Button(ui.Options.Container.transform, "RedeemButton", () => redeem.RedeemPanel.SetActive(true));
        }
    }
}
