/*
 * Enemy avatar whose Update does nothing and whose SpawnFirstTanker returns false.
 */
using UnityEngine;

namespace Quanenex
{
	public class ChallangeEnemyAvatar : EnemyAvatar
	{
		public override void Update ()
		{
		}

		public override bool SpawnFirstTanker ()
		{
			return false;
		}
	}
}
