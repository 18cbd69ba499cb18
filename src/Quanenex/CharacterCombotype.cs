using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// Character combo type.
	/// </summary>
	public enum CharacterComboType{
		Damage,
		Health
	}
}
