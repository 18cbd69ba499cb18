/*
 * Shows one costume piece per body slot (Kepala, Badan, Tangan, Kaki) by switching on and off the
 * GameObjects listed in each slot's named groups. OpenTatakan does the work for a single slot: it
 * hides every accessory of every group in that slot, then turns on the accessories of the group
 * whose name matches the id. loadCostums applies a default body and then the choices saved in
 * Data.SaveData.UsedCostums, and runs from both OnEnable and Start. unloadAllTatakan hides the
 * accessories of all four slots without showing any.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace Quanenex
{
    public class CustomDalangTatakan : BaseClass
    {
        /// <summary>
        /// One list per body slot; OpenTatakan matches a group by its name and toggles the
        /// GameObjects in its acceccory array.
        /// </summary>
        public List<DalangObjectGroup> GroupKepala;
        public List<DalangObjectGroup> GroupBadan;
        public List<DalangObjectGroup> GroupTangan;
        public List<DalangObjectGroup> GroupKaki;
        public void Start()
        {
            loadCostums();
        }
        /// <summary>
        /// On the first activation OnEnable runs before Start, so loadCostums runs twice; the
        /// result is the same because each OpenTatakan call hides before it shows. Later re-enables
        /// pick up save-data changes made while the object was off.
        /// </summary>
        void OnEnable()
        {
            loadCostums();
        }

        public void loadCostums()
        {
            // Badan is set before the Data check, so GroupBadan needs a group named "Default" and
            // a body shows even without data; a saved Badan below replaces it.
            OpenTatakan(AtributType.Badan, "Default");

            if (Data == null) return;
            // Each saved part opens its group, so the worn costume shows on every dalang.
            if (Data.SaveData.UsedCostums != null)
            {
                // A null part is skipped and its slot is left as it was, which for Badan is the
                // default set above.
                if (Data.SaveData.UsedCostums.Kepala != null)
                {
                    OpenTatakan(AtributType.Kepala, Data.SaveData.UsedCostums.Kepala);
                }
                if (Data.SaveData.UsedCostums.Badan != null)
                {
                    OpenTatakan(AtributType.Badan, Data.SaveData.UsedCostums.Badan);
                }
                if (Data.SaveData.UsedCostums.Tangan != null)
                {
                    OpenTatakan(AtributType.Tangan, Data.SaveData.UsedCostums.Tangan);
                }
                if (Data.SaveData.UsedCostums.Kaki != null)
                {
                    OpenTatakan(AtributType.Kaki, Data.SaveData.UsedCostums.Kaki);
                }
            }


        }
        /// <summary>
        /// Turns off every accessory in every group of all four slots and switches nothing back on.
        /// </summary>
        public void unloadAllTatakan()
        {
            for (int i = 0; i < GroupKepala.Count; i++)
            {

                for (int j = 0; j < GroupKepala[i].acceccory.Length; j++)
                {
                    GroupKepala[i].acceccory[j].SetActive(false);
                }

            }

            for (int i = 0; i < GroupBadan.Count; i++)
            {

                for (int j = 0; j < GroupBadan[i].acceccory.Length; j++)
                {
                    GroupBadan[i].acceccory[j].SetActive(false);
                }

            }

            for (int i = 0; i < GroupTangan.Count; i++)
            {

                for (int j = 0; j < GroupTangan[i].acceccory.Length; j++)
                {
                    GroupTangan[i].acceccory[j].SetActive(false);
                }

            }

            for (int i = 0; i < GroupKaki.Count; i++)
            {

                for (int j = 0; j < GroupKaki[i].acceccory.Length; j++)
                {
                    GroupKaki[i].acceccory[j].SetActive(false);
                }

            }
        }
        /// <summary>
        /// Only the slot named by itemPosId changes, and a value other than the four handled leaves
        /// everything as it was. Hiding the whole slot first keeps pieces of a previously chosen
        /// group from staying on.
        /// </summary>
        public void OpenTatakan(AtributType itemPosId, string id)
        {
            if (itemPosId == AtributType.Kepala)
            {
                for (int i = 0; i < GroupKepala.Count; i++)
                {

                    for (int j = 0; j < GroupKepala[i].acceccory.Length; j++)
                    {
                        GroupKepala[i].acceccory[j].SetActive(false);
                    }

                }

                // Find takes the first group whose name equals id exactly, so with groups
                // "Default" and "B", id "B" hides both and shows only B's objects; with no match
                // Find returns null and the next line throws after the slot is already hidden.
                DalangObjectGroup findItem = GroupKepala.Find(c => c.name == id);
                for (int i = 0; i < findItem.acceccory.Length; i++)
                {
                    findItem.acceccory[i].SetActive(true);
                }
            }
            if (itemPosId == AtributType.Badan)
            {
                for (int i = 0; i < GroupBadan.Count; i++)
                {

                    for (int j = 0; j < GroupBadan[i].acceccory.Length; j++)
                    {
                        GroupBadan[i].acceccory[j].SetActive(false);
                    }

                }

                DalangObjectGroup findItem = GroupBadan.Find(c => c.name == id);
                for (int i = 0; i < findItem.acceccory.Length; i++)
                {
                    findItem.acceccory[i].SetActive(true);
                }
            }
            if (itemPosId == AtributType.Tangan)
            {
                for (int i = 0; i < GroupTangan.Count; i++)
                {

                    for (int j = 0; j < GroupTangan[i].acceccory.Length; j++)
                    {
                        GroupTangan[i].acceccory[j].SetActive(false);
                    }

                }

                DalangObjectGroup findItem = GroupTangan.Find(c => c.name == id);
                for (int i = 0; i < findItem.acceccory.Length; i++)
                {
                    findItem.acceccory[i].SetActive(true);
                }
            }
            if (itemPosId == AtributType.Kaki)
            {
                for (int i = 0; i < GroupKaki.Count; i++)
                {

                    for (int j = 0; j < GroupKaki[i].acceccory.Length; j++)
                    {
                        GroupKaki[i].acceccory[j].SetActive(false);
                    }

                }

                DalangObjectGroup findItem = GroupKaki.Find(c => c.name == id);
                for (int i = 0; i < findItem.acceccory.Length; i++)
                {
                    findItem.acceccory[i].SetActive(true);
                }
            }




        }

    }
}
