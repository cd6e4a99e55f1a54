/*
 * Plays a sending animation and then reports the result. _Show grows the frame, adds trailing dots
 * to the message in 0.3 s steps and a random extra delay, then checks internet reachability to
 * show failure or success, clearing the title message's text only on success. After 1.5 s it calls
 * Hide; _Hide shrinks the frame and, once it is closed, calls SendEnd and Close on titleMessage.
 * showFlg makes repeat Show calls do nothing until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SendDialog : MonoBehaviour
{
	public TitleMessage titleMessage;
	public GameObject frame;

	public GameObject fade;

	private bool showFlg;

	public TextMesh text;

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
		text.text = "送信しています";
		this.frame.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);

		iTween.ScaleTo(frame, iTween.Hash("x", 1, "y", 1, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));

		fade.SetActive(true);

		yield return new WaitForSeconds(0.4f);

		yield return new WaitForSeconds(0.3f);
		text.text = "送信しています.";
		yield return new WaitForSeconds(0.3f);
		text.text = "送信しています..";
		yield return new WaitForSeconds(0.3f);
		text.text = "送信しています...";


		// The int overload of Range excludes 3, giving 0, 1 or 2; counting the 0.3 s step before
		// the result, the result appears 0.6, 0.9 or 0.3 s after the three dots.
		int rand = Random.Range(0, 3);
		if (rand == 0) {
			yield return new WaitForSeconds(0.3f);
			text.text = "送信しています";
		} else if (rand == 1) {
			yield return new WaitForSeconds(0.3f);
			text.text = "送信しています";
			yield return new WaitForSeconds(0.3f);
			text.text = "送信しています.";
		}

		//ネットワーク切断時は送れてないことにする
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			yield return new WaitForSeconds(0.3f);
			text.text = "送信に失敗しました。";
			AudioManager.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT02, false, 0, 1, 1);
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
			text.text = "送信が完了しました。\nありがとうございます。";
			AudioManager.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT02, false, 0, 1, 1);

			titleMessage.DeleteText();
		}

		yield return new WaitForSeconds(1.5f);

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
		this.frame.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeInBack));

		fade.SetActive(false);

		yield return new WaitForSeconds(0.4f);

		showFlg = false;

		titleMessage.SendEnd();
		titleMessage.Close();

		yield break;
	}

	public bool GetShowFlg()
	{
		return showFlg;
	}
}
