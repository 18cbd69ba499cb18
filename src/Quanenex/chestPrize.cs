/*
 * Chest prize levels none, normal and rare; none is 0 and so the default.
 */
using UnityEngine;
namespace Quanenex{
	public enum chestPrize
	{
		none,
		normal,
		rare,
	}
}
