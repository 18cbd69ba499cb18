using System.Linq;
using Quanenex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The win screen's one reward slot (ChallangeBattleWinUI.PlayerWin gives one card).
        private const int TutorialRewards = 1;

        /// <summary>
        /// The first-run Tutorial scene: the battle (BattleScene.cs) with the tutorial's manager
        /// (data/TutorialBattleManager.json), UI and enemy; a GlobalManager of its own holding only
        /// what the scene's scripts use, the cards, the sound and the state (no save: the UI scene's
        /// run makes it and so knows a new game); TutorialBattle, whose steps (data/TutorialBattle.json)
        /// call "@TutorialBattle" and the spawn buttons "@Character1".."@Character6"; and the win screen
        /// TutorialBattleWinUI (WinUI) with its reward slot.
        /// </summary>
        private static void Tutorial()
        {
            TutorialBattleManager battle = Battle<TutorialBattleManager, TutorialBattleUI, TutorialEnemyAvatar>();
            Build.Data(battle, "BattleManager");
            NoStage();
            GlobalManager global = Build.Data(Build.Add<GlobalManager>());
            global.m_Resource = Build.Data(Build.Add<ResourceManager>(global.transform, "m_Resource"));
            Cards(global.m_Resource);
            global.m_SoundManager = Build.Data(Build.Add<SoundManager>(global.transform, "m_SoundManager"));
            global.m_State = Build.Data(Build.Add<StateManager>(global.transform, "m_State"));

            TutorialBattleUI ui = (TutorialBattleUI)battle.BattleUI;
            ui.WinUI = Build.Data(Build.Panel<TutorialBattleWinUI>(null, "WinUI"));
            ui.WinUI.CardRewardsPosition = new RectTransform[TutorialRewards];
            ui.WinUI.CardRewards = new CharacterCardRewardUIItem[TutorialRewards];
            for (int i = 0; i < TutorialRewards; i++)
            {
                ui.WinUI.CardRewardsPosition[i] = Build.Add<RectTransform>(ui.WinUI.Background.transform, "RewardSlot" + (i + 1));
                ui.WinUI.CardRewards[i] = Build.Add<CharacterCardRewardUIItem>(ui.WinUI.Background.transform, "Reward" + (i + 1));
            }

            TutorialBattle tutorial = Build.Add<TutorialBattle>();
            Inspector.Assets["TutorialBattle"] = tutorial.gameObject;
            foreach (CharacterSpawnerUIItem spawner in ui.CharacterSpawner)
            {
                Inspector.Assets[spawner.name] = spawner.gameObject;
            }
            Build.Data(tutorial);
            Steps(tutorial.TutorialItem, Build.Add<Canvas>(tutorial.transform, "TutorialCanvas").transform, tutorial.HideActiveTutorial);
        }

        /// <summary>A battle with no stage behind it (the tutorial's, the challenge's) has no drops and no map effect.</summary>
        private static void NoStage()
        {
            Object.DestroyImmediate(Object.FindObjectOfType<DropItem>().gameObject);
            Object.DestroyImmediate(Object.FindObjectOfType<MapEffectIdentity>().gameObject);
        }

        /// <summary>
        /// Each step of a tutorial (TutorialManager's or TutorialBattle's) shows an object of its own
        /// on the canvas, hidden until then: named after the tutorial and the step, with a Hint text
        /// saying which, and a TutorialNext button that hides the active step (the scene wired it to
        /// HideActiveTutorial).
        /// </summary>
        private static void Steps(TutorialUIItem[] items, Transform canvas, UnityAction next)
        {
            foreach (TutorialUIItem item in items)
            {
                foreach (TutorialUISubItem step in item.TutorialSubItem)
                {
                    GameObject shown = Build.Object(item.TutorialID + " " + step.ID, canvas, false);
                    Build.Add<Text>(shown.transform, "Hint").text = item.TutorialID + " " + step.ID;
                    Build.Button(shown.transform, "TutorialNext", next);
                    step.TutorialGameobject = (step.TutorialGameobject ?? new GameObject[0]).Append(shown).ToArray();
                }
            }
        }
    }
}
