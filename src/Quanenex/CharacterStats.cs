/*
 * Holds one character's editable stats as a ScriptableObject and works out costume-adjusted
 * cooldown and mana cost. Both calculators start from the base value, then walk the four costume
 * slots Kepala, Badan, Tangan and Kaki. Each effect whose classEffect matches this asset's Type
 * and whose effect kind matches is applied: cooldowns shrink by a fraction, and mana cost drops by
 * a whole number. Results are also stored in FinalCooldowns and FinalManaUsage, which are hidden
 * from the Inspector and overwritten on every call. Passing true skips the costumes and returns
 * the base value.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace Quanenex {
    public class CharacterStats : ScriptableObject {
		[Header("Value")]
        public CharacterRank Rank;
		public ClassEffectType Type;
		public float Health = 0f;
		public float HealthMultiplier;
		public float Attack = 0f;
		public float AttackMultiplier;
		public int ManaUsage;
		[HideInInspector]
		public int FinalManaUsage;
		public float Cooldowns = 0f;
		[HideInInspector]
		public float FinalCooldowns;
		public Ras ras;
		public AttackSpeedValue AttackSpeed;
		public SpeedValue MovementSpeed;
		public List<CharacterSkillClass> Skills;

		[Header("Objects")]
		public List<FrameIcon> Icons;

		/// <summary>
		/// Costume cooldown effects compound, and each one is applied to the already-reduced value.
		/// Example: 10s base with two matching 0.2 effects gives 10 -&gt; 8 -&gt; 6.4, not 6.
		/// </summary>
		public float GetCooldown(int _level, bool _ignoreCustoms){
			// Reset from the base on each call, so repeated calls never stack reductions.
			FinalCooldowns = Cooldowns;
			if (!_ignoreCustoms) {
				// The costume manager is looked up with FindObjectOfType here, while getManaUsage
				// reads GlobalManager.Instance.m_DalangCostum; a null manager or an empty slot
				// just leaves the base value.
				DalangCostumManager _dalangCostum = FindObjectOfType<DalangCostumManager>();
				if (_dalangCostum != null) {
					if (_dalangCostum.Kepala != null) {
						for (int i = 0; i < _dalangCostum.Kepala.effects.Length; i++) {
							if (_dalangCostum.Kepala.effects[i].classEffect == Type && _dalangCostum.Kepala.effects[i].effect == EffectType.Cooldown) {
								// Subtracting a fraction of the current value makes the effects
								// multiply, so the order of the slots does not change the result.
								FinalCooldowns -= FinalCooldowns * _dalangCostum.Kepala.effects[i].jumlah;
							}
						}
					}
					if (_dalangCostum.Badan != null) {
						for (int i = 0; i < _dalangCostum.Badan.effects.Length; i++) {
							if (_dalangCostum.Badan.effects[i].classEffect == Type && _dalangCostum.Badan.effects[i].effect == EffectType.Cooldown) {
								FinalCooldowns -= FinalCooldowns  * _dalangCostum.Badan.effects[i].jumlah;
							}
						}
					}
					if (_dalangCostum.Tangan != null) {
						for (int i = 0; i < _dalangCostum.Tangan.effects.Length; i++) {
							if (_dalangCostum.Tangan.effects[i].classEffect == Type && _dalangCostum.Tangan.effects[i].effect == EffectType.Cooldown) {
								FinalCooldowns -= FinalCooldowns  * _dalangCostum.Tangan.effects[i].jumlah;
							}
						}
					}
					if (_dalangCostum.Kaki != null) {
						for (int i = 0; i < _dalangCostum.Kaki.effects.Length; i++) {
							if (_dalangCostum.Kaki.effects[i].classEffect == Type && _dalangCostum.Kaki.effects[i].effect == EffectType.Cooldown) {
								FinalCooldowns -= FinalCooldowns * _dalangCostum.Kaki.effects[i].jumlah;
							}
						}
					}
				}
			}
			return FinalCooldowns;
		}
		public int getManaUsage(bool _ignoreCustoms){
			FinalManaUsage = ManaUsage;
			if (!_ignoreCustoms) {
				DalangCostumManager _dalangCostum = GlobalManager.Instance.m_DalangCostum;
				if (_dalangCostum != null) {
					if (_dalangCostum.Kepala != null) {
						for (int i = 0; i < _dalangCostum.Kepala.effects.Length; i++) {
							if (_dalangCostum.Kepala.effects[i].classEffect == Type && _dalangCostum.Kepala.effects[i].effect == EffectType.ManaCost) {
								// The int cast cuts jumlah toward zero before subtracting.
								// Example: ManaUsage 5 with matching effects 1.7 and 2 gives 5 - 1
								// - 2 = 2.
								FinalManaUsage -= (int)_dalangCostum.Kepala.effects[i].jumlah;
							}
						}
					}
					if (_dalangCostum.Badan != null) {
						for (int i = 0; i < _dalangCostum.Badan.effects.Length; i++) {
							if (_dalangCostum.Badan.effects[i].classEffect == Type && _dalangCostum.Badan.effects[i].effect == EffectType.ManaCost) {
								FinalManaUsage -= (int)_dalangCostum.Badan.effects[i].jumlah;
							}
						}
					}
					if (_dalangCostum.Tangan != null) {
						for (int i = 0; i < _dalangCostum.Tangan.effects.Length; i++) {
							if (_dalangCostum.Tangan.effects[i].classEffect == Type && _dalangCostum.Tangan.effects[i].effect == EffectType.ManaCost) {
								FinalManaUsage -= (int)_dalangCostum.Tangan.effects[i].jumlah;
							}
						}
					}
					if (_dalangCostum.Kaki!= null) {
						for (int i = 0; i < _dalangCostum.Kaki.effects.Length; i++) {
							if (_dalangCostum.Kaki.effects[i].classEffect == Type && _dalangCostum.Kaki.effects[i].effect == EffectType.ManaCost) {
								FinalManaUsage -= (int)_dalangCostum.Kaki.effects[i].jumlah;
							}
						}
					}
				}

				// Any result below 1, including negatives, becomes 0; this clamp runs only when
				// costumes are applied.
				if (FinalManaUsage < 1) {
					FinalManaUsage = 0;
				}
			}
			return FinalManaUsage;
		}

		/// <summary>
		/// Returns the first Icons entry whatever _level is, so Icons needs at least one element.
		/// </summary>
		public Sprite GetIcon(int _level = 1){
			return Icons[0].Icon;
		}
	}
	
}
