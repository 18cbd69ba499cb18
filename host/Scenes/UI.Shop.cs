using System.Collections.Generic;
using System.Linq;
using Quanenex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The shop tab with ChestRewardUI's chest buttons, the chest popup and the VIP chest popup;
        /// the chest reward screen's card slots; the VIP screen with its five tabs; the starter pack,
        /// top-up, top-up bonus and rate-review popups; the daily reward calendar. Buttons the
        /// Inspector wired are named so a player can click them.
        /// </summary>
        static partial void Shop(UserInterface ui)
        {
            ShopUI shop = ui.ShopUI;
            ChestRewardUI chests = ui.ChestReward;
            Transform inShop = shop.Container.transform;
            foreach (Button button in new[] { chests.FreeChestButton, chests.CommonChestButton, chests.RareChestButton, chests.EpicChestButton, chests.JawaraChestButton, chests.ButtonGetChest1, chests.ButtonGetChest2, chests.ButtonGetChest3, chests.ButtonGetChest4, chests.ButtonGetChest5 })
            {
                button.transform.SetParent(inShop, false);
            }
            shop.GemShopBackground.gameObject.SetActive(false);
            shop.GemShopContainer.transform.SetParent(shop.GemShopBackground.transform, false);
            // The gem shop, opened from the shop: a buy button per pack of data/InAppManager.json.
            Build.Button(inShop, "GemShopButton", shop.OpenGemShopPanel);
            Build.Button(shop.GemShopContainer.transform, "GemShopCloseButton", shop.CloseGemShopPanel);
            for (int i = 0; i < ((InAppManager)s_Made[typeof(InAppManager)]).GemsItems.Count; i++)
            {
                int pack = i;
                Build.Button(shop.GemShopContainer.transform, "BuyGems" + (i + 1), () => GlobalManager.Instance.m_InApp.BuyGems(pack));
            }

            // The chest popup, hidden until a chest is picked.
            ChestPopup popup = shop.ChestPopup;
            popup.Background.transform.SetParent(inShop, false);
            popup.Background.gameObject.SetActive(false);
            popup.Container.transform.SetParent(popup.Background.transform, false);
            Transform inPopup = popup.Container.transform;
            popup.BuyButton.name = "ChestBuyButton";
            popup.CloseButton.name = "ChestCloseButton";
            foreach (Component item in new Component[] { popup.ChestType, popup.ChestImage, popup.CoinsAmount, popup.GemsAmount, popup.BuyButton, popup.CloseButton })
            {
                item.transform.SetParent(inPopup, false);
            }
            ChestPopupFrame[] frames = { popup.FirstFrame, popup.SecondFrame, popup.ThirdFrame };
            for (int i = 0; i < frames.Length; i++)
            {
                frames[i].Parent.name = "ChestFrame" + (i + 1);
                frames[i].Parent.transform.SetParent(inPopup, false);
                frames[i].FrameAmount.transform.SetParent(frames[i].Parent.transform, false);
                frames[i].FrameType.transform.SetParent(frames[i].Parent.transform, false);
            }

            // One content per VIP chest, each with its buy and close buttons; outside the shop, as
            // the VIP screen opens it from the top bar too.
            shop.PanelPopUpChest.transform.SetParent(ui.transform, false);
            shop.PanelPopUpChest.SetActive(false);
            UnityAction[] vipBuys = { chests.GetVIP2ChestAction, chests.GetVIP3ChestAction, chests.GetVIP4ChestAction, chests.GetVIP5ChestAction };
            for (int i = 0; i < vipBuys.Length; i++)
            {
                Transform content = Build.Object("VIP" + (i + 2) + "Chest", shop.PanelPopUpChest.transform).transform;
                Build.Button(content, "BuyVIPChestButton", vipBuys[i]);
                Build.Button(content, "CloseVIPChestButton", () => shop.PanelPopUpChest.SetActive(false));
            }

            // The reward screen: five card slots and the cards that fly into them.
            Transform inReward = chests.Container.transform;
            chests.NextButton.name = "ChestNextButton";
            chests.CardRewardsPosition = Enumerable.Range(1, 5).Select(i => (RectTransform)Build.Object("CardSlot" + i, inReward).transform).ToArray();
            chests.CardRewards = Enumerable.Range(1, 5).Select(i => Build.Add<CharacterCardRewardUIItem>(inReward, "CardReward" + i)).ToArray();

            VipScreen(ui);

            StarterpackUI starter = ui.StarterpackUI;
            starter.BuyButton.name = "StarterpackBuyButton";
            Build.Button(starter.Container.transform, "StarterpackCloseButton", starter.ClosePanel);
            Build.Button(ui.TopupBonusUI.Container.transform, "TopupBonusCloseButton", ui.TopupBonusUI.ClosePanel);
            foreach (TopupUIItem tier in ui.TopupBonusUI.TopupItems)
            {
                tier.TopupPanel = Build.Object("Topup" + tier.MinimalTopup, ui.TopupBonusUI.Container.transform);
                tier.TopupButtonUI = Build.Add<Button>(tier.TopupPanel.transform, "TopupButton" + tier.MinimalTopup);
            }
            Build.Button(ui.RateReviewUI.Container.transform, "RateReviewCloseButton", ui.RateReviewUI.ClosePanel);

            // The top-up reward screen that TopupBonusUI pays a tier through.
            TopupRewardUI topup = ui.TopupBonusUI.TopupReward;
            topup.NextButton.name = "TopupNextButton";
            topup.CardRewardsPosition = new[] { (RectTransform)Build.Object("TopupCardSlot", topup.Container.transform).transform };
            topup.CardRewards = new[] { Build.Add<CharacterCardRewardUIItem>(topup.Container.transform, "TopupCardReward") };

            DailyCalendar(ui);
        }

        /// <summary>
        /// The VIP screen (hidden until the top bar's VIP button opens it): five
        /// pages and their tabs, the VIP 2 to 5 chests on their pages, the progress and the top-up
        /// button that leads to the shop. The VIP label stays on the top bar.
        /// </summary>
        private static void VipScreen(UserInterface ui)
        {
            VipUI vip = ui.VipUI;
            ChestRewardUI chests = ui.ChestReward;
            Transform inVip = vip.VipPanel.transform;
            vip.VipPanel.SetActive(false);
            vip.VIPPanelPage = Enumerable.Range(1, 5).Select(i => Build.Object("VIPPage" + i, inVip, false)).ToArray();
            vip.VIPButton = Enumerable.Range(1, 5).Select(i => Build.Add<Button>(inVip, "VIPTab" + i)).ToArray();
            foreach (Button tab in vip.VIPButton)
            {
                tab.gameObject.AddComponent<Image>();
            }
            Button[] vipChests = { vip.vipChest2, vip.vipChest3, vip.vipChest4, vip.vipChest5 };
            UnityAction[] opens = { chests.GetVIP2Chest, chests.GetVIP3Chest, chests.GetVIP4Chest, chests.GetVIP5Chest };
            for (int i = 0; i < vipChests.Length; i++)
            {
                vipChests[i].transform.SetParent(vip.VIPPanelPage[i + 1].transform, false);
                vipChests[i].onClick.AddListener(opens[i]);
            }
            foreach (Component item in new Component[] { vip.ProgressAmount, vip.ProgressSlider, vip.GemLeftButton, vip.GemTopupButton, vip.GemsLabel, vip.CoinLabel, vip.GemsAmountLabel, vip.CoinsAmountLabel })
            {
                item.transform.SetParent(inVip, false);
            }
            vip.VIPDone.transform.SetParent(inVip, false);
            vip.GemTopupButton.onClick.AddListener(vip.goToShop);
            Build.Button(inVip, "VIPCloseButton", () => vip.VipPanel.SetActive(false));
            // setStart adds the tabs' listeners (its doc: call once), so it runs on the first open;
            // later opens refresh the progress.
            bool started = false;
            Build.Button(ui.TopPanel.transform, "VIPOpenButton", () =>
            {
                vip.VipPanel.SetActive(true);
                if (started)
                {
                    vip.refreshProgress();
                }
                else
                {
                    vip.setStart();
                    started = true;
                }
            });
        }

        /// <summary>
        /// The daily reward calendar (data/DailyRewardManager.json): hidden until DailyRewardManager
        /// opens it; a button, a prize label and a taken label per day, and the claim button.
        /// </summary>
        private static void DailyCalendar(UserInterface ui)
        {
            DailyRewardManager daily = Build.Data(Build.Add<DailyRewardManager>(ui.transform));
            daily.DailyRewardPanel = Build.Object("DailyRewardPanel", ui.transform, false);
            Transform panel = daily.DailyRewardPanel.transform;
            for (int i = 0; i < daily.theReward.Count; i++)
            {
                RewardPrize day = daily.theReward[i];
                day.getReward = Build.Add<Button>(panel, "Day" + (i + 1));
                day.takenLabel = Build.Object("Taken", day.getReward.transform);
                List<string> prize = new List<string>();
                if (day.coin > 0)
                {
                    prize.Add(day.coin + " Coins");
                }
                if (day.gems > 0)
                {
                    prize.Add(day.gems + " Gems");
                }
                if (!string.IsNullOrEmpty(day.heroCard))
                {
                    prize.Add(day.heroCardAmount + "x " + day.heroCard);
                }
                if (day.chest != chestPrize.none)
                {
                    prize.Add(day.chest + " chest");
                }
                Build.Add<Text>(day.getReward.transform, "Day" + (i + 1) + "Prize").text = string.Join(", ", prize);
            }
            daily.ambil = Build.Add<Button>(panel, "ClaimButton");
        }
    }
}
