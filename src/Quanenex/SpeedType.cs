/*
 * Five speed levels, from Very_Slow (value 0) through Very_Fast (value 4).
 */
using UnityEngine;

namespace Quanenex{
	public enum SpeedType
	{
		Very_Slow,
		Slow,
		Normal,
		Fast,
		Very_Fast
	}
}
