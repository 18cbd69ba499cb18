using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The costume shop: the costumes of data/DalangCostum.json (registered in Inspector.Assets by
        /// name), one tile each (named after it) on the page of its slot, the dalang previews (the
        /// shop's tatakan and the inventory's CharSule) with a group per costume, the inventory's
        /// CostumeButton that opens the shop and the shop's CostumeCloseButton.
        /// </summary>
        static partial void Costume(UserInterface ui)
        {
            List<DalangCostum> costumes = new List<DalangCostum>();
            foreach (JsonElement json in Inspector.File("DalangCostum").EnumerateArray())
            {
                DalangCostum costume = (DalangCostum)Inspector.Make(typeof(DalangCostum), json);
                costume.name = costume.namaCostum;
                Inspector.Assets[costume.name] = costume;
                costumes.Add(costume);
            }

            DalangCostumUI shop = ui.DalangCostumUI;
            // The selection starts empty: the one made for the field is not a tile.
            Object.Destroy(shop.selectedItems.gameObject);
            shop.selectedItems = null;
            string[] pages = { "HeadPage", "BodyPage", "HandPage", "FootPage" };
            shop.panelPage = pages.Select((p, i) => Build.Object(p, shop.Container.transform, i == 0)).ToArray();
            foreach (DalangCostum costume in costumes)
            {
                GameObject tile = Build.Object(costume.namaCostum, shop.panelPage[(int)costume.TipeAtribut].transform);
                tile.AddComponent<Image>();
                tile.AddComponent<Button>();
                DalangCostumUIItem item = tile.AddComponent<DalangCostumUIItem>();
                item.stats = costume;
                shop.CostumeUIContainer.Add(new CostumeDataCountainer { name = costume.namaCostum, costumeItemUi = item });
            }

            // The shop's dalang stands in the shop, so it shows with it.
            shop.tatakan.transform.SetParent(shop.Container.transform, false);
            Tatakan(shop.tatakan, costumes);
            Tatakan(ui.InventoryUI.CharSule.GetComponent<CustomDalangTatakan>(), costumes);

            Build.Button(ui.InventoryUI.Container.transform, "CostumeButton", shop.OpenPanel);
            Build.Button(shop.Container.transform, "CostumeCloseButton", shop.ClosePanel);
        }

        /// <summary>A preview's parts: per slot a "Default" group and one per costume, each one part showing its picture.</summary>
        private static void Tatakan(CustomDalangTatakan tatakan, List<DalangCostum> costumes)
        {
            List<DalangObjectGroup>[] slots = { tatakan.GroupKepala, tatakan.GroupBadan, tatakan.GroupTangan, tatakan.GroupKaki };
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] == null)
                {
                    slots[i] = new List<DalangObjectGroup>();
                }
                foreach (string name in new[] { "Default" }.Concat(costumes.Where(c => (int)c.TipeAtribut == i).Select(c => c.namaCostum)))
                {
                    GameObject part = Build.Object(((AtributType)i) + " " + name, tatakan.transform, false);
                    part.AddComponent<Image>().sprite = new Sprite { name = name };
                    slots[i].Add(new DalangObjectGroup { name = name, acceccory = new[] { part } });
                }
            }
            tatakan.GroupKepala = slots[0];
            tatakan.GroupBadan = slots[1];
            tatakan.GroupTangan = slots[2];
            tatakan.GroupKaki = slots[3];
        }
    }
}
