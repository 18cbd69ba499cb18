/*
 * Defines passive skill assets as ScriptableObjects: the base class gives two entry hooks,
 * OnAttack and OnDamage, plus one empty virtual per skill, and each subclass overrides a hook to
 * forward into its own skill method. Skill methods act on the BasicBehaviour passed in, reading
 * its Targets list, TargetIndex and someoneWhoAttackMe. They push effects to other objects through
 * SendMessage with DontRequireReceiver, so a receiver without the named method is silently
 * skipped. Parameter objects such as DamageParam and SlowParam are fields on the asset, so every
 * character using it shares them, and they are refilled just before each send. Damage-replacing
 * skills set DontCallDefaultAttack on the attacker.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace Quanenex {
    /// <summary>
    /// As a ScriptableObject, one asset instance is shared by every character that references it,
    /// and any field a subclass writes at run time is shared the same way.
    /// </summary>
    public class CharacterSkillResource : ScriptableObject {
        public string ID;

        /// <summary>
        /// Each description field uses TextArea(0, 160), which shows it in the Inspector as a
        /// multi-line box that can grow up to 160 lines.
        /// </summary>
        [TextArea(0, 160)]
        public string Description;
        [TextArea(0, 160)]
        public string DescriptionENG;
        [TextArea(0, 160)]
        public string DescriptionTHAI;
        [TextArea(0, 160)]
        public string DescriptionCHINA;
        public Sprite Icon;
        /// <summary>
        /// Attack-time hook: subclasses that act when their owner attacks override this and forward
        /// to their own skill method, while the others leave it empty.
        /// </summary>
        public virtual void OnAttack(BasicBehaviour bb) {

        }
        /// <summary>
        /// Hit-time hook, the counterpart of OnAttack for skills that react when the owner is
        /// damaged, such as Revenge or SlowResistance.
        /// </summary>
        public virtual void OnDamage(BasicBehaviour bb) {
        }
        /// <summary>
        /// The per-skill virtuals below are all empty in the base class. Only the subclass whose
        /// hook forwards to one gives it a body, so calling any other one on a given asset has no
        /// effect.
        /// </summary>
        public virtual void Exploiter(BasicBehaviour bb) {
        }
        public virtual void Execute(BasicBehaviour bb)
        {
        }
        public virtual void Revenge(BasicBehaviour bb)
        {
        }
        public virtual void IntOxiate(BasicBehaviour bb)
        {
        }
        public virtual void Poisoner()
        {
        }
        public virtual void RasDamage(BasicBehaviour bb)
        {
        }
        public virtual void ShockFreze(BasicBehaviour bb)
        {
        }

        public virtual void KnockbackResistance(BasicBehaviour bb) {

        }

        public virtual void WreckingBall(BasicBehaviour bb) {

        }

        public virtual void Berseker(BasicBehaviour bb) {

        }

        public virtual void BlessedByGod(BasicBehaviour bb) {

        }

        public virtual void SlowResistance(BasicBehaviour bb) {

        }

        public virtual void LifeLeech(BasicBehaviour bb) {

        }

        public virtual void Cleve(BasicBehaviour bb) {

        }

        public virtual void Boomerang(BasicBehaviour bb) {

        }

        public virtual void ChillingAura(BasicBehaviour bb) {

        }

        public virtual void Slowing(BasicBehaviour bb) {

        }

        public virtual void ImprovedForestall(BasicBehaviour bb) {

        }

        public virtual void TheFryingPan(BasicBehaviour bb) {

        }
        public virtual void TemptSkillHeal() {

        }

        public virtual void WildRocket(BasicBehaviour bb) {

        }

        public virtual void MovingFront() {

        }

        public virtual void FallInLine(BasicBehaviour bb) {

        }
        public virtual void ShieldWall(BasicBehaviour bb) {

        }
        public virtual void ImprovedShiledWall(BasicBehaviour bb) {

        }
    }
    /// <summary>
    /// Payload for the setSlowDown message; timer and percentage are copied in from the sending
    /// skill's own fields before each send.
    /// </summary>
    [Serializable]
    public class SlowParameter {
        public float timer;
        public float percentage;
    }
    /// <summary>
    /// On each attack, sends setSlowDown to every live entry in the owner's Targets, not only the
    /// current target.
    /// </summary>
    public class ChillingAuraSkillResource : CharacterSkillResource {
        /// <summary>
        /// Hidden from the Inspector and refilled from timer and percentage on every use, so values
        /// stored in it on the asset do not last.
        /// </summary>
        [HideInInspector]
        public SlowParameter SlowParam;
        public float timer = 3f;
        public float percentage = 0.5f;

        public override void OnAttack(BasicBehaviour bb)
        {
            ChillingAura(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void ChillingAura(BasicBehaviour bb)
        {
            // No targets means nothing to slow, and the shared SlowParam is left untouched.
            if (bb.Targets.Count == 0)
            {
                return;
            }

            else {
                // SendMessage runs the receiver immediately, so filling the shared payload just
                // before the loop is enough even though other characters may reuse this asset.
                SlowParam.timer = timer;
                SlowParam.percentage = percentage;
                for (int i = 0; i < bb.Targets.Count; i++) {
                    // A destroyed entry is skipped.
                    if (bb.Targets[i] != null)
                        bb.Targets[i].gameObject.SendMessage("setSlowDown", SlowParam, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
    /// <summary>
    /// Splash attack that takes over the owner's default attack. It sends TakeDamage with the
    /// owner's Damage to the listed targets and leaves out the primary target when others are
    /// present.
    /// </summary>
    public class CleveSkillResource : CharacterSkillResource {
    
        [HideInInspector]
        public DamageParameter DamageParam;

        public override void OnAttack(BasicBehaviour bb)
        {
            Cleve(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }
        public override void Cleve(BasicBehaviour bb){
            // With an empty list, the owner drops its target through ClearTarget and no damage is
            // sent; DontCallDefaultAttack is not set on this path.
            if (bb.Targets.Count == 0)
            {
                bb.ClearTarget();
            }
            else {
                // Set before the loop, so the default single-target attack is suppressed even if
                // every entry turns out to be null.
                bb.DontCallDefaultAttack = true;
                // Stays true only when every entry is null; in that case the target is cleared
                // afterwards.
                bool _nodmg = true;
                DamageParam.Damage = bb.Damage;
                DamageParam.Sender = bb;
                for (int i = 0; i < bb.Targets.Count; i++) {
                    if (bb.Targets[i] != null)
                    {
                        // targetCol is skipped only when there are several targets and it is among
                        // them. Example: Targets [A, B, C] with targetCol B hits A and C, while
                        // Targets [B] alone hits B.
                        if (bb.Targets.Count > 1 && bb.Targets.Contains(bb.targetCol))
                        {
                            if (bb.Targets[i] != bb.targetCol)
                            {
                                bb.Targets[i].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else
                        {
                            bb.Targets[i].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                        }
                        // Set for every non-null entry, including a skipped targetCol, so a list
                        // holding any live target never clears.
                        _nodmg = false;
                    }
                }
                if (_nodmg) { bb.ClearTarget();  }
            }
        }
    }
    /// <summary>
    /// With probability chance, strikes a weakened current target with a TakeDamage whose Damage
    /// equals that target's StartingHealth.
    /// </summary>
    public class ExecuteSkillResource : CharacterSkillResource {
        [HideInInspector]
        public DamageParameter DamageParam;
        public float chance = 0.3f;
        public override void OnAttack(BasicBehaviour bb)
        {
            Execute(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void Execute(BasicBehaviour bb)
        {
            if (bb.Targets.Count == 0)
            {
                return;
            }
            else
            {
                // Works on Targets[TargetIndex] only, the owner's current target; if that object
                // has no BasicBehaviour, nothing happens.
                var _target = bb.Targets[bb.TargetIndex].GetComponent<BasicBehaviour>();
                
                if (_target != null)
                {
                    DamageParam.Damage = _target.StartingHealth;
                    DamageParam.Sender = bb;
                    // Both tests must pass: Health strictly below half of StartingHealth, then one
                    // random roll. Example: StartingHealth 100 and Health 40 qualify, so a roll of
                    // 0.2 against chance 0.3 sends 100 damage, while Health 50 never qualifies.
                    if (_target.Health < _target.StartingHealth * 0.5f && UnityEngine.Random.value <= chance)
                    {
                        // The default attack is suppressed only when the execute fires; otherwise
                        // the normal attack goes ahead.
                        bb.DontCallDefaultAttack = true;
                        bb.Targets[bb.TargetIndex].gameObject.SendMessage("TakeDamage",DamageParam ,SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Wraps a SkillType enum so that Value counts from one: an enum member with underlying value 0
    /// gives 1, and value 1 gives 2.
    /// </summary>
    [Serializable]
    public class SkillTypeClassified {
        public SkillType Type;
        public int Value{
            get{
                return (int)Type + 1;
            }
        }

    }
    /// <summary>
    /// Replaces the default attack with a hit scaled by DamagePercentage when the current target's
    /// MoveSpeed is on the chosen side of speed.
    /// </summary>
    public class ExploiterSkillResource : CharacterSkillResource {
        public SkillTypeClassified typeSkill;
        public float speed;
        [HideInInspector]
        public DamageParameter DamageParam;
        public float DamagePercentage = 1.5f;

        public override void OnAttack(BasicBehaviour bb)
        {
            Exploiter(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {

        }
        public override void Exploiter(BasicBehaviour bb)
        {
            if (bb.Targets.Count == 0)
            {
                return;
            }
            if (bb.Targets[bb.TargetIndex] == null)
            {
                return;
            }
            var _target = bb.Targets[bb.TargetIndex].gameObject.GetComponent<BasicBehaviour>();
            if (_target != null)
            {
                // Value 1 strikes targets faster than speed, and any other Value strikes slower
                // ones; a MoveSpeed exactly equal to speed is never struck. Example: Damage 20
                // with DamagePercentage 1.5 sends 30.
                if (typeSkill.Value == 1)
                {
                    if (_target.MoveSpeed > speed)
                    {
                        bb.DontCallDefaultAttack = true;
                        DamageParam.Damage = bb.Damage * DamagePercentage;
                        DamageParam.Sender = this;
                        bb.Targets[bb.TargetIndex].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                        if (_target.MoveSpeed < speed)
                        {
                            bb.DontCallDefaultAttack = true;
                            DamageParam.Damage = bb.Damage * DamagePercentage;
                            DamageParam.Sender = this;
                            bb.Targets[bb.TargetIndex].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                        }
                }
            }
        }
    }
    /// <summary>
    /// On each attack, with a 25% chance, heals a random set of player characters from
    /// BattleManager by 30% of their StartingHealth each; the BasicBehaviour passed in is not read.
    /// </summary>
    public class HealSkillResource : CharacterSkillResource
    {
        /// <summary>
        /// The number of characters to heal. Zero or less heals none, and a value at least as large
        /// as the list size heals everyone.
        /// </summary>
        public int _numberOfTeams;

        public override void OnAttack(BasicBehaviour bb)
        {
            TemptSkillHeal();
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void TemptSkillHeal() {

            // A copy of BattleManager's list, so the RemoveAt below only keeps the picks distinct.
            List<BasicBehaviour> _kembaran = new List<BasicBehaviour>(BattleManager.Instance.InstantiatedPlayerCharacter);
            var _chance = UnityEngine.Random.value;
            // One roll per attack; any roll of 0.25 or more does nothing.
            if (_chance < 0.25f) {


                List<BasicBehaviour> _chosenCharacter = new List<BasicBehaviour>();
                if (_numberOfTeams < _kembaran.Count)
                {
                    //get _numberOfTeams
                    for (int i = 0; i < _numberOfTeams; i++)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the index
                        // always falls inside the shrinking copy.
                        var _randomIndex = UnityEngine.Random.Range(0, _kembaran.Count);
                        _chosenCharacter.Add(_kembaran[_randomIndex]);
                        _kembaran.RemoveAt(_randomIndex);

                    }
                }
                else
                {
                    for (int i = 0; i < _kembaran.Count; i++)
                    {
                        _chosenCharacter.Add(_kembaran[i]);
                    }
                }
                //// healing
                for (int i = 0; i < _chosenCharacter.Count; i++)
                {
                    // Example: StartingHealth 200 and Health 150 gain 60 to reach 210, which the
                    // clamp below cuts back to 200, so the bar is refreshed with 1.0.
                    var _amount = _chosenCharacter[i].StartingHealth * 0.3f;
                    _chosenCharacter[i].Health += _amount;
                    if (_chosenCharacter[i].Health > _chosenCharacter[i].StartingHealth)
                    {
                        _chosenCharacter[i].Health = _chosenCharacter[i].StartingHealth;
                    }
                    _chosenCharacter[i].CharUI.RefreshHealthBar(_chosenCharacter[i].Health / _chosenCharacter[i].StartingHealth);
                }
            }
        }
    }
    /// <summary>
    /// Applies the same slow as ChillingAuraSkillResource, but when the owner is damaged instead of
    /// when it attacks; it overrides the ChillingAura virtual itself.
    /// </summary>
    public class ImprovedForestallSkillResource : CharacterSkillResource
    {
        [HideInInspector]
        public SlowParameter SlowParam;
        public float timer = 3f;
        public float percentage = 0.5f;
        public override void OnAttack(BasicBehaviour bb)
        {
        }
        public override void OnDamage(BasicBehaviour bb)
        {
            ChillingAura(bb);
        }


        public override void ChillingAura(BasicBehaviour bb)
        {
            // Slows every live target in the owner's list, not the attacker in particular; with no
            // targets, nothing is sent.
            if (bb.Targets.Count == 0)
            {
                return;
            }

            else {
                SlowParam.timer = timer;
                SlowParam.percentage = percentage;
                for (int i = 0; i < bb.Targets.Count; i++)
                {
                    if (bb.Targets[i] != null)
                        bb.Targets[i].gameObject.SendMessage("setSlowDown", SlowParam, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
    /// <summary>
    /// Payload for the setPoison message, refilled from the sending skill's duration and
    /// damageMultipield before each send.
    /// </summary>
    [Serializable]
    public class PoisonParameter {
        public float duration;
        public float damageMultiplied;
    }
    /// <summary>
    /// On each attack, one roll against chance poisons the owner's current target.
    /// </summary>
    public class IntOxiateSkillResource : CharacterSkillResource {
        [HideInInspector]
        public PoisonParameter PoisonParam;
        public float chance = 0.3f;
        public float duration = 5f;
        public float damageMultipield = 2f;
        public override void OnAttack(BasicBehaviour bb)
        {
            IntOxiate(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void IntOxiate(BasicBehaviour bb)
        {
            if (bb.Targets.Count == 0)
            {
                return;
            }
            else
            {
                // The roll happens only after the empty check, so attacks with no targets never
                // roll.
                if (UnityEngine.Random.value <= chance)
                { 
                    var _target = bb.Targets[bb.TargetIndex];
                    PoisonParam.duration = duration;
                    PoisonParam.damageMultiplied = damageMultipield;
                    _target.gameObject.SendMessage("setPoison", PoisonParam, SendMessageOptions.DontRequireReceiver);
                }
                    
                
            }
        }
    }
    /// <summary>
    /// Besides knockback resistance, the override also turns on slow and stun resistance; none of
    /// the three flags is cleared here.
    /// </summary>
    public class KnockbackResistanceSkillResource : CharacterSkillResource {

        public override void OnAttack(BasicBehaviour bb)
        {
            KnockbackResistance(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        /// <summary>
        /// Sets the resistance flags on every attack.
        /// </summary>
        public override void KnockbackResistance(BasicBehaviour bb)
        {
            bb.IsSlowResistance = true;
            bb.IsStunResistance = true;
            bb.IsKnockBackResistance = true;
           
        }
    }
    /// <summary>
    /// On each attack, heals the owner by a fraction of its own Damage, capped at StartingHealth;
    /// it does not check whether any target was hit.
    /// </summary>
    public class LifeLeechSkillResource : CharacterSkillResource {
        public float percentage;
        public override void OnAttack(BasicBehaviour bb)
        {
            LifeLeech(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void LifeLeech(BasicBehaviour bb)
        {
            // Example: Damage 40 and percentage 0.25 add 10, so Health 95 of 100 becomes 105, and
            // the cap then sets it to 100 before the UI refresh.
            bb.Health += bb.Damage * percentage;
            if (bb.Health >= bb.StartingHealth)
            {
                bb.Health = bb.StartingHealth;
            }
            bb.refreshHealthUI();
        }
    }
    /// <summary>
    /// When damaged, reflects a share of the attacker's Damage stat back at the attacker.
    /// </summary>
    public class RevengeSkillResource : CharacterSkillResource {

        [HideInInspector]
        public DamageParameter DamageParam;
        public float percentage = 0.7f;
        public override void OnAttack(BasicBehaviour bb)
        {
        }
        public override void OnDamage(BasicBehaviour bb)
        {
            Revenge(bb);            
        }


        public override void Revenge(BasicBehaviour bb)
        {
           // With no someoneWhoAttackMe, nothing is reflected and setActiveReflecter is not
           // called.
           if (bb.someoneWhoAttackMe == null)
            {
                return;
            }
            else
            {
                // Uses the attacker's Damage stat, not the damage actually taken. Example:
                // attacker Damage 50 with percentage 0.7 sends 35.
                DamageParam.Damage = bb.someoneWhoAttackMe.Damage * percentage;
                DamageParam.Sender = bb;
                bb.someoneWhoAttackMe.gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                bb.setActiveReflecter();
            }
        }
    }
    /// <summary>
    /// On each attack, one roll against chance sends setStun with time to the current target.
    /// </summary>
    public class ShockFrezeSkillResource : CharacterSkillResource {

        [HideInInspector]
        public DamageParameter DamageParam;
        public float chance = 0.3f;
        public float time = 5f;
        public override void OnAttack(BasicBehaviour bb)
        {
            ShockFreze(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void ShockFreze(BasicBehaviour bb)
        {
            if (bb.Targets.Count == 0)
            {
                return;
            }
            else
            {
                if (UnityEngine.Random.value <= chance) {
                    var _target = bb.Targets[bb.TargetIndex];
                    _target.gameObject.SendMessage("setStun", time,SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
    /// <summary>
    /// Bonus attack against one Ras: when the current target's RasID matches, the default attack is
    /// replaced by Damage times damagePercentage.
    /// </summary>
    public class SkillKeRasTertentu : CharacterSkillResource {
        public Ras ras;
        public float damagePercentage;
        [HideInInspector]
        public DamageParameter DamageParam;

        public int rasID {
            get {
                return ras.Value;
            }
        }

        public override void OnAttack(BasicBehaviour bb)
        {
            RasDamage(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void RasDamage(BasicBehaviour bb)
        {
            if (bb.Targets.Count != 0)
            {
                var _target = bb.Targets[bb.TargetIndex].gameObject.GetComponent<BasicBehaviour>();
                if (_target != null) {
                    
                    // Example: Damage 20 and damagePercentage 2 send 40 to a matching target,
                    // while a non-matching target leaves the default attack alone.
                    if (_target.RasID == rasID)
                    {
                        bb.DontCallDefaultAttack = true;
                        DamageParam.Damage = bb.Damage * damagePercentage;
                        DamageParam.Sender = bb;
                        bb.Targets[bb.TargetIndex].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Defensive counterpart: when hit by an attacker whose RasID matches, marks the owner's
    /// incoming damage as reduced by percentage.
    /// </summary>
    public class SkillKeRasTertentuDamaged: CharacterSkillResource {
        public Ras ras;
        public float percentage;

        public int rasID {
            get {
                return ras.Value;
            }
        }

        public override void OnAttack(BasicBehaviour bb)
        {
        }
        public override void OnDamage(BasicBehaviour bb)
        {
            RasDamage(bb);
        }

        public override void RasDamage(BasicBehaviour bb)
        {
            if (bb.someoneWhoAttackMe == null)
            {
                return;
            }

            if (bb.someoneWhoAttackMe.RasID == rasID)
            {
                bb.IsDamageReduced = true;
                // Example: attacker Damage 50 and percentage 0.3 give ReducedDamage 35; a
                // non-matching attacker leaves IsDamageReduced and ReducedDamage as they were.
                bb.ReducedDamage = bb.someoneWhoAttackMe.Damage - (bb.someoneWhoAttackMe.Damage * percentage);
            }

        }
    }
    /// <summary>
    /// Turns on slow resistance once the owner takes a hit; nothing here clears it.
    /// </summary>
    public class SlowResistanceSkillResource : CharacterSkillResource {

        public override void OnAttack(BasicBehaviour bb)
        {
        }
        public override void OnDamage(BasicBehaviour bb)
        {
            SlowResistance(bb);
        }


        public override void SlowResistance(BasicBehaviour bb)
        {
            bb.IsSlowResistance = true;
        }
    }
    
    /// <summary>
    /// Area knockback and stun: one roll per attack, and on success every live target gets
    /// setKnockback with distance, then setStun with stunDuration.
    /// </summary>
    public class TheFryingPanSkillResource : CharacterSkillResource {
        public float chance = 0.3f;
        public float distance = 5f;
        public float stunDuration = 2f;
        public override void OnAttack(BasicBehaviour bb)
        {
            TheFryingPan(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void TheFryingPan(BasicBehaviour bb)
        {
            // The roll comes before the empty check, so a roll can be spent when no targets are
            // present.
            if (UnityEngine.Random.value <= chance) {
                if (bb.Targets.Count != 0)
                {
                    for (int i = 0; i < bb.Targets.Count; i++)
                    {
                        if (bb.Targets[i] != null)
                        {
                            bb.Targets[i].gameObject.SendMessage("setKnockback", distance, SendMessageOptions.DontRequireReceiver);
                            bb.Targets[i].gameObject.SendMessage("setStun", stunDuration, SendMessageOptions.DontRequireReceiver);
        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Multi-hit attack that sends the owner's Damage to up to maxTarget live targets, taken in
    /// list order; unlike Cleve, it does not set DontCallDefaultAttack.
    /// </summary>
    public class WildRocketSkillResource : CharacterSkillResource {
        [HideInInspector]
        public DamageParameter DamageParam;
        public int maxTarget = 3;
     
           public override void OnAttack(BasicBehaviour bb)
        {
            WildRocket(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void WildRocket(BasicBehaviour bb)
        {
            int _i = 0;
            DamageParam.Damage = bb.Damage;
            DamageParam.Sender = bb;
            if (bb.Targets.Count != 0)
            {
                for (int i = 0; i < bb.Targets.Count; i++)
                {
                    // _i counts only hits, so null entries do not use up the limit. Example:
                    // maxTarget 3 with Targets [A, null, B, C, D] hits A, B and C.
                    if (_i < maxTarget && bb.Targets[i] != null)
                    {
                        // A destroyed entry is skipped. Every hit sends the owner's full Damage.
                        bb.Targets[i].gameObject.SendMessage("TakeDamage", DamageParam, SendMessageOptions.DontRequireReceiver);
                        _i++;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Single-target version of TheFryingPan: on a successful roll only Targets[TargetIndex] gets
    /// setKnockback and setStun, and here the empty check comes before the roll.
    /// </summary>
    public class WreckingBallSkillResource : CharacterSkillResource
    {
        public float chance = 0.3f;
        public float distance = 5f;
        public float stunDuration = 2f;
        public override void OnAttack(BasicBehaviour bb)
        {
            WreckingBall(bb);
        }
        public override void OnDamage(BasicBehaviour bb)
        {
        }


        public override void WreckingBall(BasicBehaviour bb)
        {
            if (bb.Targets.Count == 0)
            {
                return;
            }
            else
            {
                if (UnityEngine.Random.value <= chance)
                {
                    bb.Targets[bb.TargetIndex].gameObject.SendMessage("setKnockback", distance, SendMessageOptions.DontRequireReceiver);
                    bb.Targets[bb.TargetIndex].gameObject.SendMessage("setStun", stunDuration, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
  
}
