/*
 * Shows one of several editing dialogs, chosen by DIALOG_TYPE as an index into dialog, with Frame
 * as a backdrop. Show turns Frame on and pops the panel in after 0.1 seconds. Hide shrinks it and,
 * 0.3 seconds later, turns all panels off. checkFlg links the delete steps: ClickDeleteOk sets it,
 * and when the closing panel is EDITABLE_DELETE, Frame stays on and HideInvoke reopens the dialog
 * as EDITABLE_DELETE_CHECK. The profile buttons call mTitleProfile before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineEditableDialog : MonoBehaviour
{
	/// <summary>
	/// The order of these values must match the order of the panels in dialog.
	/// </summary>
	public enum DIALOG_TYPE
	{
		EDITABLE_EDIT_CHECK	= 0,
		EDITABLE_EDIT_NO	,
		EDITABLE_TEXT	,
		EDITABLE_DELETE ,
		EDITABLE_DELETE_CHECK ,
		EDITABLE_EDIT_FIRST_CHECK ,
	}
	
	public DIALOG_TYPE dialogType;

	[SerializeField]
	[Header("TitleProfile.cs")]
	private TitleProfile	mTitleProfile;					// プレイヤー保存データクラス

	[SerializeField]private GameObject[] dialog;

	[SerializeField]private Text check_text;
	[SerializeField]private Text first_check_text;
	[SerializeField]private Text no_text;

	[SerializeField]private GameObject Frame;

	private bool checkFlg;

	// Use this for initialization
	void Start ()
	{
		// Starts with every panel and the backdrop off, so only Show brings them up.
		for( int i = 0 ; i < dialog.Length ; i++ ) {
			dialog[i].SetActive( false );
		}
		Frame.SetActive( false );
	}

	/// <summary>
	/// ダイアログ指定表示
	/// </summary>
	public void Show( DIALOG_TYPE type )
	{
		dialogType = type;
		// Cleared on every Show, so a delete confirmation from an earlier opening cannot carry
		// over.
		checkFlg = false;
		if( dialogType == DIALOG_TYPE.EDITABLE_EDIT_CHECK ) {
			InitEditCheck();
		}

		if( dialogType == DIALOG_TYPE.EDITABLE_EDIT_NO ) {
			InitEditNo();
		}

		if( dialogType == DIALOG_TYPE.EDITABLE_DELETE_CHECK ) {
			// This flag is set, but when DELETE_CHECK closes its type is not EDITABLE_DELETE, so
			// the dialog does not chain again.
			checkFlg = true;
		}

		Frame.SetActive( true );
		Invoke( "ShowInvoke" , 0.1f );
	}

	/// <summary>
	/// ↑のSHOWの遅延処理
	/// </summary>
	public void ShowInvoke()
	{
		dialog[(int)dialogType].transform.localScale = new Vector3( 0,0,dialog[(int)dialogType].transform.localScale.z );
		iTween.ScaleTo( dialog[(int)dialogType] , iTween.Hash( "x", 1, "y", 1, "time", 0.2f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog[(int)dialogType].SetActive( true );
	}

	/// <summary>
	/// ボタンリスナー
	/// OKで閉じる
	/// </summary>
	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		Hide();
	}

	/// <summary>
	/// 閉じる時の演出的な
	/// </summary>
	public void Hide()
	{
		iTween.ScaleTo( dialog[(int)dialogType] , iTween.Hash( "x", 0, "y", 0, "time", 0.2f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		// Frame stays on during the chain so the backdrop does not flicker between the two panels.
		if( checkFlg && dialogType == DIALOG_TYPE.EDITABLE_DELETE ) {
			
		} else {
			Frame.SetActive( false );
		}
		Invoke( "HideInvoke", 0.3f );
	}

	public void HideInvoke()
	{
		for( int i = 0 ; i < dialog.Length ; i++ ) {
			dialog[i].SetActive( false );
		}

		if( checkFlg && dialogType == DIALOG_TYPE.EDITABLE_DELETE ) {
			// Show resets checkFlg and then sets it again for DELETE_CHECK.
			Show( DIALOG_TYPE.EDITABLE_DELETE_CHECK );
		}
	}

	/// <summary>
	/// 編集可能ダイヤログテキストカスタム
	/// </summary>
	private void InitEditCheck()
	{
	}
	
	/// <summary>
	/// 編集可能状態出ないダイヤログテキストカスタム
	/// </summary>
	private void InitEditNo()
	{
	}

	/// <summary>
	/// ボタンクリックカスタム
	/// </summary>
	private void ClickOk()
	{
		Hide();
	}

	/// <summary>
	/// ボタンクリックカスタム
	/// </summary>
	private void ClickDeleteOk()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
		checkFlg = true;
		Hide();
	}

	/// <summary>
	/// ボタンクリックカスタム
	/// </summary>
	private void ClickDeleteCheckOk()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
		Hide();
	}

	/// <summary>
	/// プロフィール編集ダイアログ
	/// 登録ボタン
	/// </summary>
	public void ClickProfileEntryButton()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
		// Entry runs before Hide, while this dialog is still on screen.
		mTitleProfile.UserDataEntry();

		this.Hide();
	}

	/// <summary>
	/// キャラクターカスタムでの「×」ボタン
	/// </summary>
	public void ClickHideButton()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );

		// ボタン操作可能に
		mTitleProfile.Interactable( true );

		this.Hide();
	}
}
