/*
 * Two card kinds: Character is 0 and Spell is 1, by declaration order.
 */
using UnityEngine;

public enum CardType
{
	Character,
	Spell
}
