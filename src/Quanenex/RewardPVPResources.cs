/*
 * Picks the next unclaimed PVP reward. GetCurrentReward sorts Reward by requirement, ascending,
 * then returns the first item whose ID is not in the save data's PVPRewardedID list, or null if
 * every item is claimed or the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Quanenex {
    [Serializable]
    public class RewardItem {
        public string ID;
        public int requirement;
        public string rewardID;
        public int jumlah;
    } 
    public class RewardPVPResources : ScriptableObject {
        public List<RewardItem> Reward;
        public PVPData _pvpData { get { return GlobalManager.Instance.m_Data .SaveData.PVPData; } }
        public RewardItem GetCurrentReward() {
            // Sorts the serialized list in place on every call.
            Reward.Sort(SortRewardByWinCount);
            RewardItem r = null;
            for (int i = 0; i < Reward.Count; i++) {
                if (!_pvpData.PVPRewardedID.Exists(id => id == Reward[i].ID)) {
                    r = Reward[i];
                    break;
                }
            }
            return r;
        }
        int SortRewardByWinCount(RewardItem r1, RewardItem r2) {
            return r1.requirement.CompareTo(r2.requirement);
        }
    }  

}
