// Stand-in for Moments' Recorder (a GIF recorder on the camera): the game only holds a reference;
// nothing is recorded (asset stand-in; not the asset's code).
using UnityEngine;

namespace Moments
{
    public class Recorder : MonoBehaviour
    {
    }
}
