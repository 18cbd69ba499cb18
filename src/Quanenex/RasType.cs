using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// The order differs from ClassEffectType, so casting between them changes the class.
	/// </summary>
	public enum RasType{
		Fighter,
		Ranger,
		Tanker
	}
}
