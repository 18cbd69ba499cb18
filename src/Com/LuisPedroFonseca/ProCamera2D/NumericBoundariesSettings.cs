using UnityEngine;
using System;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	[Serializable]
	public struct NumericBoundariesSettings
	{
		/// <summary>
		/// Each boundary pairs its own Use flag with its value. This is a separate overall switch.
		/// </summary>
		public bool UseNumericBoundaries;
		
		public bool UseTopBoundary;

		public float TopBoundary;
		
		public bool UseBottomBoundary;

		public float BottomBoundary;

		public bool UseLeftBoundary;
		
		public float LeftBoundary;

		public bool UseRightBoundary;

		public float RightBoundary;
	}
}
