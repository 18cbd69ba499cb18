using System;
using UnityEngine;
namespace Quanenex
{
	[System.Serializable]
	public class SpeedValue
	{
		public SpeedType Type;

		/// <summary>
		/// Maps the grade to a number rising with speed: Very_Slow 1, Slow 2, Normal 3, Fast 4; any
		/// other value falls to 5.
		/// </summary>
		public float Value
		{
			get
			{
				float Value = 0;
				if (Type == SpeedType.Very_Slow)
				{
					Value = 1;
				}
				else if (Type == SpeedType.Slow)
				{
					Value = 2;
				}
				else if (Type == SpeedType.Normal)
				{
					Value = 3;
				}
				else if (Type == SpeedType.Fast)
				{
					Value = 4;
				}
				else
				{
					Value = 5;
				}

				return Value;
			}
		}
	}
	[System.Serializable]

	public class AttackSpeedValue
	{
		public SpeedType Type;
		/// <summary>
		/// Falls as the grade gets faster, from Very_Slow 3.5 down by 0.5 per grade to Fast 2; any
		/// other value falls to 1.5.
		/// </summary>
		public float Value
		{
			get
			{
				float Value = 0;
				if (Type == SpeedType.Very_Slow)
				{
					Value = 3.5f;
				}
				else if (Type == SpeedType.Slow)
				{
					Value = 3f;
				}
				else if (Type == SpeedType.Normal)
				{
					Value = 2.5f;
				}
				else if (Type == SpeedType.Fast)
				{
					Value = 2f;
				}
				else
				{
					Value = 1.5f;
				}

				return Value;
			}
		}
	}
	[System.Serializable]
	public class SpellRadiusLevel
    {
		public int Level;
		public Vector2 Radius;
    }
}
