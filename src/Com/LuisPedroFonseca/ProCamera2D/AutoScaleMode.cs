namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// None is 0, so an unset mode means no auto scaling.
	/// </summary>
	public enum AutoScaleMode
	{
		None,
		Floor,
		Ceil,
		Round
	}
}
