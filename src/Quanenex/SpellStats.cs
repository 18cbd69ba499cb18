/*
 * Holds a spell's stats as a ScriptableObject: attack values, mana cost, a level-indexed radius
 * table and a cooldown. GetCooldown and getManaUsage apply matching costume effects from the four
 * slots the same way CharacterStats does, storing the results in the hidden FinalCooldowns and
 * FinalManaUsage fields. GetSpellRadius looks up the radius for a level in SpellRadiuse.
 */
using UnityEngine;
namespace Quanenex {
    public class SpellStats : ScriptableObject {

		[Header("Value")]
        public CharacterRank Rank;
		public ClassEffectType Type;
		public float Attack = 0f;
		public float AttackMultiplier;
		public int ManaUsage;
		[HideInInspector]
		public int FinalManaUsage;

		/// <summary>
		/// Returns the Radius of the first entry whose Level is at least _level, so entries must be
		/// in ascending Level order. Example: Levels 1, 3 and 5 with _level 4 pick the Level 5
		/// entry, while _level 6 finds none and falls back to the last entry.
		/// </summary>
		public Vector2 GetSpellRadius(int _level){
			Vector2 _radius = Vector2.zero;
			for (int i = 0; i < SpellRadiuse.Length; i++) {
				if (_level <= SpellRadiuse [i].Level) {
					_radius = SpellRadiuse [i].Radius;
					break;
				}
			}
			// An entry that matches but has a Radius of exactly zero is treated the same as no
			// match.
			if (_radius == Vector2.zero) { //means fail to get radius. max it;
				_radius = SpellRadiuse [SpellRadiuse.Length-1].Radius;
			}
			return _radius;
		}

		/// <summary>
		/// Serialized but private, so it is edited in the Inspector and read only through
		/// GetSpellRadius.
		/// </summary>
		[SerializeField]
		SpellRadiusLevel[] SpellRadiuse;

        public float Cooldowns = 0f;
		[HideInInspector]
		public float FinalCooldowns;

		[Header("Objects")]
        public Sprite Icon;

		/// <summary>
		/// Costume cooldown effects compound. Example: 10s with 0.2 and 0.5 effects gives 10 -&gt;
		/// 8 -&gt; 4.
		/// </summary>
		public float GetCooldown(int _level, bool ignoreCostums){
			// Cooldown starts from the base on every call. The costume manager comes from
			// FindObjectOfType, unlike getManaUsage, which reads it from GlobalManager.
			FinalCooldowns = Cooldowns;
			if (!ignoreCostums) {
				DalangCostumManager _dalangCostum = FindObjectOfType<DalangCostumManager>();
				if (_dalangCostum != null) {
					if (_dalangCostum.Kepala != null) {
						for (int i = 0; i < _dalangCostum.Kepala.effects.Length; i++) {
							if (_dalangCostum.Kepala.effects[i].classEffect == Type && _dalangCostum.Kepala.effects[i].effect == EffectType.Cooldown) {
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

		public int getManaUsage(bool ignoreCostums){
			FinalManaUsage = ManaUsage;
			if (!ignoreCostums) {
				DalangCostumManager _dalangCostum = GlobalManager.Instance.m_DalangCostum;
				if (_dalangCostum != null) {
					if (_dalangCostum.Kepala != null) {
						for (int i = 0; i < _dalangCostum.Kepala.effects.Length; i++) {
							if (_dalangCostum.Kepala.effects[i].classEffect == Type && _dalangCostum.Kepala.effects[i].effect == EffectType.ManaCost) {
						// Each matching ManaCost effect subtracts its jumlah truncated to int.
						// Example: ManaUsage 4 with effects 2.9 and 3 gives 4 - 2 - 3 = -1, which
						// the clamp below turns into 0.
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

				if (FinalManaUsage < 1) {
					FinalManaUsage = 0;
				}
			}
			return FinalManaUsage;
		}
	}
    /// <summary>
    /// Serializable, so a named array of GameObjects can be edited as one Inspector entry.
    /// </summary>
    [System.Serializable]
    public class DalangObjectGroup {
        public string name;
        public GameObject[] acceccory;
    }
}
