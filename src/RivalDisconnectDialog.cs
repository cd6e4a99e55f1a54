/*
 * Pops up a notice when an online match ends by disconnection. It shows the own-disconnect message
 * if OnlineState.disconnectLoseFlg is set and the rival message otherwise. The frame scales in,
 * stays for 2 s and then scales out by itself.
 */
using UnityEngine;
using System.Collections;

public class RivalDisconnectDialog : MonoBehaviour
{
	public GameObject frame;
	private bool showFlg = false;

	public GameObject rivalDis;
	public GameObject myDis;

	// Use this for initialization
	void Start()
	{
		frame.transform.localScale = new Vector3(0f, 0f,1f);
	}

	public void Show()
	{
		if (showFlg)
		{
			return;
		}

		if(OnlineState.disconnectLoseFlg){
			myDis.SetActive(true);
			rivalDis.SetActive(false);
		}else{
			myDis.SetActive(false);
			rivalDis.SetActive(true);
		}

		// Hide never clears this flag, so the dialog appears at most once per object.
		showFlg = true;
		StartCoroutine("_Show");
	}

	IEnumerator _Show()
	{
		frame.transform.localScale = new Vector3(0f, 0f,1f);

		iTween.ScaleTo(frame, iTween.Hash("x", 1,"y", 1, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(2f);	// 表示遅延
		
		Hide();
	}

	public void Hide()
	{ 	
		if (!showFlg)
		{
			return;
		}
		StartCoroutine("_Hide");

    }

	IEnumerator _Hide()
	{ 	
		frame.transform.localScale = new Vector3(1f, 1f,1f);

		iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(0.8f);

	}

	public bool GetShowFlg()
	{
		return showFlg;
	}
}
