/*
 * Four ranks, Basic, Beta, Alpha and Omega, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

namespace Quanenex{
	public enum CharacterRank{
		Basic,
		Beta,
		Alpha,
		Omega,
	}
}
