using UnityEngine;
using DG.Tweening;
namespace Quanenex {
    public class BlessedByGodSkillResource : CharacterSkillResource {

        public float chance = 0.3f;
        public float durasi = 3f;

        public override void OnAttack(BasicBehaviour bb)
        {
        }
        public override void OnDamage(BasicBehaviour bb)
        {
            BlessedByGod(bb);
        }


        public override void BlessedByGod(BasicBehaviour bb)
        {
            // Random.value includes 1.0, so a chance of 1 always triggers and a chance of 0 still
            // triggers on an exact 0.
            if (UnityEngine.Random.value <= chance)
            {
                // Invulnerability lasts durasi, which defaults to 3.
                bb.setKebal(durasi);
            }
        }
    }
}
