using UnityEngine;
namespace Quanenex{
	/// <summary>
	/// none is 0, so an unset prize means no prize.
	/// </summary>
	public enum chestPrize
	{
		none,
		normal,
		rare,
	}
}
