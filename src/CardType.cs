using UnityEngine;

/// <summary>
/// Character is 0, so it is the default card kind.
/// </summary>
public enum CardType
{
	Character,
	Spell
}
