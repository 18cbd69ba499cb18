/*
 * Melee attacker that delivers a hit straight to its current target when GiveDamage is called.
 * Skill handlers run first through FireOnAttack and can suppress the default hit. A destroyed
 * target makes it move to the next target or drop all targets.
 */
using System;
using UnityEngine;

namespace Quanenex
{
    public class MeleeCharacter :BasicBehaviour
    {
        public override void GiveDamage()
        {
            if ( Targets.Count != 0)
            {
                if (Targets[TargetIndex] != null)
                {
                    DontCallDefaultAttack = false;
                    FireOnAttack();
                    // The default hit is sent only when no OnAttack handler set
                    // DontCallDefaultAttack.
                    if (!DontCallDefaultAttack)
                    {
                        DamageParam.Damage = Damage;
                        DamageParam.Sender = this;
                        // TakeDamage is reached by message name; objects without that receiver
                        // ignore the call.
                        Targets[TargetIndex].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // A destroyed target (null in Unity) moves the index to the next target; with
                    // none left, targeting is cleared. No hit is dealt on that call.
                    if (TargetIndex + 1 < Targets.Count)
                    {
                        TargetIndex++;
                    }
                    else
                    {
                        ClearTarget();
                    }
                }
            }
            else
            {
                ClearTarget();
            }
        }
    }
}
