using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the offset can be seen while placing objects.
/// </summary>
[ExecuteInEditMode]
public class Follow : MonoBehaviour {

	public Transform target;
	public Vector3 offset;

	/// <summary>
	/// LateUpdate runs after the target has moved this frame. With no target the position is left
	/// unchanged.
	/// </summary>
	void LateUpdate () {
		if (target) {
			transform.position = target.position + offset;
		}
	}

}
