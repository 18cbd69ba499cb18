using UnityEngine;
namespace Quanenex{
	/// <summary>
	/// Health is 0 here but 1 in CharacterComboType, so a cast between them changes the meaning.
	/// </summary>
	public enum EffectType{
		Health,
		Damage,
		ManaCost,
		Cooldown,
	}
}
