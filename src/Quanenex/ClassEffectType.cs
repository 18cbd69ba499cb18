using UnityEngine;
namespace Quanenex{
	/// <summary>
	/// Tanker is 1 here, but RasType puts Ranger at 1.
	/// </summary>
	public enum ClassEffectType{
		Fighter,
		Tanker,
		Ranger,
		Dalang,
		Sihir,
	}
}
