/*
 * Slides a dialog in from one anchor when the object is enabled, and slides it back out before
 * hiding the object when the return button is clicked. It uses the inherited state machine:
 * SetState selects the state methods, and mStateTime times the exit.
 */
using UnityEngine;


public class SingleModeSelect : StateBaseClass
{
	public GameObject mDialogObject;

	public Transform mInitDialogPosAnchor;

	public Transform mMoveDialogPosAnchor;

	private const float BUTTON_MOVE_TIME = 0.5f;

	//==========================================================================
	// 初期化

	/// <summary>
	/// 有効化時に呼ばれる
	/// </summary>
	private void OnEnable()
	{
		// Snapping to the start anchor on every enable makes each slide-in begin from the same
		// place, even after a previous exit.
		mDialogObject.transform.localPosition = mInitDialogPosAnchor.localPosition;

		SetState( StateInButtonInit, true );
	}

	//==========================================================================
	// ボタン演出シーケンス制御

	/// <summary>
	/// ボタンの登場アニメ
	/// </summary>
	private void StateInButtonInit()
	{
		// Moves only along X, to the move anchor's world x, over 0.5 s. easeOutBack overshoots
		// slightly before settling.
		iTween.MoveTo( mDialogObject, iTween.Hash(
			iTween.PARAM_LIST.X, mMoveDialogPosAnchor.position.x,
			iTween.PARAM_LIST.TIME, BUTTON_MOVE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
			) );

		SetState( null, true );
	}

	/// <summary>
	/// ボタンの退散アニメ
	/// </summary>
	private void StateOutButtonInit()
	{
		iTween.MoveTo( mDialogObject.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, mInitDialogPosAnchor.position.x,
			iTween.PARAM_LIST.TIME, BUTTON_MOVE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack
			) );
	}

	/// <summary>
	/// 退散アニメのスキップ待ち
	/// </summary>
	private void StateOutButton()
	{
		// The object is hidden once mStateTime reaches the 0.5 s slide time, so the slide-out
		// animation has finished first.
		if( mStateTime >= BUTTON_MOVE_TIME ) {
			gameObject.SetActive( false );
		}
	}

	//==========================================================================
	// ボタンのイベント

	/// <summary>
	/// レベル選択前に戻る
	/// </summary>
	public void ClickReturnButton()
	{
		// StateOutButtonInit starts the slide back to the start anchor, and StateOutButton then
		// deactivates the object after the slide time.
		SetState( StateOutButtonInit, StateOutButton, false );
	}
}
