/*
 * Fighter is 0, Ranger 1 and Tanker 2; ClassEffectType puts Tanker before Ranger.
 */
using UnityEngine;

namespace Quanenex{
	public enum RasType{
		Fighter,
		Ranger,
		Tanker
	}
}
