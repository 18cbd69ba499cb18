/*
 * Runs one battle unit on either side. Initialize scales health and damage from CharacterStats by
 * level, adds costume bonuses for heroes and attaches skills. After that, Update walks the unit
 * toward the other side until it has targets. DoTriggerEnter and DoTriggerExit keep the Targets
 * list, and Attack starts a coroutine that fires the "attack" animation trigger every mAttackSpeed
 * seconds; subclasses deal the hit in GiveDamage. Incoming hits go through TakeDamage, which
 * applies reduction and poison, updates the UI and calls setDead at zero health. Update,
 * TakeDamage, setDead and DoTriggerEnter do nothing until Initialize has set IsInitialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityChan;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class BasicBehaviour : BaseClass
    {
        [Header("Value")]
        public string ID;
        [SerializeField]
        private CharacterStats Stats;
        /// <summary>
        /// Current hit points; TakeDamage subtracts from it and setHealth adds to it, capped at
        /// StartingHealth.
        /// </summary>
        public float Health;
        /// <summary>
        /// The maximum health, used as the cap in setHealth and as the denominator of the health
        /// bar fraction.
        /// </summary>
        [HideInInspector]
        public float StartingHealth;
        public float Damage;
        /// <summary>
        /// Multiplier applied to incoming damage only while IsPoison is set; DoPoison sets it and
        /// resets it to 0 when the poison ends.
        /// </summary>
        public float DamageTakenMultiply;
        public float DamageTaken;
        private int ManaUsage;
        /// <summary>
        /// Seconds between attack triggers in DoAttack; starts as the AttackSpeed stat and grows
        /// while slowed, so a larger value means slower attacks.
        /// </summary>
        public float mAttackSpeed;
        /// <summary>
        /// Units per second used by Move; starts as the MoveSpeed stat and shrinks while slowed.
        /// </summary>
        public float mMoveSpeed;
        public int Level;
        /// <summary>
        /// Appearance stages checked in list order by AppereanceInitialize against Level; a null
        /// entry ends the walk.
        /// </summary>
        public List<Appereance> levelAppereance;
        [HideInInspector]
        public bool IsDead;
        [HideInInspector]
        public bool IsSlowResistance;
        [HideInInspector]
        public bool IsStunResistance;
        [HideInInspector]
        public bool IsKnockBackResistance;
        /// <summary>
        /// While set, TakeDamage returns at once, so no damage, UI hit or OnDamage event happens.
        /// </summary>
        [HideInInspector]
        public bool IsKebal;
        [HideInInspector]
        public bool IsStun;
        [HideInInspector]
        public bool IsSlowDown;
        [HideInInspector]
        public bool IsPoison;
        [HideInInspector]
        public bool IsHero;
        [HideInInspector]
        public bool IsAttack;
        [HideInInspector]
        public bool IsInitialize;
        [HideInInspector]
        public bool attackState;
        /// <summary>
        /// Skill handlers on OnAttack can set this to stop GiveDamage from sending the default hit;
        /// GiveDamage clears it before raising the event.
        /// </summary>
        [HideInInspector]
        public bool DontCallDefaultAttack;
        [HideInInspector]
        public bool forceIdle;
        /// <summary>
        /// When set, the next TakeDamage uses ReducedDamage in place of the incoming amount and
        /// then clears the flag, so the reduction covers a single hit.
        /// </summary>
        [HideInInspector]
        public bool IsDamageReduced;
        [HideInInspector]
        public float ReducedDamage;

        public SpringManager SpringPhysics;
        [Header("Referenced Object")]
        public CharacterSkill Skill;
        public CharacterUI CharUI;
        public Animator Anim;
        public Transform Body;
        public Transform Detector;
        public GameObject TempEffectAssigned;
        private Collider2D myCol;
        public Transform headBone;
        [Header("Sound")]
        public List<PlayerSound> playerSound;
        public Transform tulangDada;

        /// <summary>
        /// Colliders in attack range. Ordinary enemies come first and a player dalang target, once
        /// listed, is kept last by TargetSpawnedCharacter.
        /// </summary>
        [SerializeField]
        public List<Collider2D> Targets = new List<Collider2D>();
        /// <summary>
        /// Last attacker whose runtime type is exactly one of the four unit classes checked in
        /// TakeDamage.
        /// </summary>
        [HideInInspector]
        public BasicBehaviour someoneWhoAttackMe;

        /// <summary>
        /// The most recent dalang collider added by TargetPlayerDalang, used to keep it at the end
        /// of Targets.
        /// </summary>
        [HideInInspector]
        public Collider2D targetCol;

        /// <summary>
        /// Position in Targets of the current victim; TargetRemove keeps it on the same target as
        /// the list shrinks.
        /// </summary>
        [HideInInspector]
        public int TargetIndex;

        /// <summary>
        /// Handles to the running effect coroutines; each set call replaces the handle with the
        /// newest run.
        /// </summary>
        IEnumerator IDoStun;
        IEnumerator IDoSlowDown;
        IEnumerator IDoAttack;
        IEnumerator IDoKebal;
        IEnumerator IDoPoison;

        public delegate void OnAttackDelegate(BasicBehaviour bb);
        public event OnAttackDelegate OnAttack;

        public delegate void OnDamageDelegate(BasicBehaviour bb);
        public event OnDamageDelegate OnDamage;

        /// <summary>
        /// One parameter object made in Initialize and reused for every outgoing hit, with Damage
        /// and Sender overwritten each time.
        /// </summary>
        [HideInInspector]
        public DamageParameter DamageParam;

        public CharacterStats GetStats()
        {
            return Stats;
        }

        public float AttackSpeed
        {
            get
            {
                return Stats.AttackSpeed.Value;
            }
        }

        public float MoveSpeed
        {
            get
            {
                return Stats.MovementSpeed.Value;
            }
        }

        public int RasID
        {
            get
            {
                return Stats.ras.Value;
            }
        }

        /// <summary>
        /// Clears IsInitialize while stats are rebuilt, so Update and the trigger handlers stay
        /// idle until the end of setup.
        /// </summary>
        public void Initialize(int level, bool _hero)
        {
            IsInitialize = false;
            DamageParam = new DamageParameter();
            DamageTakenMultiply = 0;

            // The working speeds restart from the base stats, dropping any slow left over from an
            // earlier life.
            mAttackSpeed = AttackSpeed;
            mMoveSpeed = MoveSpeed;

            // Health is added onto the value the field already holds, while Damage is reset to 0
            // first.
            Health += Stats.Health;
            // Each level past 1 compounds the stat by its multiplier. For example, with 100 base
            // health and a 0.1 HealthMultiplier, level 3 gives 100 → 110 → 121.
            if (level > 1)
            {
                for (int i = 1; i < level; i++)
                {
                    float newHealth = Health * Stats.HealthMultiplier;
                    Health += newHealth;
                }
            }
            // StartingHealth is taken again after costume bonuses, so an HP bonus from
            // assignDalangCostumEffect is part of the maximum that heals cap at.
            StartingHealth = Health;

            Damage = 0;
            Damage += Stats.Attack;
            if (level > 1)
            {
                for (int i = 1; i < level; i++)
                {
                    float newDamage = Damage * Stats.AttackMultiplier;
                    Damage += newDamage;
                }
            }

            myCol = GetComponent<Collider2D>();

            // Turns range detection back on, since stun, pause and endBattle switch the detector
            // off.
            Detector.gameObject.SetActive(true);

            // Level is set before AppereanceInitialize, which compares each stage against it.
            Level = level;

            AppereanceInitialize();
            Skill.Initialize(this, level);

            IsHero = _hero;
            // Only heroes get costume bonuses; the health bar color and the argument to
            // getManaUsage depend on the side.
            if (IsHero)
            {
                assignDalangCostumEffect();
                StartingHealth = Health;
                CharUI.HealthBar.color = State.WayangTeam;
                Stats.getManaUsage(false);
            }
            else
            {
                CharUI.HealthBar.color = State.WayangEnemy;
                Stats.getManaUsage(true);
            }

            CharUI.Initialize();

            IsInitialize = true;
            IsDead = false;
        }

        /// <summary>
        /// Applies the effects of each worn costume slot, in the order Kepala, Badan, Tangan, Kaki,
        /// whose classEffect matches this unit's stat Type. Each matching effect multiplies Damage
        /// or Health by (1 + jumlah), so bonuses compound. For example, 50 damage with two 0.2
        /// damage effects becomes 60, then 72. An empty slot is skipped, and nothing changes when
        /// DalangCostums is null.
        /// </summary>
        public void assignDalangCostumEffect()
        {
            if (DalangCostums == null)
                return;

            if(DalangCostums.Kepala!=null)
            {
                for(int i = 0; i < DalangCostums.Kepala.effects.Length; i++)
                {
                    if(DalangCostums.Kepala.effects[i].classEffect == GetStats().Type)
                    {
                        if (DalangCostums.Kepala.effects[i].effect == EffectType.Damage)
                            Damage += Damage * DalangCostums.Kepala.effects[i].jumlah;
                        else if (DalangCostums.Kepala.effects[i].effect == EffectType.Health)
                            Health += Health * DalangCostums.Kepala.effects[i].jumlah;
                    }
                }
            }

            if (DalangCostums.Badan != null)
            {
                for (int i = 0; i < DalangCostums.Badan.effects.Length; i++)
                {
                    if (DalangCostums.Badan.effects[i].classEffect == GetStats().Type)
                    {
                        if (DalangCostums.Badan.effects[i].effect == EffectType.Damage)
                            Damage += Damage * DalangCostums.Badan.effects[i].jumlah;
                        else if (DalangCostums.Badan.effects[i].effect == EffectType.Health)
                            Health += Health * DalangCostums.Badan.effects[i].jumlah;
                    }
                }
            }

            if (DalangCostums.Tangan != null)
            {
                for (int i = 0; i < DalangCostums.Tangan.effects.Length; i++)
                {
                    if (DalangCostums.Tangan.effects[i].classEffect == GetStats().Type)
                    {
                        if (DalangCostums.Tangan.effects[i].effect == EffectType.Damage)
                            Damage += Damage * DalangCostums.Tangan.effects[i].jumlah;
                        else if (DalangCostums.Tangan.effects[i].effect == EffectType.Health)
                            Health += Health * DalangCostums.Tangan.effects[i].jumlah;
                    }
                }
            }

            if (DalangCostums.Kaki != null)
            {
                for (int i = 0; i < DalangCostums.Kaki.effects.Length; i++)
                {
                    if (DalangCostums.Kaki.effects[i].classEffect == GetStats().Type)
                    {
                        if (DalangCostums.Kaki.effects[i].effect == EffectType.Damage)
                            Damage += Damage * DalangCostums.Kaki.effects[i].jumlah;
                        else if (DalangCostums.Kaki.effects[i].effect == EffectType.Health)
                            Health += Health * DalangCostums.Kaki.effects[i].jumlah;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every stage, then walks the stages in order. Each stage whose level is at or below
        /// Level is switched on and the stage just before it is switched off, so with stages in
        /// ascending level order only the highest reached one stays visible. For example, with
        /// stages at levels 1, 3 and 5 and Level 4, only the level-3 stage stays enabled. An empty
        /// list leaves everything as it is.
        /// </summary>
        public void AppereanceInitialize()
        {
            if (levelAppereance.Count == 0)
                return;

            AppereanceRemove();
            for (int i = 0; i < levelAppereance.Count; i++)
            {
                // A null entry ends the walk, so later stages are never considered.
                if (levelAppereance[i] == null)
                    return;

                if (levelAppereance[i].level <= Level)
                {
                    if (i != 0)
                    {
                        for (int j = 0; j < levelAppereance[i - 1].theObject.Length; j++)
                        {
                            levelAppereance[i - 1].theObject[j].enabled = false;
                        }
                    }

                    for (int j = 0; j < levelAppereance[i].theObject.Length; j++)
                    {
                        levelAppereance[i].theObject[j].enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Switches off the objects of every stage up to the first null entry.
        /// </summary>
        public void AppereanceRemove()
        {
            for (int i = 0; i < levelAppereance.Count; i++)
            {
                if (levelAppereance[i] == null)
                    return;

                for (int j = 0; j < levelAppereance[i].theObject.Length; j++)
                {
                    levelAppereance[i].theObject[j].enabled = false;
                }
            }
        }

        /// <summary>
        /// Heroes advance right and enemies left, at mMoveSpeed units per second scaled by frame
        /// time.
        /// </summary>
        public void Move()
        {
            if (IsHero)
                transform.Translate(Vector3.right * mMoveSpeed * Time.deltaTime);
            else
                transform.Translate(Vector3.left * mMoveSpeed * Time.deltaTime);
        }

        /// <summary>
        /// The border check runs before the stun and pause checks, so a unit is pulled back behind
        /// its line even while stunned or paused.
        /// </summary>
        public virtual void Update()
        {
            if (!IsInitialize)
                return;

            PlayerDalangBorderChecker();

            // A stun stops walking and drops the current targets and attack state, so targets have
            // to be detected again once the stun ends.
            if (IsStun)
            {
                Anim.SetBool("move", false);

                if (IsAttack)
                {
                    Targets.Clear();
                    IsAttack = false;
                    attackState = false;
                }

                return;
            }

            if (Battle.isPause)
                return;

            // The unit walks only when it is not attacking, dead or forced idle; otherwise it
            // stands and drops attack state when no targets remain.
            if (!IsAttack && !IsDead && !forceIdle)
            {
                Move();
                Anim.SetBool("move", true);
            }
            else
            {
                if(Targets.Count == 0)
                {
                    ClearTarget();             
                }

                Anim.SetBool("move", false);
            }
        }

        /// <summary>
        /// Matches by substring, so every sound whose id contains the name plays, and more than one
        /// clip may play at once.
        /// </summary>
        public void playSound(string name)
        {
            for (int i = 0; i < playerSound.Count; i++)
            {
                if (playerSound[i] != null && playerSound[i].id.Contains(name))
                    Sound.m_SFX.PlayOneShot(playerSound[i].sound);
            }
        }

        /// <summary>
        /// Turns the collider off so the body no longer triggers detectors, and marks the unit dead
        /// so Update stops moving it.
        /// </summary>
        public void setDead()
        {
            if (!IsInitialize)
                return;

            Health = 0;
            if (myCol != null)
                myCol.enabled = false;
            IsDead = true;

            Anim.SetTrigger("dead");

            // A fallen enemy may leave a drop for the player to tap.
            DropItem drops = FindObjectOfType<DropItem>();
            // Only a non-hero unit can trigger a drop, and only when a DropItem exists in the
            // scene.
            if (!IsHero && drops != null)
                drops.ShowDropItem(transform.position);
        }

        public void setPoison(PoisonParameter value)
        {
            IDoPoison = DoPoison(value);
            StartCoroutine(IDoPoison);
        }

        /// <summary>
        /// Sets the multiplier TakeDamage uses for the poison's duration. For example, with
        /// damageMultiplied 1.5 a 20-point hit deals 30.
        /// </summary>
        IEnumerator DoPoison(PoisonParameter value)
        {
            IsPoison = true;

            DamageTakenMultiply = value.damageMultiplied;

            if (TempEffectAssigned == null && Battle.SkillVisual != null)
                Battle.SkillVisual.ActiveVenomencerEffect(headBone, this);

            yield return new WaitForSeconds(value.duration);
            if (TempEffectAssigned != null)
                TempEffectAssigned.SetActive(false);
            DamageTakenMultiply = 0;

            IsPoison = false;
        }

        public void setActiveReflecter()
        {
            StartCoroutine(doRefelcter());
        }

        /// <summary>
        /// Does nothing when an effect object is already assigned. Otherwise it requests the
        /// reflect visual, waits 3 seconds, then hides the effect and clears the field.
        /// </summary>
        IEnumerator doRefelcter()
        {
            if(TempEffectAssigned==null)
            {
                if (Battle.SkillVisual != null)
                    Battle.SkillVisual.ActiveReflecterEffect(transform, this);
                yield return new WaitForSeconds(3f);
                if (TempEffectAssigned != null)
                    TempEffectAssigned.SetActive(false);
                TempEffectAssigned = null;
            }
        }

        /// <summary>
        /// Requests the rage visual only when no effect object is assigned; nothing here turns it
        /// off.
        /// </summary>
        public void setActiveRage()
        {
            if(TempEffectAssigned==null)
            {
                if (Battle.SkillVisual != null)
                    Battle.SkillVisual.ActiveRageEffect(transform, this);
            }
        }

        /// <summary>
        /// Units with IsStunResistance ignore the stun altogether.
        /// </summary>
        public void setStun(float timer)
        {
            if (IsStunResistance)
                return;

            IDoStun = DoStun(timer);
            StartCoroutine(IDoStun);
        }

        /// <summary>
        /// Leaves the unit permanently stunned with detection off, so Update stops all movement and
        /// attacks.
        /// </summary>
        public void endBattle()
        {
            IsStun = true;
            Detector.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reuses the stun flag to freeze the unit while Battle.isPause is set and releases it
        /// otherwise, which also ends any stun still active.
        /// </summary>
        public void Paused()
        {
            if (Battle.isPause)
            {
                IsStun = true;
                Detector.gameObject.SetActive(false);
            }
            else
            {
                IsStun = false;
                Detector.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// A positive value heals, capped at StartingHealth. For example, 90 health with a 100
        /// maximum plus 30 ends at 100. Only TakeDamage checks for death.
        /// </summary>
        public void setHealth(float value)
        {
            Health += value;
            if (Health > StartingHealth)
                Health = StartingHealth;

            CharUI.TakeSetHealth(value);

            refreshHealthUI();
        }

        /// <summary>
        /// Passes health as a fraction of the maximum, for example 30 / 120 = 0.25.
        /// </summary>
        public void refreshHealthUI()
        {
			CharUI.RefreshHealthBar(Health / StartingHealth);
        }

        /// <summary>
        /// Switches the detector off while stunned, so no new targets are collected until the stun
        /// ends.
        /// </summary>
        IEnumerator DoStun(float timer)
        {
            IsStun = true;

            CharUI.TakeStun(timer);

            Detector.gameObject.SetActive(false);

            if (TempEffectAssigned == null && Battle.SkillVisual != null)
                Battle.SkillVisual.ActiveStunEffect(headBone, this);

            yield return new WaitForSeconds(timer);
            if (TempEffectAssigned != null)
                TempEffectAssigned.SetActive(false);
            Detector.gameObject.SetActive(true);
            IsStun = false;
        }

        public void setDamageModifier(float timer, float percentage, bool increase)
        {
            StartCoroutine(DoDamageModifier(timer, percentage, increase));
        }

        /// <summary>
        /// The value saved at the start is restored at the end.
        /// </summary>
        IEnumerator DoDamageModifier(float timer, float percentage, bool increase)
        {
            // For example, 100 damage with percentage 0.25 becomes 125 (increase) or 75 (decrease)
            // for the timer, then returns to 100.
            if (increase)
            {
                float startDamage = Damage;
                Damage += (Damage * percentage);
                yield return new WaitForSeconds(timer);
                Damage = startDamage;
            }
            else
            {
                float startDamage = Damage;
                Damage -= (Damage * percentage);
                yield return new WaitForSeconds(timer);
                Damage = startDamage;
            }
        }

        public void setKebal(float durasi)
        {
            IDoKebal = DoSetKebal(durasi);
            StartCoroutine(IDoKebal);
        }

        /// <summary>
        /// Blocks all damage for the duration and shows the guard visual only when no effect object
        /// is assigned.
        /// </summary>
        IEnumerator DoSetKebal(float durasi)
        {
            IsKebal = true;

            if (TempEffectAssigned == null && Battle.SkillVisual != null)
                Battle.SkillVisual.ActiveGuardianAngelEffect(headBone, this);

            yield return new WaitForSeconds(durasi);
            if (TempEffectAssigned != null)
                TempEffectAssigned.SetActive(false);
            IsKebal = false;
        }

        public void setSlowDown(SlowParameter value)
        {
            if (IsSlowResistance)
                return;

            IDoSlowDown = SlowDown(value);
            StartCoroutine(IDoSlowDown);
        }

        /// <summary>
        /// Reduces the current move speed and lengthens the wait between attacks, so overlapping
        /// slows stack. Example: two 0.5 slows turn a move speed of 4 into 1. When any slow ends,
        /// both go back to the full base stat.
        /// </summary>
        IEnumerator SlowDown(SlowParameter value)
        {
            // Units with IsSlowResistance never get here, since setSlowDown returns first.
            IsSlowDown = true;

            // mAttackSpeed is the wait between attacks, so it rises by the percentage while move
            // speed falls by it.
            mAttackSpeed += mAttackSpeed * value.percentage;
            mMoveSpeed -= mMoveSpeed * value.percentage;

            yield return new WaitForSeconds(value.timer);

            IsSlowDown = false;
            mAttackSpeed = AttackSpeed;
            mMoveSpeed = MoveSpeed;
        }

        /// <summary>
        /// Pushes the unit back toward its own side, then drops its targets so they are picked up
        /// again by range detection.
        /// </summary>
        public void setKnockback(float distance)
        {
            if (IsKnockBackResistance)
                return;

            if (IsHero)
                transform.Translate(Vector3.left * distance);
            else
                transform.Translate(Vector3.right * distance);

            ClearTarget();
        }

        /// <summary>
        /// Keeps units in front of their own spawner. A hero that falls behind the player spawner
        /// is placed 2 units ahead of it; an enemy past the enemy spawner is placed 2 units before
        /// it. For example, with the player spawner at x = -10, a hero at x = -11 is moved to x =
        /// -8.
        /// </summary>
        public void PlayerDalangBorderChecker()
        {
            if(IsHero)
            {
                if (transform.position.x < Battle.PlayerSpawner.transform.position.x)
                    transform.position = new Vector2(Battle.PlayerSpawner.transform.position.x+2, transform.position.y);
            }
            else
            {
                if (transform.position.x > Battle.EnemySpawner.transform.position.x)
                    transform.position = new Vector2(Battle.EnemySpawner.transform.position.x-2, transform.position.y);
            }
        }

        /// <summary>
        /// Hides the appearance objects and any effect object before handing the unit to
        /// Battle.RemoveCharacter.
        /// </summary>
        public void destroyMe()
        {
            AppereanceRemove();

            if (TempEffectAssigned != null)
            {
                TempEffectAssigned.SetActive(false);
                TempEffectAssigned = null;
                Debug.Log("Destroyed");
            }
            Battle.RemoveCharacter(this);
            
        }

        /// <summary>
        /// Starts the attack loop only when turning attack on while no loop is running. Passing
        /// false makes a running loop end after its current wait.
        /// </summary>
        public virtual void Attack(bool status)
        {
            IsAttack = status;
            if (IsAttack && !attackState)
            {
                TargetIndex = 0;
                IDoAttack = DoAttack();
                StartCoroutine(IDoAttack);
            }
        }

        IEnumerator DoAttack()
        {
            attackState = true;
            while (IsAttack)
            {
                // The attack trigger is skipped while paused, but the loop keeps waiting and
                // running.
                if(!Battle.isPause)
                 Anim.SetTrigger("attack");
                yield return new WaitForSeconds(mAttackSpeed);
            }
            attackState = false;
        }

        /// <summary>
        /// Hits are ignored before initialization and while IsKebal is set.
        /// </summary>
        public void TakeDamage(DamageParameter _param)
        {
            if (!IsInitialize)
                return;

            if (IsKebal)
                return;

            // The sender is recorded as the attacker only when its exact runtime type is one of
            // these four classes.
            if (_param.Sender.GetType() == typeof(BasicBehaviour) || 
                _param.Sender.GetType() == typeof(MeleeCharacter)||
                _param.Sender.GetType()  == typeof(RangedCharacter)||
               _param.Sender.GetType() == typeof(TankerCharacter))
                someoneWhoAttackMe = (BasicBehaviour)_param.Sender;

            // OnDamage handlers run before the damage amount is worked out.
            FireOnDamage();

            DamageTaken = _param.Damage;

            // A reduction replaces the incoming amount and poison then multiplies the result. For
            // example, a 40-point hit with ReducedDamage 10 and a poison multiplier of 2 deals 20.
            if (IsDamageReduced)
                DamageTaken = ReducedDamage;

            if (IsPoison)
                DamageTaken *= DamageTakenMultiply;

            // The hit reaction plays only on melee or ranged receivers, and only when the sender
            // is melee.
            if(this.GetType() == typeof(MeleeCharacter)||
                this.GetType() == typeof(RangedCharacter))
            {
                if(_param.Sender.GetType() == typeof(MeleeCharacter))
                    Anim.SetTrigger("hit");
            }

			CharUI.TakeHit(DamageTaken);
            Battle.BattleUI.HitSpark.setSparkToMe(transform.position);

            // The hit number and spark still show on a dead unit, but health only drops while
            // alive.
            if (!IsDead)
            {
                Health -= DamageTaken;
				CharUI.RefreshHealthBar(Health / StartingHealth);
                if (Health <= 0)
                    setDead();
            }

            IsDamageReduced = false;
        }

        /// <summary>
        /// Drops every target, resets the index, turns attack off and clears DontCallDefaultAttack,
        /// so the unit walks again on its next Update.
        /// </summary>
        public void ClearTarget()
        {
            TargetIndex = 0;
            Targets.Clear();
            Attack(false);
            DontCallDefaultAttack = false;
            IDoAttack = DoAttack();
            StopCoroutine(IDoAttack);
        }

        /// <summary>
        /// Adds an ordinary target before the listed dalang target, so the dalang is attacked last.
        /// For example, [dalang] plus a new enemy e gives [e, dalang]. Starts attacking if not
        /// already.
        /// </summary>
        public void TargetSpawnedCharacter(Collider2D col)
        {
            if (!Targets.Contains(col))
            {
                // Only a dalang target still in the list is moved behind, not one that left range.
                bool dalangListed = targetCol != null && Targets.Remove(targetCol);

                Targets.Add(col);

                if (dalangListed)
                    Targets.Add(targetCol);

                if (!IsAttack)
                    Attack(true);
            }
        }

        /// <summary>
        /// Records the dalang collider in targetCol and appends it, starting the attack loop if
        /// needed.
        /// </summary>
        public void TargetPlayerDalang(Collider2D col)
        {
            if (!Targets.Contains(col))
            {
                targetCol = col;
                Targets.Add(targetCol);

                if (!IsAttack)
                    Attack(true);
            }
        }

        /// <summary>
        /// For example, with [a, b, c] and TargetIndex 2 (c), removing a leaves index 1, still on
        /// c. Removing c from [a, b, c] at index 2 leaves index 2, which is past the end, so it
        /// resets to 0.
        /// </summary>
        public void TargetRemove(Collider2D col)
        {
            if (Targets.Contains(col))
            {
                // The index keeps to its target as the list shrinks, and starts over past the end.
                if (Targets.IndexOf(col) < TargetIndex)
                    TargetIndex--;
                Targets.Remove(col);
                if (TargetIndex >= Targets.Count)
                    TargetIndex = 0;
            }
        }

        /// <summary>
        /// Trigger contacts are ignored while uninitialized, paused, stunned or dead, or when the
        /// other unit is not yet initialized.
        /// </summary>
        public void DoTriggerEnter(Collider2D col)
        {
            if (!IsInitialize)
                return;

            if (Battle.isPause)
                return;

            if (IsStun)
                return;

            if (IsDead)
                return;

            if (col.GetComponent<BasicBehaviour>() != null)
                if (!col.GetComponent<BasicBehaviour>().IsInitialize)
                    return;

            // Heroes target "Enemy" units and the "PlayerEnemy" dalang; enemies target "Hero"
            // units and the "PlayerHero" dalang. Ordinary units and dalangs go through different
            // add paths.
            if (IsHero)
            {
                if (col.gameObject.tag == "Enemy")
                {
                    TargetSpawnedCharacter(col);
                    return;
                }
                if (col.gameObject.tag == "PlayerEnemy")
                {
                    TargetPlayerDalang(col);
                    return;
                }
            }
            else
            {
                if (col.gameObject.tag == "Hero")
                {
                    TargetSpawnedCharacter(col);
                    return;
                }
                if (col.gameObject.tag == "PlayerHero")
                {
                    TargetPlayerDalang(col);
                    return;
                }
            }
        }

        /// <summary>
        /// Unlike entry, exit is still processed while stunned, so targets that leave during a stun
        /// are removed.
        /// </summary>
        public void DoTriggerExit(Collider2D col)
        {
            if (!IsInitialize)
                return;

            if (Battle.isPause)
                return;

            if (IsDead)
                return;

            if (IsHero)
            {
                if (col.gameObject.tag == "Enemy")
                {
                    TargetRemove(col);
                    return;
                }
                if (col.gameObject.tag == "PlayerEnemy")
                {
                    TargetRemove(col);
                    return;
                }
            }
            else
            {
                if (col.gameObject.tag == "Hero")
                {
                    TargetRemove(col);
                    return;
                }
                if (col.gameObject.tag == "PlayerHero")
                {
                    TargetRemove(col);
                    return;
                }
            }
        }

        /// <summary>
        /// The base class deals no damage; subclasses override it to hit Targets[TargetIndex].
        /// </summary>
        public virtual void GiveDamage()
        {
        }

        /// <summary>
        /// Raises the events only when at least one handler is attached; skill resources subscribe
        /// in CharacterSkill.Initialize.
        /// </summary>
        public void FireOnAttack()
        {
            if (OnAttack != null)
                OnAttack(this);
        }

        public void FireOnDamage()
        {
            if (OnDamage != null)
                OnDamage(this);
        }

    }
}
