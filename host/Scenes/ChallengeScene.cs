using System.Collections.Generic;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void ChallengeButton(UserInterface ui);

        /// <summary>The menu's ChallengeButton: a SceneLoader loading the challenge scene, as the scene wired it.</summary>
        static partial void ChallengeButton(UserInterface ui)
        {
            SceneLoader loader = Build.Add<SceneLoader>(ui.BottonPanel.transform, "ChallengeButton");
            loader.gameObject.AddComponent<Button>().onClick.AddListener(() => loader.loadScene(Challenge));
        }

        /// <summary>
        /// The challenge battle's scene: the battle (BattleScene.cs) with the challenge's manager
        /// (data/ChallangeBattleManager.json), UI and enemy, ChallangeBattleLogic, the deck screen
        /// FightUI and the win screen WinUI (ChallangeBattleWinUI).
        /// </summary>
        private static void ChallengeBattle()
        {
            ChallangeBattleManager battle = Battle<ChallangeBattleManager, ChallangeBattleUI, ChallangeEnemyAvatar>();
            Build.Data(battle, "BattleManager");
            NoStage();
            Build.Add<ChallangeBattleLogic>();
            ChallangeBattleUI ui = (ChallangeBattleUI)battle.BattleUI;
            ui.FightUI = Build.Object("FightUI");
            Deck(ui.FightUI.transform);

            // The win and lose panels and their buttons show outside the reward panel; the win
            // panel's RewardButton opens the rewards (PlayerWin), whose NextButton goes to the menu.
            ChallangeBattleWinUI win = Build.Data(Build.Panel<ChallangeBattleWinUI>(null, "WinUI"));
            ui.WinUI = win;
            foreach (GameObject panel in new[] { win.winPanels, win.losePanels, win.buttonPanel })
            {
                panel.transform.SetParent(win.transform, false);
                panel.SetActive(false);
            }
            win.backToHome.transform.SetParent(win.buttonPanel.transform, false);
            win.resetBattle.transform.SetParent(win.buttonPanel.transform, false);
            Build.Button(win.winPanels.transform, "RewardButton", win.PlayerWin);
            win.CardRewardsPosition = new[] { Build.Add<RectTransform>(win.Container.transform, "RewardSlot") };
            win.CardRewards = new[] { Build.Add<CharacterCardRewardUIItem>(win.Container.transform, "Reward") };
        }

        /// <summary>
        /// The deck screen: CardContainer (data/CardContainer.json) with the slots DeckSlot1..6 and the
        /// hidden picker PanelCharacter holding a CardIdentity for every card of the resources (named
        /// by its id without spaces, registered as "@DeckNAME" for the card lists), each with a NAMEInfo
        /// button that fills and opens CardInfoData's InfoPanel (closed by CloseInfo).
        /// </summary>
        private static void Deck(Transform screen)
        {
            CardInfoData info = Build.Add<CardInfoData>(screen, "CardInfo");
            info.infoPanel = Build.Object("InfoPanel", info.transform, false);
            Engine.FillPlaceholders(info, info.infoPanel.transform);
            Build.Button(info.infoPanel.transform, "CloseInfo", info.disablePanel);

            CardContainer container = Build.Add<CardContainer>(screen);
            container.PanelCharacter = Build.Object("PanelCharacter", screen, false);
            container.cards = new List<CardCont>();
            for (int i = 1; i <= 6; i++)
            {
                Button slot = Build.Add<Button>(screen, "DeckSlot" + i);
                slot.gameObject.AddComponent<Image>();
                container.cards.Add(new CardCont { Slot = slot, level = Build.Add<Text>(slot.transform, "Level"), ManaUsage = Build.Add<Text>(slot.transform, "Mana") });
            }
            ResourceManager resources = GlobalManager.Instance.m_Resource;
            foreach (BasicBehaviour unit in Build.Field<List<BasicBehaviour>>(resources, "CharacterPrefab"))
            {
                Card(container, info, unit.ID, CardType.Character, 0);
            }
            foreach (SpellBehavior spell in Build.Field<List<SpellBehavior>>(resources, "SpellPrefab"))
            {
                Card(container, info, spell.ID, CardType.Spell, spell.GetStats().getManaUsage(false));
            }
            Build.Data(container);
        }

        private static void Card(CardContainer container, CardInfoData info, string id, CardType type, int mana)
        {
            string name = id.Replace(" ", "");
            CardIdentity card = Build.Add<CardIdentity>(container.PanelCharacter.transform, name);
            card.gameObject.AddComponent<Image>();
            card.gameObject.AddComponent<Button>();
            card.thisData = new CardData { CardID = id, CardType = type };
            card.manaUsage = mana;
            card.infoPos = card.transform;
            Build.Button(card.transform, name + "Info", () =>
            {
                card.setInfo();
                info.enablePanel();
            });
            Inspector.Assets["Deck" + name] = card;
        }
    }
}
