using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;
    public Space space = Space.Self;

    void Update() 
    {
        // rotation is degrees per second per axis; deltaTime makes the spin independent of frame
        // rate.
        transform.Rotate(rotation * Time.deltaTime, space);
    }
}
