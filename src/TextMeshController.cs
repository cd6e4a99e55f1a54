/*
 * On Start, swaps the TextMesh text for ENGLISH_STR when English is active and the flag is set.
 */
using UnityEngine;

public class TextMeshController : MonoBehaviour
{
	public bool ENGLISH_CHANGE_FLG = false;
	public string ENGLISH_STR;
	
	// Use this for initialization
	public void Start ()
	{
		if(Define.IsEnglishLanguage() && ENGLISH_CHANGE_FLG == true)
		{
			GetComponent<TextMesh>().text = ENGLISH_STR;
		}
	}
}
