/*
 * ScriptableObject asset pairing a chapter background sprite with stage positions.
 */
using UnityEngine;

namespace Quanenex
{
	public class ChapterStageBackgroundInformation:ScriptableObject
	{
		public Sprite ChapterBackground;
		public System.Collections.Generic.List<Vector3> StagePositions;
	}
}
