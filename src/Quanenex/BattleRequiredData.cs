/*
 * Serializable record of the stage, both sides' cards and health, the environment and the
 * unlimited flag, which LoadingManager hands to Battle.InitializeBattle.
 */
using System.Collections.Generic;

namespace Quanenex
{
    [System.Serializable]
    public class BattleRequiredData
    {
        public StageResourceData BattleStageData;
        public List<CardData> PlayerCards;
        public int PlayerHealth;
        public List<CardData> EnemyCards;
        public int EnemyHealth;
        public BattleEnvirontment BattleEnvirontment;

        public bool UnlimitedStage;
    }
}
