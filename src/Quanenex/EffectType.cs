/*
 * Four effect targets, Health, Damage, ManaCost and Cooldown, numbered 0 to 3.
 */
using UnityEngine;
namespace Quanenex{
	public enum EffectType{
		Health,
		Damage,
		ManaCost,
		Cooldown,
	}
}
