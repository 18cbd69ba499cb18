/*
 * Gives a unit the skills its stats list for levels up to the one it starts at. Initialize is
 * called from BasicBehaviour.Initialize, looks up each unlocked skill by ID through
 * Resources.GetSkill, and subscribes the resource's handlers to the unit's OnAttack and OnDamage
 * events. OnDisable unsubscribes those same handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    /// <summary>
    /// One skill entry: the skill ID and the minimum level at which the unit gets it.
    /// </summary>
    [Serializable]
    public class CharacterSkillClass
    {
        public int MinLevel;
        public string SkillID;
    }

    public class CharacterSkill :BaseClass
    {
        private BasicBehaviour Behaviour;
        private CharacterStats Stats;

        public List<CharacterSkillClass> Skills;
        [SerializeField]
        private List<CharacterSkillResource> ActiveSkill = new List<CharacterSkillResource>();

        public void Initialize(BasicBehaviour _behaviour, int level)
        {
            Behaviour = _behaviour;
            Stats = _behaviour.GetStats();
            // The inspector list is replaced by the stats' skill list.
            Skills = Stats.Skills;

            for (int i = 0; i < Skills.Count; i++)
            {
                // A skill unlocks when MinLevel is at or below the starting level. For example,
                // entries at 1 and 5 give one skill at level 3.
                if (Skills[i].MinLevel <= level)
                {
                    CharacterSkillResource resource = Resources.GetSkill(Skills[i].SkillID);
                    // IDs that do not resolve to a resource are skipped.
                    if (resource != null)
                    {
                        Behaviour.OnAttack += resource.OnAttack;
                        Behaviour.OnDamage += resource.OnDamage;
                        ActiveSkill.Add(resource);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the handlers added in Initialize, so skill code stops reacting once this
        /// component is disabled.
        /// </summary>
        void OnDisable()
        {
            if (ActiveSkill.Count != 0)
            {
                for (int i = 0; i < ActiveSkill.Count; i++)
                {
                    if (ActiveSkill[i] != null)
                    {
                        Behaviour.OnAttack -= ActiveSkill[i].OnAttack;
                        Behaviour.OnDamage -= ActiveSkill[i].OnDamage;
                    }
                }
            }
        }
    }
}
