/*
 * Shows a matchmaking wait dialog, either plain or as a pop-up variant scaled in with iTween, and
 * animates two text labels by cycling a trailing dot count. Update runs the animation on its own
 * timer whether or not a dialog is open. Show opens one of the variants, and Hide shrinks the
 * pop-up frame, after which HideInvoke deactivates both dialogs 0.3 s later.
 */
using UnityEngine;

public class OnlineAccessDialog : MonoBehaviour {
	[SerializeField]
	private GameObject dialog;
	[SerializeField]
	private GameObject frame;
	[SerializeField]
	private TextMesh text;
	[SerializeField]
	private TextMesh text2;
	[SerializeField]
	private GameObject dialogFind;
	[SerializeField]
	private GameObject frameFind;

	private int textAnimeNum;
	private float textAnimeInterval;
	private bool seFlg;
	private bool isShowNativeAd;

	// Use this for initialization
	void Start ()
	{
	}

	void Update()
	{
		// Each step waits until 0.3 s of frame time have gathered; the counter then runs 0, 1, 2,
		// 3 and back to 0, so the labels gain one dot per step and reset after three.
		if (textAnimeInterval < 0.3f)
		{
			textAnimeInterval += Time.deltaTime;
		}
		else
		{
			textAnimeInterval = 0;
			if (textAnimeNum < 3)
			{
				textAnimeNum ++;
			}
			else
			{
				textAnimeNum = 0;
			}

			if (textAnimeNum == 0)
			{
				text.text = "通信中";
				text2.text = "対戦相手を探しています";
			}
			if (textAnimeNum == 1)
			{
				text.text = "通信中.";
				text2.text = "対戦相手を探しています.";
			}
			if (textAnimeNum == 2)
			{
				text.text = "通信中..";
				text2.text = "対戦相手を探しています..";
			}
			if (textAnimeNum == 3)
			{
				text.text = "通信中...";
				text2.text = "対戦相手を探しています...";
			}
		}
	}

	public void Show(bool find = false, bool _isNativeAd = true)
	{
		if (!find)
			dialog.SetActive(true);
		else
		{
			dialogFind.SetActive(true);
			frameFind.transform.localScale = new Vector3(0, 0, frameFind.transform.localScale.z);
			iTween.ScaleTo(frameFind, iTween.Hash("x", 1, "y", 1, "time", 0.200F, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		}

		if (!isShowNativeAd && _isNativeAd)
		{
			isShowNativeAd = true;
		}
	}

	public void Hide()
	{
		iTween.ScaleTo(frameFind, iTween.Hash("x", 0, "y", 0, "time", 0.200F, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		Invoke("HideInvoke", 0.3f);
	}

	public void HideInvoke()
	{
		if (isShowNativeAd)
		{
			isShowNativeAd = false;
		}
		dialog.SetActive (false);
		dialogFind.SetActive(false);
    }
}
