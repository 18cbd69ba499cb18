using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// Ranks count up from Basic = 0 to Omega = 3.
	/// </summary>
	public enum CharacterRank{
		Basic,
		Beta,
		Alpha,
		Omega,
	}
}
