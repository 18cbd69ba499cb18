namespace Quanenex
{
	/// <summary>
	/// Standby is 0, so a new window state starts at rest.
	/// </summary>
	public enum UIWindowState{
		Standby,
		Moving
	}
}
