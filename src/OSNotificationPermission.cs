/*
 * Notification permission states with explicit values: NotDetermined 0, Authorized 1 and Denied 2.
 */
using UnityEngine;

public enum OSNotificationPermission {
	NotDetermined = 0,
	Authorized = 1,
	Denied = 2
}
