using UnityEngine;

public class TextColor : MonoBehaviour
{
	public Color mColor;

	// Use this for initialization
	void Awake ()
	{
		// Reading .material gives this renderer its own material copy, so the colour does not
		// spread to other objects sharing it.
		gameObject.GetComponent<Renderer>().material.color = mColor;
	}
}
