// Stand-in for 2D Toolkit's tk2dCamera: makes the Camera on its GameObject a pixel camera (orthographic, one world unit a screen pixel); src reaches the Camera through GetComponent<Camera>().
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	void Awake()
	{
		Camera camera = GetComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = Screen.height / 2f;
	}
}
