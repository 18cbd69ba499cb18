/*
 * Drives one spell cast in battle. Initialize sizes the hit box from the level's radius, compounds
 * the base attack for each level above 1, and clears old targets. Enemy spells then aim at a
 * random player character's x and fire at once, while player spells take costume damage bonuses
 * and wait for a touch in Update. Attack places the spell, reports the launch to the battle UI and
 * fires the animator's "attack" trigger. Colliders that stay in the trigger collect in Targets,
 * and each element subclass's giveSpellDamage sends effects to them through SendMessage and then
 * empties the list.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Quanenex
{
    public class SpellBehavior : BaseClass
    {
        [Header("Value")]
        public string ID;
        public string Tag;

        [SerializeField]
        private SpellStats Stats;

        public float Damage;

        public float ManaUsage;

        private Vector2 _radius;

        public Animator Anim;

        private Vector3 SpawnPos;

        public List<Collider2D> Targets = new List<Collider2D>();

        public SpriteRenderer SpellImage;

        [Header("Sound")]
        public AudioClip SpellStart;
        public AudioClip SpellSound;

        [HideInInspector]
        public DamageParameter DamageParam;

        /// <summary>
        /// Guards Attack so a spell fires at most once per Initialize, and Initialize resets it so
        /// the object can be reused.
        /// </summary>
        private bool SpellLaunched = false;

        // ------------------------------------------------------------------------------------------------ //

        public SpellStats GetStats()
        {
            return Stats;
        }

        public void Initialize(int _level)
        {

            this.SpellLaunched = false;

            _radius = Stats.GetSpellRadius(_level);

            Damage = 0f;
            Damage += Stats.Attack;

            if (_level > 1)
            {
                // Each level above 1 adds Damage × AttackMultiplier to the running value, so the
                // growth compounds. For example, Attack 10 with multiplier 0.1 at level 3 goes 10
                // → 11 → 12.1.
                for (int i = 1; i < _level; i++)
                {
                    var damageUpgrade = this.Damage * Stats.AttackMultiplier;
                    this.Damage += damageUpgrade;
                }
            }

            // Targets left from a previous cast are dropped, and the BoxCollider2D takes the
            // level's radius as its size.
            Targets.Clear();
            GetComponent<BoxCollider2D>().size = _radius;
            // The sprite stays hidden until Attack places the spell.
            SpellImage.enabled = false;

            if(Tag.Equals("Enemy"))
            {
                float instantiatedPlayerCharacterPosX = 0f;

                // With an empty InstantiatedPlayerCharacter list, the enemy spell lands at x = 0.
                // The integer Random.Range excludes its upper bound, so the picked index stays
                // within the list. y is fixed at -2, the same line that player casts use.
                if(Battle.InstantiatedPlayerCharacter.Count > 0)
                {
                    instantiatedPlayerCharacterPosX = Battle.InstantiatedPlayerCharacter[UnityEngine.Random.Range(0, Battle.InstantiatedPlayerCharacter.Count)].transform.position.x;
                }

                SpawnPos = new Vector3(instantiatedPlayerCharacterPosX, -2f, 0f);
                Attack();
            }
            else
            {
                // Costume bonuses apply only to spells not tagged "Enemy".
                assignDalangCostumEffect();
            }
        }

        /// <summary>
        /// For each of the four costume slots that is filled, each effect matching this spell's
        /// type with EffectType.Damage multiplies Damage by 1 + jumlah, one after another. The
        /// bonuses compound: Damage 100 with two effects of 0.1 becomes 110, then 121.
        /// </summary>
        public void assignDalangCostumEffect()
        {
            if(DalangCostums.Kepala != null)
            {
                for (int i = 0; i < DalangCostums.Kepala.effects.Length; i++)
                {
                    if (DalangCostums.Kepala.effects[i].classEffect == this.GetStats().Type && DalangCostums.Kepala.effects[i].effect == EffectType.Damage)
                    {
                        this.Damage += (this.Damage * DalangCostums.Kepala.effects[i].jumlah);
                    }
                }
            }
            if (DalangCostums.Badan != null)
            {
                for (int i = 0; i < DalangCostums.Badan.effects.Length; i++)
                {
                    if (DalangCostums.Badan.effects[i].classEffect == this.GetStats().Type && DalangCostums.Badan.effects[i].effect == EffectType.Damage)
                    {
                        this.Damage += (this.Damage * DalangCostums.Badan.effects[i].jumlah);
                    }
                }
            }
            if (DalangCostums.Tangan != null)
            {
                for (int i = 0; i < DalangCostums.Tangan.effects.Length; i++)
                {
                    if (DalangCostums.Tangan.effects[i].classEffect == this.GetStats().Type && DalangCostums.Tangan.effects[i].effect == EffectType.Damage)
                    {
                        this.Damage += (this.Damage * DalangCostums.Tangan.effects[i].jumlah);
                    }
                }
            }
            if (DalangCostums.Kaki != null)
            {
                for (int i = 0; i < DalangCostums.Kaki.effects.Length; i++)
                {
                    if (DalangCostums.Kaki.effects[i].classEffect == this.GetStats().Type && DalangCostums.Kaki.effects[i].effect == EffectType.Damage)
                    {
                        this.Damage += (this.Damage * DalangCostums.Kaki.effects[i].jumlah);
                    }
                }
            }
        }

        public void OnTriggerStay2D(Collider2D col)
        {
            // OnTriggerStay2D fires on every physics step while a collider overlaps, so the
            // Contains check keeps each collider in the list only once.
            if (!Targets.Contains(col))
            {
                Targets.Add(col);
            }
        }

        public void Attack()
        {
            // Any call after the first launch returns here without moving or re-triggering the
            // spell.
            if (SpellLaunched) return;
            SpellLaunched = true;

            Battle.BattleUI.SpellLaunched();

            this.transform.position = SpawnPos;
            SpellImage.enabled = true;

            //Tutorial Trigger
            if (GlobalManager.Instance.m_Tutorial != null && Tutorial.TutorialActive == true)
            {
                // A launch hides the active tutorial step only while a tutorial is running.
                Tutorial.HideActiveTutorial();
            }
            //Tutorial End

            Anim.SetTrigger("attack");
        }

        /// <summary>
        /// The base version does nothing; each element subclass overrides it to act on the Targets
        /// collected during the cast.
        /// </summary>
        public virtual void giveSpellDamage()
        {

        }

        public void playStartSound()
        {
            if(SpellStart != null)
            {
                Sound.m_SFX.PlayOneShot(SpellStart);
            }
        }

        public void playExecuteSound()
        {
            if (SpellSound != null)
            {
                Sound.m_SFX.PlayOneShot(SpellSound);
            }
        }

        public void DestroySpell()
        {
            // DestroySpell only deactivates the object, while CancelSpell also tells the battle UI
            // that the spell was canceled.
            this.gameObject.SetActive(false);
        }

        public void CancelSpell()
        {
            Battle.BattleUI.SpellCanceled();
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// On each new first touch, the spawn point is taken from the screen position and flattened
        /// to y = -2. Touches over UI are ignored unless a tutorial is active. Enemy spells have
        /// already fired in Initialize, so Attack's guard stops a second launch from here.
        /// </summary>
        void Update()
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    SpawnPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    Debug.Log(SpawnPos);

                    if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        SpawnPos = new Vector3(SpawnPos.x, -2f, 0f);
                        Attack();
                    }
                    else
                    {
                        if (Tutorial.TutorialActive == true)
                        {
                            SpawnPos = new Vector3(SpawnPos.x, -2f, 0f);
                            Attack();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Damages every collected target whose tag differs from the spell's Tag and is neither
    /// "PlayerHero" nor "PlayerEnemy". The list is cleared afterwards even when it was empty.
    /// </summary>
    public class SpellFire : SpellBehavior
    {
        public override void giveSpellDamage()
        {
            if (Targets.Count != 0)
            {
                DamageParam.Damage = Damage;
                DamageParam.Sender = this;
                for (int i = 0; i < Targets.Count; i++)
                {
                    // A destroyed target is skipped, so later targets in the list still get
                    // damage this cast.
                    if (Targets[i] == null) continue;
                    if (!Targets[i].gameObject.tag.Equals(Tag) && 
                        !Targets[i].gameObject.tag.Equals("PlayerHero") &&
                        !Targets[i].gameObject.tag.Equals("PlayerEnemy"))
                    {
                        Targets[i].gameObject.SendMessage("TakeDamage", DamageParam,
                        SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            Targets.Clear();
        }
    }

    /// <summary>
    /// Applies the same target filter and damage as SpellFire.
    /// </summary>
    public class SpellGround : SpellBehavior
    {
        public override void giveSpellDamage()
        {
            if (Targets.Count != 0)
            {
                DamageParam.Damage = Damage;
                DamageParam.Sender = this;
                for (int i = 0; i < Targets.Count; i++)
                {
                    if (Targets[i] == null) continue;
                    if (!Targets[i].gameObject.tag.Equals(Tag) &&
                        !Targets[i].gameObject.tag.Equals("PlayerHero") &&
                        !Targets[i].gameObject.tag.Equals("PlayerEnemy"))
                    {
                        Targets[i].gameObject.SendMessage("TakeDamage", DamageParam,
                        SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            // Clearing after the pass means each target is hit at most once per call, and the next
            // cast starts with an empty list.
            Targets.Clear();
        }
    }

    /// <summary>
    /// Uses the same filter as SpellFire, but every damaged target also receives setStun with
    /// stunTime, which defaults to 2.
    /// </summary>
    public class SpellThunder : SpellBehavior
    {
        public float stunTime = 2f;

        public override void giveSpellDamage()
        {
            if (Targets.Count != 0)
            {
                DamageParam.Damage = Damage;
                DamageParam.Sender = this;
                for (int i = 0; i < Targets.Count; i++)
                {
                    if (Targets[i] == null) continue;
                    if (!Targets[i].gameObject.tag.Equals(Tag) && 
                        !Targets[i].gameObject.tag.Equals("PlayerHero") && 
                        !Targets[i].gameObject.tag.Equals("PlayerEnemy"))
                    {
                        Targets[i].gameObject.SendMessage("TakeDamage", DamageParam,
                        SendMessageOptions.DontRequireReceiver);

                        Targets[i].gameObject.SendMessage("setStun", stunTime,
                        SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            Targets.Clear();
        }
    }

    /// <summary>
    /// Targets that share the spell's Tag receive setHealth with the Damage value instead of being
    /// hurt. Other targets, apart from the two player tags, take damage as usual.
    /// </summary>
    public class SpellWater : SpellBehavior
    {
        public override void giveSpellDamage()
        {
            if (Targets.Count != 0)
            {
                DamageParam.Damage = Damage;
                DamageParam.Sender = this;
                for (int i = 0; i < Targets.Count; i++)
                {
                    if (Targets[i] == null) continue;

                    if (Targets[i].gameObject.tag.Equals(Tag))
                    {
                        Targets[i].gameObject.SendMessage("setHealth", Damage,
                        SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        if (!Targets[i].gameObject.tag.Equals("PlayerHero") && 
                            !Targets[i].gameObject.tag.Equals("PlayerEnemy"))
                        {
                            Targets[i].gameObject.SendMessage("TakeDamage", DamageParam,
                            SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }

            Targets.Clear();
        }
    }
}
