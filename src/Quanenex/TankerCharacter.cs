/*
 * Melee-style attacker that hits its current target directly in GiveDamage, with skill handlers
 * able to suppress the default hit.
 */
using System;
using UnityEngine;

namespace Quanenex
{
    public class TankerCharacter :BasicBehaviour
    {
        public override void GiveDamage()
        {
            if (Targets.Count != 0)
            {
                // An index at or past the end of the list clears targeting before Targets is
                // indexed.
                if (Targets.Count <= TargetIndex)
                {
                    ClearTarget();
                }
                else if (Targets[TargetIndex] != null)
                {
                    DontCallDefaultAttack = false;
                    FireOnAttack();
                    if (!DontCallDefaultAttack)
                    {
                        DamageParam.Damage = Damage;
                        DamageParam.Sender = this;
                        Targets[TargetIndex].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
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
