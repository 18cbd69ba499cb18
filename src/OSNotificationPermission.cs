using UnityEngine;

/// <summary>
/// The values are explicit, so reordering the members keeps their numbers.
/// </summary>
public enum OSNotificationPermission {
	NotDetermined = 0,
	Authorized = 1,
	Denied = 2
}
