/*
 * ScriptableObject asset with a battle's background, side and event positions, camera size, pan
 * limits and map effect.
 */
using UnityEngine;

#region BattleEnvirontment
namespace Quanenex
{
	public class BattleEnvirontment:ScriptableObject
	{
		public Sprite Background;
		public Vector2 PlayerSide,EnemySide,EventPos;
		public float CameraOrthoSize;
		public bool AllowPan;
		public float LeftBoundaryPosition,RightBoundaryPosition;
		public MapIdentity MapEffectID;
	}
}
#endregion
