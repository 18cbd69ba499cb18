/*
 * Twenty-three map identifiers, BG1 to BG23; each member's value is its number minus one.
 */
using UnityEngine;

namespace Quanenex{
	public enum MapIdentity{
		BG1,
		BG2,
		BG3,
		BG4,
		BG5,
		BG6,
		BG7,
		BG8,
		BG9,
		BG10,
		BG11,
		BG12,
		BG13,
		BG14,
		BG15,
		BG16,
		BG17,
		BG18,
		BG19,
		BG20,
		BG21,
		BG22,
		BG23,
	}
}
