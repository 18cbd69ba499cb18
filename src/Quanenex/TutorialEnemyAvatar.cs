/*
 * Enemy avatar that stays idle: its empty Update skips all spawning and base updates, and it opens
 * without a tanker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Quanenex
{
    public class TutorialEnemyAvatar : EnemyAvatar
    {

        public override void Update()
        {
        }

        public override bool SpawnFirstTanker()
        {
            return false;
        }

    }
}
