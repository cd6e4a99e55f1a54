using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title：マルチプレイ画面（合言葉で友達と対戦）
/// The player enters a password in hiragana; both friends enter the same one and meet in the room
/// of that name (TitleBattleConnect, FRIEND). Nothing entered shows MultiDialog.ShowNone, anything
/// but hiragana shows MultiDialog.ShowKana.
/// </summary>
public class TitleMultiPlay : MonoBehaviour
{
	#region Scene_Titleに紐づけられるデータ
	/// <summary>Scene_Title.cs</summary>
	[SerializeField, Header("Scene_Title.cs")]
	private Scene_Title mSceneTitle;
	#endregion

	[SerializeField, Header("合言葉入力領域")]
	private InputField mPasswordInput;

	[SerializeField, Header("入力エラーダイアログ")]
	private MultiDialog mMultiDialog;

	//---------------------
	//更新
	//---------------------
	private void Update()
	{
		if( Input.GetKeyDown( KeyCode.Home ) || Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Menu ) )
		{
			ClickReturnButton();
			return;
		}
	}

	//---------------------
	//対戦ボタンを押した時の処理
	//---------------------
	public void ClickBattleButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mMultiDialog.GetShowFlg() )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		string _password = mPasswordInput.text;

		// 未入力
		if( _password.Length == 0 )
		{
			mMultiDialog.ShowNone();
			return;
		}
		// ひらがな以外
		if( !IsHiragana( _password ) )
		{
			mMultiDialog.ShowKana();
			return;
		}

		// Same as TitleSelect.GotoFrendBattle, with the fade started on Scene_Title: the title
		// window (TitleSelect) is inactive while this window is shown, so it cannot run the
		// coroutine.
		TitleBattleConnect.ROOM_PASSWORD = _password;
		TitleBattleConnect.matchKind = TitleBattleConnect.MATCH_KIND.FRIEND;
		mSceneTitle.NextConnect();
	}

	//---------------------
	//戻るボタンを押した時の処理
	//---------------------
	public void ClickReturnButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		mSceneTitle.PrevMultiPlay = false;
		mSceneTitle.BackTitle();
	}

	//---------------------
	//ひらがなだけか（長音「ー」も可）
	//---------------------
	private bool IsHiragana( string _text )
	{
		for( int i = 0; i < _text.Length; ++i )
		{
			char _c = _text[i];
			if( ( _c < '\u3041' || _c > '\u3096' ) && _c != 'ー' )
			{
				return false;
			}
		}
		return true;
	}
}
