/*
 * Serializable struct of eight flags, a V flag and an H flag for each of the four corners.
 */
using UnityEngine;
using System;

namespace Com.LuisPedroFonseca.ProCamera2D
{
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
