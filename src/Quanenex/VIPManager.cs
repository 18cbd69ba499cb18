/*
 * Derives a VIP level from a record of gems. RefreshVIPLevel raises the level one step for each
 * threshold that the gem record can be decreased by, and each promotion sets a vipNDone flag and
 * calls Inventory.ResetVIPGems with that threshold. checkVIPstatus refreshes the level, passes it
 * to the shop, in-app rewards and free chest, and disables VIP chest buttons whose canChest flag
 * is set.
 */
using UnityEngine;

namespace Quanenex {
    public class VIPManager : BaseClass {
        /// <summary>
        /// Gem thresholds for reaching VIP levels 2 to 5.
        /// </summary>
        public const long gemVIP2 = 200;
        public const long gemVIP3 = 1000;
        public const long gemVIP4 = 5000;
        public const long gemVIP5 = 25000;

        public int VipLevel {
            get {
                // A stored 0 is read as level 1 and written back, so this property never returns
                // 0.
                if (Data.SaveData.VipLevel == 0) {
                    Data.SaveData.VipLevel = 1;
                }

                return Data.SaveData.VipLevel;
            }
            set { Data.SaveData.VipLevel = value; }
        }

        private int VIPChestHistory {
            get { return Data.SaveData.VipChestHistory; }

            set { Data.SaveData.VipChestHistory = value; }
        }

        void Start() {
            
        }

        public void checkVIPstatus() {
            RefreshVIPLevel();
            
            Debug.Log("Your VIP : " + VipLevel);
            
            UI.ShopUI.setFreeCoinsByVIPLevel(VipLevel);
            InApp.setGemsRewardByVIPLevel(VipLevel);
            UI.ChestReward.checkVIPFreeChest();

            checkVIPChestAttemp();

            

            if (Data.SaveData.canChest2)
                UI.VipUI.vipChest2.interactable = false;

            if (Data.SaveData.canChest3)
                UI.VipUI.vipChest3.interactable = false;

            if (Data.SaveData.canChest4)
                UI.VipUI.vipChest4.interactable = false;

            if (Data.SaveData.canChest5)
                UI.VipUI.vipChest5.interactable = false;
        }

        /// <summary>
        /// A set canChest flag makes the matching chest button non-interactable; a cleared flag
        /// leaves the button unchanged and does not re-enable it.
        /// </summary>
        public void checkVIPChestAttemp() {
            if (Data.SaveData.canChest2)
                UI.VipUI.vipChest2.interactable = false;

            if (Data.SaveData.canChest3)
                UI.VipUI.vipChest3.interactable = false;

            if (Data.SaveData.canChest4)
                UI.VipUI.vipChest4.interactable = false;

            if (Data.SaveData.canChest5)
                UI.VipUI.vipChest5.interactable = false;

        }

        private Currency GemsHistory {
            get {
                // The first read seeds the VIP gem record from the general gem history's
                // DisplayLong and stores it in save data.
                if (Data.SaveData.GemsVIPHistory == null) {
                    Data.SaveData.GemsVIPHistory =
                       new Currency( Data.SaveData.GemsHistory.DisplayLong);
                }

                return Data.SaveData.GemsVIPHistory;
            }

        }

        public void RefreshVIPLevel() {
            
            // Each check requires exactly the previous level, so levels are reached in order.
            // Later checks in the same call see the level just set: at level 1 with enough for
            // 200, the player reaches level 2, and the 1000 check then runs against level 2.
            if (GemsHistory.CanBeDecreasedBy(gemVIP2) && VipLevel == 1) {
                VipLevel = 2;
                Data.SaveData.vip2Done = true;
                Inventory.ResetVIPGems(gemVIP2);
            }

            if (GemsHistory.CanBeDecreasedBy(gemVIP3) && VipLevel == 2) {
                VipLevel = 3;
                Data.SaveData.vip3Done = true;
                Inventory.ResetVIPGems(gemVIP3);

            }

            if (GemsHistory.CanBeDecreasedBy(gemVIP4) && VipLevel == 3) {
                VipLevel = 4;
                Data.SaveData.vip4Done = true;
                Inventory.ResetVIPGems(gemVIP4);

            }

            if (GemsHistory.CanBeDecreasedBy(gemVIP5) && VipLevel == 4) {
                VipLevel = 5;
                Data.SaveData.vip5Done = true;
                Inventory.ResetVIPGems(gemVIP5);

            }

          
            // The label shows the level after any promotions, for example "VIP3".
            UI.VipUI.VIPLabel.text = "VIP" + VipLevel;

        }
    }
}
