using UnityEngine;

public class BillBoard : MonoBehaviour
{

  
	
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {

        // Copies the main camera's rotation every frame, so a camera tagged MainCamera must exist.
        transform.rotation=Camera.main.transform.rotation;
	}
}
