using UnityEngine;
using System;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Each corner keeps a V flag and an H flag, eight bools in all.
	/// </summary>
	[Serializable]
	public struct CameraCollisionState
	{
		// Corners
		public bool VTopLeft, HTopLeft;
		
		public bool VTopRight, HTopRight;
		
		public bool VBottomLeft, HBottomLeft;
		
		public bool VBottomRight, HBottomRight;
	}
}
