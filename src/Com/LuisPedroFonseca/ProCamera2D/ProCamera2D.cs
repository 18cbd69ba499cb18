/*
 * Declares enums for easing, movement plane and follow axis, plus six interfaces. Each interface
 * pairs an integer order property with one hook that takes deltaTime. The hooks are pre-move and
 * post-move callbacks, changers that return an adjusted position or size delta, and overriders
 * that return a replacement position or size.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum EaseType
	{
		EaseInOut,
		EaseOut,
		EaseIn,
		Linear
	}

	public enum MovementAxis
	{
		XY,
		XZ,
		YZ
	}

	public enum FollowMode
	{
		BothAxis,
		HorizontalAxis,
		VerticalAxis
	}

	public interface IPreMover
	{
		int PrMOrder{ get; set; }

		void PreMove (float deltaTime);
	}

	public interface IPostMover
	{
		int PMOrder{ get; set; }
		
		void PostMove (float deltaTime);
	}

	public interface IPositionDeltaChanger
	{
		/// The execution order when the ProCamera2D building operations are running
		int PDCOrder{ get; set; }

		Vector3 AdjustDelta (float deltaTime, Vector3 originalDelta);
	}

	public interface ISizeDeltaChanger
	{
		/// The execution order when the ProCamera2D building operations are running
		int SDCOrder{ get; set; }

		float AdjustSize (float deltaTime, float originalDelta);
	}

	/// <summary>
	/// Unlike the delta changers, overriders receive and return a whole position rather than a
	/// change to it.
	/// </summary>
	public interface IPositionOverrider
	{
		int POOrder{ get; set; }

		Vector3 OverridePosition (float deltaTime, Vector3 originalPosition);
	}

	public interface ISizeOverrider
	{
		int SOOrder{ get; set; }

		float OverrideSize (float deltaTime, float originalSize);
	}
}
