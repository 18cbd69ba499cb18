using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// Speeds run from Very_Slow = 0 to Very_Fast = 4, and Normal = 2.
	/// </summary>
	public enum SpeedType
	{
		Very_Slow,
		Slow,
		Normal,
		Fast,
		Very_Fast
	}
}
