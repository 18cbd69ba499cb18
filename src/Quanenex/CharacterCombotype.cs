using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// Character combo type.
	/// </summary>
	public enum CharacterComboType{
		/// <summary>
		/// Damage is 0 here, but EffectType puts Health at 0.
		/// </summary>
		Damage,
		Health
	}
}
