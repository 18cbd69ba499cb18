/*
 * Six VIP bonus levels: none is 0 and each vipN has the value N.
 */
using UnityEngine;
namespace Quanenex{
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
