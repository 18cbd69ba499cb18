using UnityEngine;
namespace Quanenex{
	/// <summary>
	/// vipN has ordinal N, and none is 0.
	/// </summary>
	public enum vipBonusType
	{
		none,
		vip1,
		vip2,
		vip3,
		vip4,
		vip5
	}
}
