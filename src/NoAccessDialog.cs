/*
 * Pops a notice frame open over a fade backdrop, keeps it for one second and then closes it by
 * itself. showFlg is raised in Show and lowered only after the 0.4 s close in _Hide, so Show is
 * ignored while the notice is open or closing, and Hide is ignored when nothing is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoAccessDialog : MonoBehaviour
{
	public GameObject frame;

	private bool showFlg;

	public GameObject fadeObj;

	void Start()
	{
		// The frame starts collapsed to zero so the first Show can grow it from nothing.
		frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		fadeObj.SetActive(false);
	}

	public void Show()
	{
		if (showFlg) {
			return;
		}
		showFlg = true;
		StartCoroutine("_Show");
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
