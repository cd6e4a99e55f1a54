/*
 * Review prompt that counts quick-match results in PlayerPrefs and pops up at set counts until the
 * player agrees to review. Show raises the saved counter and, on a matching count, scales the
 * frame in after a 2 s delay. Yes opens the store page and stores the done flag, and both Yes and
 * No scale the frame out.
 */
using UnityEngine;
using System.Collections;

public class ReviewDialog : MonoBehaviour
{

	private const string SAVE_REVIEW_FLG = "SAVE_REVIEW_FLG";
	private const string SAVE_REVIEW_COUNT = "SAVE_REVIEW_COUNT";
	private const int FIRST_INTERVAL = 5; // 初回時の表示インターバル数
	private const int SECOND_INTERVAL = 10; // 2回目以降の表示インターバル数

	public GameObject frame;
	public GameObject fade;
	
	private bool showFlg = false;

	
	
	
	// Use this for initialization
	void Start()
	{
		frame.transform.localScale = new Vector3(0f, 0f,1f);
		fade.SetActive(false);
	}

	public void ClickYes(){
		OpenStore();
		Hide();
	}

	
	public void ClickNo(){
		
		Hide();
	}

	public void Show()
	{
		if (showFlg)
		{
			return;
		}

		// Only quick matches count toward the prompt; any other match kind leaves the counter
		// unchanged.
		if (TitleBattleConnect.matchKind != TitleBattleConnect.MATCH_KIND.QUICK)
		{
			return;
		}
		
		// The keys carry a 0 suffix. Once the flag is 1, the counter stops rising and the dialog
		// does not show again.
		if (PlayerPrefs.GetInt(SAVE_REVIEW_FLG + 0, 0) == 0)
		{
			PlayerPrefs.SetInt(SAVE_REVIEW_COUNT + 0, PlayerPrefs.GetInt(SAVE_REVIEW_COUNT + 0) + 1);
			PlayerPrefs.Save();
			// Shows on the 5th counted call and then on every multiple of ten: 5, 10, 20, 30 and
			// so on.
			if (PlayerPrefs.GetInt(SAVE_REVIEW_COUNT + 0, 0) == FIRST_INTERVAL || PlayerPrefs.GetInt(SAVE_REVIEW_COUNT + 0, 0) % SECOND_INTERVAL == 0)
			{
				showFlg = true;
				StartCoroutine("_Show");
			}
		} 
	}

	IEnumerator _Show()
	{
		yield return new WaitForSeconds(2f);	// 表示遅延
		
		frame.transform.localScale = new Vector3(0f, 0f,1f);

		iTween.ScaleTo(frame, iTween.Hash("x", 1,"y", 1, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
		fade.SetActive(true);
	}

	public void Hide()
	{ 	
		// Hide leaves showFlg set, so after one showing Show returns early for the rest of this
		// object's life.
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
		fade.SetActive(false);
		yield return new WaitForSeconds(0.8f);
	}
	
	public bool GetShowFlg()
	{
		return showFlg;
	}

	private static void OpenStore(){
		//ユーザーストアに飛ばす
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.reviewgame");
		PlayerPrefs.SetInt(SAVE_REVIEW_FLG + 0, 1);
		PlayerPrefs.Save();
	}
}
