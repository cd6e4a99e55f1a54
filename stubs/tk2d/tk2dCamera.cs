// Stand-in for 2D Toolkit's tk2dCamera: a marker on the camera's GameObject; src reaches the Camera through GetComponent<Camera>().
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
