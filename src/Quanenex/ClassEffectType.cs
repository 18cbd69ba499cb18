/*
 * Five class kinds, Fighter through Sihir, take values 0 to 4 by position.
 */
using UnityEngine;
namespace Quanenex{
	public enum ClassEffectType{
		Fighter,
		Tanker,
		Ranger,
		Dalang,
		Sihir,
	}
}
