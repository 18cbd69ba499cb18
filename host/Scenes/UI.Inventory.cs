using System.Collections.Generic;
using System.Linq;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The inventory and the card detail: a tile for every card the resources hold (named by its
        /// id without spaces, in one list per card type), the party slots Slot1..Slot6, the drag
        /// proxy and the drop receiver (both hidden until a drag), the dalang on its stand
        /// (CharSule), the detail's stars, skills and body, and the evolve recipes
        /// (data/EvolveValue.json). The menu's InventoryTab opens it (UI.Menu.cs).
        /// </summary>
        static partial void Inventory(UserInterface ui)
        {
            InventoryUI inventory = ui.InventoryUI;
            Transform inside = inventory.Container.transform;
            ResourceManager resources = (ResourceManager)s_Made[typeof(ResourceManager)];

            inventory.PlacedMenuLists = new List<InventoryUIPlacedMenuList>
            {
                Tiles(inside, CardType.Character, Build.Field<List<BasicBehaviour>>(resources, "CharacterPrefab").Select(c => c.ID)),
                Tiles(inside, CardType.Spell, Build.Field<List<SpellBehavior>>(resources, "SpellPrefab").Select(s => s.ID)),
            };
            inventory.PartyCards = new List<MenuCardUIItem>();
            Transform party = Build.Object("Party", inside).transform;
            for (int i = 1; i <= 6; i++)
            {
                MenuCardUIItem slot = Build.Add<MenuCardUIItem>(party, "Slot" + i);
                slot.id = i;
                Nest(slot);
                inventory.PartyCards.Add(slot);
            }
            inventory.CardDrag.transform.SetParent(inside, false);
            inventory.CardDrag.gameObject.SetActive(false);
            inventory.DropReceiver.transform.SetParent(inside, false);
            inventory.DropReceiver.gameObject.SetActive(false);
            // The dalang on its stand; its costume groups come with the costume shop's (UI.Costume.cs).
            inventory.CharSule.AddComponent<CustomDalangTatakan>();

            DetailCharacterUI detail = ui.CharacterDetailUI;
            Transform card = detail.Container.transform;
            detail.Stars = Enumerable.Range(1, 3).Select(i => Build.Add<Image>(card, "Star" + i)).ToArray();
            detail.SkillsButton = Enumerable.Range(1, 4).Select(i => Build.Add<Button>(card, "Skill" + i)).ToArray();
            detail.SkillsImage = detail.SkillsButton.Select(b => b.gameObject.AddComponent<Image>()).ToArray();
            detail.SkillCardUI = detail.SkillsButton.Select(b => b.gameObject.AddComponent<CardSkillUIItem>()).ToArray();
            detail.CharacterBodies = new List<CharacterIdleClass> { new CharacterIdleClass { ID = string.Empty, Object = new[] { Build.Object("CharacterBody", card) } } };
            Build.Field<CanvasGroup>(detail, "SkillDetailPanel").gameObject.SetActive(false);
            // The evolve section holds the recipe's buttons, icons and labels: a card with no recipe hides it all.
            foreach (Component item in new Component[] { detail.evolveCoin, detail.evolveGem, detail.robot1Icon, detail.robot2Icon, detail.robotFinalIcon, detail.robot1id, detail.robot2id, detail.robotFinalid, detail.robot1FrameLabel, detail.robot2FrameLabel, detail.robotFinalFrameLabel })
            {
                item.transform.SetParent(detail.buttonEvolve.transform, false);
            }
            EvolveManager evolve = Build.Data(Build.Add<EvolveManager>(detail.transform));
            evolve.EvolutionFormula = Build.Data(evolve.gameObject.AddComponent<EvolveValue>());
        }

        /// <summary>A card's mana text sits in its mana parent and its XP bar in the bar's parent, so they hide with them.</summary>
        private static void Nest(MonoBehaviour card)
        {
            Engine.FillPlaceholders(card);
            Build.Field<Text>(card, "ManaUsage").transform.SetParent(Build.Field<GameObject>(card, "ManaUsageParent").transform, false);
            Build.Field<Text>(card, "LevelBarText").transform.SetParent(Build.Field<GameObject>(card, "LevelBarParent").transform, false);
            Build.Field<Image>(card, "LevelBar").transform.SetParent(Build.Field<GameObject>(card, "LevelBarParent").transform, false);
        }

        /// <summary>One list of tiles, each named by its card's id without spaces so a player can name it.</summary>
        private static InventoryUIPlacedMenuList Tiles(Transform parent, CardType type, IEnumerable<string> ids)
        {
            Transform list = Build.Object(type + "Cards", parent).transform;
            InventoryUIPlacedMenuList tiles = new InventoryUIPlacedMenuList { ID = type.ToString(), Cards = new List<PlacedMenuCardUIItem>() };
            foreach (string id in ids)
            {
                PlacedMenuCardUIItem tile = Build.Add<PlacedMenuCardUIItem>(list, id.Replace(" ", string.Empty));
                tile.ID = id;
                tile.CardType = type;
                Nest(tile);
                tiles.Cards.Add(tile);
            }
            return tiles;
        }
    }
}
