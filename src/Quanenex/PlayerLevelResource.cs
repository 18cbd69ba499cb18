/*
 * Per-level player table in which each row holds the XP required, health, and bonus coins and
 * gems. The getters turn a 1-based level into a row index and clamp it to the last row.
 */
using System;
using UnityEngine;

namespace Quanenex
{
	[Serializable]
	public class PlayerLevelResourceItem
	{
		public int XPRequired;

		public int Health;

		public int BonusCoin;

		public int BonusGem;
	}

	public class PlayerResourceList:BaseClass
	{
		public System.Collections.Generic.List<PlayerLevelResourceItem> PlayerLevels = new System.Collections.Generic.List<PlayerLevelResourceItem> ();

		public PlayerLevelResourceItem GetCurrentPlayerLevelResource ()
		{
			// Display levels start at 1, so level 1 reads row 0.
			int level = Inventory.PlayerLevelDisplayNumber - 1;
			if (level >= PlayerLevels.Count) {
				level = PlayerLevels.Count - 1;
			}
			return PlayerLevels [level];
		}

		/// <summary>
		/// Uses the same table for an enemy level.
		/// </summary>
		public PlayerLevelResourceItem GetCurrentenemyHealth (int level)
		{
			int lclLevel = level - 1;
			if (lclLevel >= PlayerLevels.Count) {
				lclLevel = PlayerLevels.Count - 1;
			}
			return PlayerLevels [lclLevel];
		}

		public int GetCurrentPlayerLevelHealth ()
		{
			return GetCurrentPlayerLevelResource ().Health;
		}

		public int GetCurrentenemyLevelHealth (int _level)
		{
			return GetCurrentenemyHealth (_level).Health;
		}

		public PlayerLevelResourceItem GetNextPlayerLevelResource ()
		{
			// Without the minus one, this reads the row after the current one. At the top level
			// the clamp makes it the current row: with 5 rows, level 5 reads row 4 for both.
			int level = Inventory.PlayerLevelDisplayNumber;
			if (level >= PlayerLevels.Count) {
				level = PlayerLevels.Count - 1;
			}
			return PlayerLevels [level];
		}

		public int GetNextPlayerLevelRequiredXP ()
		{
			return GetNextPlayerLevelResource ().XPRequired;
		}

		public int GetNextPlayerLevelBonusGems ()
		{
			return GetNextPlayerLevelResource ().BonusGem;
		}

		public int GetNextPlayerLevelBonusCoins ()
		{
			return GetNextPlayerLevelResource ().BonusCoin;
		}
	}
}
