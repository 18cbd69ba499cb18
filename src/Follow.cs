/*
 * Each LateUpdate, even in edit mode, places this object at target's position plus offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour {

	public Transform target;
	public Vector3 offset;

	void LateUpdate () {
		if (target) {
			transform.position = target.position + offset;
		}
	}

}
