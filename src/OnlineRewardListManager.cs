/*
 * Opens and closes the dialog listing the win rewards. Unless the help dialog is showing, a click
 * plays a sound, turns each reward's settled mark on or off from the PlayerPrefs flags that
 * OnlineRewardManager keeps, shows the dialog with a pop-in scale tween and raises a block over
 * the buttons behind it. Closing shrinks the dialog, drops the block and, once the shrink time has
 * passed, turns the dialog off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 報酬獲得一覧確認スクリプト
/// </summary>
public class OnlineRewardListManager : MonoBehaviour {

	[ SerializeField ]
	private Scene_Online			sceneOnline;
	[ SerializeField ]
	private GameObject				mRewardDialog;							// 報酬獲得ダイアログ
	[ SerializeField ]
	private GameObject				mBackBlock;								// 背面のボタンを押せなくするためのブロック
	[ SerializeField ]
	private GameObject[]			mSettledMark;							// 獲得済みの報酬に被せる獲得済みの文字背景


	/// <summary>
	/// Used both as the tween length and as the coroutine's wait, so the dialog turns off only
	/// after it has finished shrinking.
	/// </summary>
	private float					DIALOG_SCALE_TIME	= 0.2f;				// ダイアログのスケールタイム




	// 報酬一覧ボタン処理
	public void ClickRewardList() {

		// ヘルプ中だったら終了
		if( sceneOnline.helpDialog.showFlg ){
			// Returns before the sound and the dialog, so no dialog can open on top of help.
			return;
		}


		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);


		// 獲得済みの報酬に被せる獲得済みの文字背景設定
		for( var i=0; i<OnlineRewardManager.GetRewardNum(); i++ ){
			// Slot i matches reward i, so mSettledMark needs at least GetRewardNum entries, which
			// is eight for the shown table.
			mSettledMark[ i ].SetActive( OnlineRewardManager.IsAlreadyGetReward( i ) );
		}


		// ダイアログ表示
		mRewardDialog.SetActive( true );

		// スケールを潰しておく
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y	= 0.01f;
		// Uses the shared CalcManager scratch vector; x and y start near zero so the dialog first
		// shows collapsed.
		CalcManager.mCalcVector3.z								= 1.0f;
		mRewardDialog.transform.localScale						= CalcManager.mCalcVector3;

		// 一度潰してから伸ばす
		iTween.ScaleTo( mRewardDialog, iTween.Hash( iTween.PARAM_LIST.X, 0f, iTween.PARAM_LIST.Y, 0f, iTween.PARAM_LIST.TIME, 0f ) );
		// The zero-time tween collapses the dialog fully, then this one grows it to full size over
		// DIALOG_SCALE_TIME.
		iTween.ScaleTo( mRewardDialog, iTween.Hash( iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, DIALOG_SCALE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad ) );

		// 後ろのボタンを殺す
		mBackBlock.SetActive( true );
	}


	//==============================================================================
	/// <summary>
	/// ダイアログの閉じる処理
	/// </summary>
	public void CloseDialog(){

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);


		// ダイアログを閉じる動作
		iTween.ScaleTo( mRewardDialog, iTween.Hash( iTween.PARAM_LIST.X, 0f, iTween.PARAM_LIST.Y, 0f, iTween.PARAM_LIST.TIME, DIALOG_SCALE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad ) );

		// 後ろのボタンを殺すのを終了
		mBackBlock.SetActive( false );

		// Waits through the shrink before turning the dialog off; the block is already gone, so
		// buttons behind respond while it shrinks.
		StartCoroutine( _CloseDialog() );
	}

	public IEnumerator _CloseDialog() {

		// アニメーション完了まで待機
		yield return new WaitForSeconds( DIALOG_SCALE_TIME );

		// ダイアログを非表示に
		mRewardDialog.SetActive( false );
	}



	private void OnDestroy() {

		// スケールを潰しておく
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y	= 0.01f;
		CalcManager.mCalcVector3.z								= 1.0f;
		// Leaves the dialog collapsed and hidden when this object is destroyed.
		mRewardDialog.transform.localScale						= CalcManager.mCalcVector3;

		mRewardDialog.SetActive( false );
	}

}
