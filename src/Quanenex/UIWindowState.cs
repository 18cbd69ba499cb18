/*
 * Two window states: Standby (value 0, so the default) and Moving (value 1).
 */
namespace Quanenex
{
	public enum UIWindowState{
		Standby,
		Moving
	}
}
