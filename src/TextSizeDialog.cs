/*
 * Shows the current character count in a popup for two seconds. Show passes the size to _Show,
 * which writes the text, grows the frame and turns on the fade before calling Hide. Hide stops a
 * waiting _Show and starts _Hide, which shrinks the frame, drops the fade at once and clears
 * showFlg after 0.4 s, so Show is ignored until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextSizeDialog : MonoBehaviour
{
	public GameObject frame;

	public GameObject fade;

	public TextMesh text;

	private bool showFlg;

	void Start()
	{
		frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		fade.SetActive(false);
	}

	public void Show(int _size)
	{
		if (showFlg) {
			return;
		}
		showFlg = true;
		// The string form of StartCoroutine lets StopCoroutine("_Show") in Hide find and stop this
		// run.
		StartCoroutine("_Show", _size);
	}

	private IEnumerator _Show(int _size)
	{
		text.text = "※現在:" + _size + "文字";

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
		// Ends a show still waiting, so its pending Hide cannot close a later show early.
		StopCoroutine("_Show");
		StartCoroutine("_Hide");
	}

	private IEnumerator _Hide()
	{
		frame.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeInBack));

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
