/*
 * Ranged attacker that fires a single reused projectile object at its current target. Attack
 * starts a loop of attack triggers plus TargetChecker. SpawnBullet launches the projectile, which
 * flies frame by frame to the target's position, then shows the spell effect and calls GiveDamage.
 * TargetChecker watches for the current target being destroyed, hides the projectile and calls
 * GiveDamage so the index moves on or targeting clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class RangedCharacter : BasicBehaviour
    {
        /// <summary>
        /// The projectile starts at BulletSpawn when set and at the unit's position otherwise.
        /// peluruSpeed is in units per second.
        /// </summary>
        public Transform BulletSpawn;
        public GameObject peluruPanah;
        public GameObject SpellEffect;
        public float peluruSpeed=20;

        float midPoint;
        Vector3 theTarget;
        Vector3 midPointTarget;
        IEnumerator IDoAttackRange;
        IEnumerator IEDoSpawnBullet;

        /// <summary>
        /// Same hit rule as the melee version: skill handlers first, then the default hit unless
        /// suppressed, and a destroyed target advances or clears.
        /// </summary>
        public override void GiveDamage()
        {
            if ( Targets.Count != 0)
            {
                if (Targets[TargetIndex] != null)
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

        /// <summary>
        /// Besides the attack loop, starts TargetChecker for each new attack run.
        /// </summary>
        public override void Attack(bool status)
        {
            IsAttack = status;
            if (IsAttack && !attackState)
            {
                TargetIndex = 0;
                IDoAttackRange = DoAttackRange();
                StartCoroutine(IDoAttackRange);
                StartCoroutine(TargetChecker());
            }
        }

        IEnumerator DoAttackRange()
        {
            attackState = true;
            while (IsAttack)
            {
                if(!Battle.isPause)
                    Anim.SetTrigger("attack");
                // Waits the AttackSpeed stat rather than mAttackSpeed, so SlowDown's change to
                // mAttackSpeed does not lengthen this loop.
                yield return new WaitForSeconds(AttackSpeed);
            }
            attackState = false;
        }

        /// <summary>
        /// Launches only when the index points at an existing, live target.
        /// </summary>
        public void SpawnBullet()
        {
            if (Targets.Count == 0)
                return;

            if (TargetIndex > Targets.Count - 1)
                return;

            if (Targets[TargetIndex]==null)
                return;

            IEDoSpawnBullet = DoSpawnBullet();
            StartCoroutine(IEDoSpawnBullet);
        }

        IEnumerator DoSpawnBullet()
        {
            // Aims at the target's tulangDada when it has one, otherwise at its origin. The
            // position is taken once, so a target that moves is not followed.
            BasicBehaviour bb = Targets[TargetIndex].gameObject.GetComponent<BasicBehaviour>();
            if (bb != null && bb.tulangDada != null)
                theTarget = bb.tulangDada.position;
            else
                theTarget = Targets[TargetIndex].transform.position;

            if(BulletSpawn!=null)
                peluruPanah.transform.position = BulletSpawn.position;
            else
                peluruPanah.transform.position = transform.position;

            peluruPanah.SetActive(true);

            // The projectile counts as arrived within 0.4 units.
            while (Vector2.Distance(peluruPanah.transform.position, theTarget) > 0.4f)
            {
                // Turns the projectile toward the target and moves it at peluruSpeed per second.
                // At 20 units per second and 60 frames it covers about 0.33 units per frame.
                peluruPanah.transform.right = theTarget - peluruPanah.transform.position;
                peluruPanah.transform.position = Vector2.MoveTowards(peluruPanah.transform.position, theTarget, peluruSpeed * Time.deltaTime);
                yield return null;
            }

            // The spell effect is shown at the impact point and pinned there until it is
            // deactivated.
            if (SpellEffect != null)
            {
                SpellEffect.SetActive(true);
                StartCoroutine(ForceStayPosition(theTarget));
                SpellEffect.GetComponent<Animator>().SetTrigger("attack");
            }

            peluruPanah.SetActive(false);
            // Damage lands on arrival, on whatever Targets[TargetIndex] is at that moment.
            GiveDamage();
        }

        /// <summary>
        /// Rewrites the effect position every frame while it stays active in the hierarchy.
        /// </summary>
        IEnumerator ForceStayPosition(Vector2 pos)
        {
            while (SpellEffect.activeInHierarchy)
            {
                SpellEffect.transform.position = pos;
                yield return null;
            }
        }

        /// <summary>
        /// Ends the spell effect, which also ends ForceStayPosition on its next frame.
        /// </summary>
        public void destroySpell()
        {
            if (SpellEffect == null)
                return;

            SpellEffect.SetActive(false);
        }

        /// <summary>
        /// Checks once per frame while attacking; an index past the end is simply waited out.
        /// </summary>
        IEnumerator TargetChecker()
        {
            while(IsAttack)
            {
                if(Targets.Count <= TargetIndex)
                {
                    yield return null;
                }
                else
                {
                    // A destroyed current target hides the projectile, and GiveDamage moves the
                    // index on or clears targeting.
                    if (Targets[TargetIndex] == null)
                    {
                        peluruPanah.SetActive(false);
                        IDoAttackRange = DoAttackRange();
                        StopCoroutine(IDoAttackRange);
                        GiveDamage();
                        yield return null;
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
        }
    }
}
