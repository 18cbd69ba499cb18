/*
 * Fills the chapter, fight and reward screens of an existing UserInterface. Chapter builds the six
 * stage slots, builds two rows of six fight cards through CardSlots, and moves the change-opponent
 * and double-reward buttons under their canvases. It then adds one reward card to each result
 * screen through RewardCard. Every built item gets its flags set before it goes through
 * Engine.FillPlaceholders.
 */
using System.Collections.Generic;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        private const int ChapterStageSlots = 6;
        /// <summary>
        /// PartySlots is also used by the battle scene for its spawn buttons, so party, fight cards
        /// and spawners stay the same size.
        /// </summary>
        private const int PartySlots = 6;

        /// <summary>
        /// The chapter map's stage slots (Stage1..Stage6: four fights, the chapter's reward stage, then
        /// the unlimited stage; the flags are per slot, so every chapter lays its stages out the same
        /// way), the fight screen's card slots and the result screens' reward slots.
        /// </summary>
        static partial void Chapter(UserInterface ui)
        {
            ui.Chapter.Stages = new List<StageUIItem>();
            for (int i = 0; i < ChapterStageSlots; i++)
            {
                StageUIItem stage = Build.Add<StageUIItem>(ui.Chapter.transform, "Stage" + (i + 1));
                stage.StageButton = stage.gameObject.AddComponent<Button>();
                // Index 4 is Stage5, the reward stage, and index 5 is Stage6, the unlimited stage.
                stage.FinishingChapter = i == 4;
                stage.UnlimitedStage = i == 5;
                Engine.FillPlaceholders(stage);
                ui.Chapter.Stages.Add(stage);
            }

            Transform fight = ui.FightUI.Container.transform;
            ui.FightUI.PlayerCards = CardSlots(fight, "PlayerCard", true);
            ui.FightUI.EnemyCards = CardSlots(fight, "EnemyCard", false);
            // With false, SetParent keeps each button's local position, rotation and scale under
            // the new canvas instead of preserving its world position.
            ui.FightUI.ChangeOpponentWithGemsButton.transform.SetParent(ui.FightUI.ChangeOpponentCanvas.transform, false);
            ui.FightUI.ChangeOpponentWithVideoAdsButton.transform.SetParent(ui.FightUI.ChangeOpponentCanvas.transform, false);
            ui.FightWinUI.DoubleRewardButton.transform.SetParent(ui.FightWinUI.DoubleRewardCanvas.transform, false);
            ui.UnlimitedFighEndtUI.DoubleRewardButton.transform.SetParent(ui.UnlimitedFighEndtUI.DoubleRewardCanvas.transform, false);

            // One position and one card per screen. The cast needs Build.Object to have given the
            // object a RectTransform.
            ui.FightWinUI.CardRewardsPosition = new[] { (RectTransform)Build.Object("CardRewardPosition", ui.FightWinUI.Container.transform).transform };
            ui.FightWinUI.CardRewards = new[] { RewardCard(ui.FightWinUI.Container.transform) };
            ui.FightWinUI.partyProgressCard = new PartyProgressUI[PartySlots];
            for (int i = 0; i < PartySlots; i++)
            {
                ui.FightWinUI.partyProgressCard[i] = Build.Add<PartyProgressUI>(ui.FightWinUI.Container.transform, "PartyProgress" + (i + 1));
                Engine.FillPlaceholders(ui.FightWinUI.partyProgressCard[i]);
            }

            ui.ChapterReward.CardRewardsPosition = new[] { (RectTransform)Build.Object("CardRewardPosition", ui.ChapterReward.Container.transform).transform };
            ui.ChapterReward.CardRewards = new[] { RewardCard(ui.ChapterReward.Container.transform) };
        }

        private static List<FightCardUIItem> CardSlots(Transform parent, string name, bool player)
        {
            List<FightCardUIItem> slots = new List<FightCardUIItem>();
            for (int i = 0; i < PartySlots; i++)
            {
                FightCardUIItem slot = Build.Add<FightCardUIItem>(parent, name + (i + 1));
                // The player or enemy flag is set before FillPlaceholders runs on the slot.
                slot.PlayerCard = player;
                Engine.FillPlaceholders(slot);
                slots.Add(slot);
            }
            return slots;
        }

        private static CharacterCardRewardUIItem RewardCard(Transform parent)
        {
            CharacterCardRewardUIItem card = Build.Add<CharacterCardRewardUIItem>(parent, "CardReward");
            Engine.FillPlaceholders(card);
            return card;
        }
    }
}
