/*
 * Keeps preset pools of effect objects, one pool per skill effect, and attaches a free effect to a
 * character. Each Active method takes an inactive entry from its pool, places and shows it at the
 * target, and records it on the character. A coroutine then keeps the effect on the target until
 * the effect is turned off or the target is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class SkillVisualizationManager:BaseClass
    {
        /// <summary>
        /// Each array is a pool in which an inactive entry counts as free, so its length caps how
        /// many copies of that effect can show at once.
        /// </summary>
        public GameObject[] EffectGuardianAngel;
        public GameObject[] EffectVenomencer;
        public GameObject[] EffectReflecter;
        public GameObject[] EffectRage;
        public GameObject[] EffectStun;

        /// <summary>
        /// Takes the first inactive effect, places it at pos and activates it before starting
        /// followObject, which runs only while the object is active. It then records the effect on
        /// bb.TempEffectAssigned. When every entry is active, nothing happens and
        /// TempEffectAssigned keeps its old value. The other four methods do the same with their
        /// own pools.
        /// </summary>
        public void ActiveGuardianAngelEffect(Transform pos, BasicBehaviour bb)
        {
            for (int i = 0; i < EffectGuardianAngel.Length; i++)
            {
                if (!EffectGuardianAngel[i].activeInHierarchy)
                {
                    EffectGuardianAngel[i].transform.position = pos.position;
                    EffectGuardianAngel[i].SetActive(true);
                    StartCoroutine(followObject(EffectGuardianAngel[i],pos));
                    bb.TempEffectAssigned = EffectGuardianAngel[i];
                    break;
                }
            }
        }

        public void ActiveVenomencerEffect(Transform pos, BasicBehaviour bb)
        {
            for (int i = 0; i < EffectVenomencer.Length; i++)
            {
                if (!EffectVenomencer[i].activeInHierarchy)
                {
                    EffectVenomencer[i].transform.position = pos.position;
                    EffectVenomencer[i].SetActive(true);
                    StartCoroutine(followObject(EffectVenomencer[i], pos));
                    bb.TempEffectAssigned = EffectVenomencer[i];
                    break;
                }
            }
        }

        public void ActiveReflecterEffect(Transform pos, BasicBehaviour bb)
        {
            for (int i = 0; i < EffectReflecter.Length; i++)
            {
                if (!EffectReflecter[i].activeInHierarchy)
                {
                    EffectReflecter[i].transform.position = pos.position;
                    EffectReflecter[i].SetActive(true);
                    StartCoroutine(followObject(EffectReflecter[i], pos));
                    bb.TempEffectAssigned = EffectReflecter[i];
                    break;
                }
            }
        }
        public void ActiveRageEffect(Transform pos, BasicBehaviour bb)
        {
            for (int i = 0; i < EffectRage.Length; i++)
            {
                if (!EffectRage[i].activeInHierarchy)
                {
                    EffectRage[i].transform.position = pos.position;
                    EffectRage[i].SetActive(true);
                    StartCoroutine(followObject(EffectRage[i], pos));
                    bb.TempEffectAssigned = EffectRage[i];
                    break;
                }
            }
        }
        public void ActiveStunEffect(Transform pos, BasicBehaviour bb)
        {
            for (int i = 0; i < EffectStun.Length; i++)
            {
                if (!EffectStun[i].activeInHierarchy)
                {
                    EffectStun[i].transform.position = pos.position;
                    EffectStun[i].SetActive(true);
                    StartCoroutine(followObject(EffectStun[i], pos));
                    bb.TempEffectAssigned = EffectStun[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Tracks the target each frame until the effect is deactivated; a destroyed target ends
        /// tracking and the effect is deactivated.
        /// </summary>
        private IEnumerator followObject(GameObject theObject, Transform theTarget)
        {
            while (theObject.activeInHierarchy)
            {
                // Unity's overloaded null check also treats a destroyed Transform as null, which
                // is what ends the tracking.
                if (theTarget != null)
                {
                    theObject.transform.position = theTarget.position;
                    yield return null;
                }
                else
                {
                    break;
                }
            }

            // After a normal exit the object is already inactive, so only the destroyed-target
            // path deactivates it here, returning it to its pool.
            if (theObject.activeInHierarchy)
            {
                theObject.SetActive(false);
            }   
        }   
    }
}
