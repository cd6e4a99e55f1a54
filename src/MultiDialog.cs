/*
 * Flashes one of two messages in a popup. ShowKana or ShowNone picks which child is active, then
 * _Show grows the frame, turns on the fade backdrop, waits one second and calls Hide, whose _Hide
 * shrinks the frame and clears the fade. showFlg is set on show and cleared only at the end of
 * _Hide, so requests that arrive while a popup is up or still closing are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiDialog : MonoBehaviour
{
	public GameObject frame;

	private bool showFlg;

	public GameObject kanaObj;
	public GameObject noneObj;

	public GameObject fadeObj;

	void Start()
	{
		frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		fadeObj.SetActive(false);
	}

	public void ShowKana()
	{
		if (showFlg) {
			return;
		}
		showFlg = true;
		StartCoroutine("_Show");
		kanaObj.SetActive(true);
		noneObj.SetActive(false);
	}

	public void ShowNone()
	{
		if (showFlg) {
			return;
		}
		showFlg = true;
		StartCoroutine("_Show");
		kanaObj.SetActive(false);
		noneObj.SetActive(true);
	}

	private IEnumerator _Show()
	{
		frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);

		fadeObj.SetActive(true);

		iTween.ScaleTo(frame, iTween.Hash("x", 1, "y", 1, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));

		yield return new WaitForSeconds(1.0f);

		this.Hide();

		yield break;
	}

	public void Hide()
	{
		if (!showFlg) {
			return;
		}
		StartCoroutine("_Hide");
	}

	private IEnumerator _Hide()
	{
		frame.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeInBack));

		// The backdrop goes off halfway through the 0.4 s shrink, and showFlg clears only when the
		// shrink ends.
		yield return new WaitForSeconds(0.2f);

		fadeObj.SetActive(false);

		yield return new WaitForSeconds(0.2f);

		showFlg = false;

		yield break;
	}

	public bool GetShowFlg()
	{
		return showFlg;
	}
}
