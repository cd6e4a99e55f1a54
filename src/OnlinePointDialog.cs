/*
 * Shows a popup with the player's eraser points that scales in on open and scales out on close.
 * Spending 100 points calls onlineMain's MinusDayBattleNum and FindRival, and too few points opens
 * a yes/no dialog instead. Show turns Frame on at once, and ShowInvoke scales the dialog in 0.1 s
 * later. Hide scales it out, turns Frame off at once, resets onlineMain.StateType to NONE and
 * deactivates the dialog 0.3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnlinePointDialog : MonoBehaviour {

	[SerializeField]
	private OnlineMain onlineMain;

	[SerializeField]
	private GameObject dialog;
	[SerializeField]
	private Text pointText;

	[SerializeField]
	private GameObject Frame;

	// Use this for initialization
	void Start () {

		// 閉じた状態に
		dialog.SetActive( false );

		// 閉じた状態に
		Frame.SetActive(false);
	}

	// ダイアログを開く
	public void Show(){

		Frame.SetActive(true);

		// 表示コールバック
		Invoke("ShowInvoke", 0.1f);

		// The point count is re-read from save data on every open, so changes made elsewhere are
		// shown.
		pointText.text = string.Empty + GameSaveData.GetEraserPoint();


	}
	public void ShowInvoke(){
		// x and y start at zero while z is kept, so the 0.2 s ScaleTo grows the dialog from
		// nothing to full size.
		dialog.transform.localScale = new Vector3(0.0f, 0.0f, dialog.transform.localScale.z);
		iTween.ScaleTo(dialog, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		// 表示
		dialog.SetActive( true );

	}

	public void ClickHide(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		Hide();
	}

	// ダイアログを隠す
	public void Hide(){


		// スケールアニメーション
		iTween.ScaleTo( dialog, iTween.Hash(
			"x", 0,
			"y", 0,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad
		));

		// 閉じた状態に
		Frame.SetActive(false);

		// 表示コールバック
		Invoke("HideInvoke", 0.3f);

		//閉じたらまたロード
		onlineMain.StateType = OnlineMain.STATE_TYPE.NONE;

	}

	// 表示の後に
	public void HideInvoke(){
		dialog.SetActive( false );
	}

	private void ClickPoint(){

		// With 60 points this branch runs and nothing is spent; at exactly 100 the spend path runs
		// and leaves 0.
		if( GameSaveData.GetEraserPoint() < 100 ){
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

			Hide ();

			// ダイアログを開く
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog (
				"ポイントが足りません" + System.Environment.NewLine + "無料でポイントを" + System.Environment.NewLine + "獲得しますか？",
				new GameObject[2] { gameObject, null }, new string[2] { "OpenPointGet", string.Empty},
				new string[2]  { "はい", "いいえ" }, -1, true, 0.3f);

			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
		GameSaveData.ReduceEraserPoint (100);

		// The text is refreshed after the deduction, so 130 points now reads 30.
		pointText.text = string.Empty + GameSaveData.GetEraserPoint();
		onlineMain.MinusDayBattleNum();

		onlineMain.FindRival ();

		Hide ();

	}

	public void OpenPointGet(){
		StartCoroutine(_OpenPointGetDialog());
	}

	public IEnumerator _OpenPointGetDialog(){

		// ダイアログを消した場合、ダイアログが見えてしまうのを防ぐため
		yield return new WaitForSeconds(0.5f);

	}

	private void ClickDebug(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		// Adds 50 with no upper limit and refreshes the label.
		GameSaveData.AddEraserPoint (50);

		pointText.text = string.Empty + GameSaveData.GetEraserPoint();
	}
}
