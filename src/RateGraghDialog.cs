/*
 * Shows a graph popup for two seconds and then closes it. _Show grows the frame with an overshoot
 * and turns on the fade before calling Hide, and _Hide shrinks the frame and drops the fade at
 * once. showFlg blocks a second Show until the 0.4 s close finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateGraghDialog : MonoBehaviour
{
	public GameObject frame;

	public GameObject fade;

	private bool showFlg;

	void Start()
	{
		frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		fade.SetActive(false);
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
		this.frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);

		iTween.ScaleTo(frame, iTween.Hash("x", 1, "y", 1, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));

		fade.SetActive(true);

		yield return new WaitForSeconds(2.0f);

		Hide();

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

		// Unlike the scale, the fade switches off at the start of the shrink.
		fade.SetActive(false);

		yield return new WaitForSeconds(0.4f);

		showFlg = false;

		yield break;
	}

	public bool GetShowFlg()
	{
		return showFlg;
	}
}
