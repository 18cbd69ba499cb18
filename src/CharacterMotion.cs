using UnityEngine;

/// <summary>
/// Faces the character toward horizontal input and drives the "Forward" animation by input size.
/// </summary>
public class CharacterMotion : MonoBehaviour
{
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float h = Input.GetAxis("Horizontal");


		Vector3 ro = transform.localEulerAngles;
		if (h < 0) {
			ro.y = 180;
		} else if (h > 0) {
			ro.y = 0;
		}

		transform.localRotation = Quaternion.Euler(ro);
		animator.SetFloat("Forward", Mathf.Abs(h));
	}
}
