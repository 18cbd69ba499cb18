/*
 * On each hit taken, rolls UnityEngine.Random.value once and, when it is at most chance, calls
 * setKebal on the owner with durasi; the defaults give a 30% chance and a value of 3.
 */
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
            if (UnityEngine.Random.value <= chance)
            {
                bb.setKebal(durasi);
            }
        }
    }
}
