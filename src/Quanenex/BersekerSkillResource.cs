using UnityEngine;
using DG.Tweening;
namespace Quanenex {
    public class BersekerSkillResource : CharacterSkillResource {
    
        /// <summary>
        /// This flag lives on the shared asset, so it spans every character using this asset.
        /// </summary>
        bool actived = false;

        public float increaseSpeed = 0.5f;

        public override void OnAttack(BasicBehaviour bb)
        {
            Berseker(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void Berseker(BasicBehaviour bb)
        {
            // Fires once, on the first attack made at or below half of starting health.
            if (bb.Health <= bb.StartingHealth * 0.5f && !actived)
            {
                // Cuts mAttackSpeed by the increaseSpeed fraction. Example: 1.0 with 0.5 becomes
                // 0.5.
                bb.mAttackSpeed = bb.mAttackSpeed - (bb.mAttackSpeed * increaseSpeed);
                bb.setActiveRage();
                actived = true;
            }
        }
    }

}
