using UnityEngine;
using UnityEngine.UI;
using NCMB;

/// <summary>
/// Title：お問い合わせメッセージ画面
/// A text input and a send button. An empty or too long text shows TextSizeDialog with the
/// current length; otherwise the text is saved in NCMB (class Message) and SendDialog plays the
/// sending animation and, when it hides, calls
/// DeleteText (on success), SendEnd and Close. The back key closes the window (Scene_Title leaves
/// it to this window while it is open).
/// </summary>
public class TitleMessage : MonoBehaviour
{
	// 送信できる最大文字数
	public const int MAX_TEXT_SIZE = 200;

	#region Scene_Titleに紐づけられるデータ
	/// <summary>Scene_Title.cs</summary>
	[SerializeField, Header("Scene_Title.cs")]
	private Scene_Title mSceneTitle;
	#endregion

	[SerializeField, Header("メッセージ入力領域")]
	private InputField mMessageInput;

	[SerializeField, Header("送信ダイアログ")]
	private SendDialog mSendDialog;

	[SerializeField, Header("文字数ダイアログ")]
	private TextSizeDialog mTextSizeDialog;

	//---------------------
	//更新
	//---------------------
	private void Update()
	{
		if( Input.GetKeyDown( KeyCode.Home ) || Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Menu ) )
		{
			ClickCloseButton();
			return;
		}
	}

	//---------------------
	//送信ボタンを押した時の処理
	//---------------------
	public void ClickSendButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg )
		{
			return;
		}
		// 送信中・ダイアログ表示中は受け付けない
		if( mSendDialog.GetShowFlg() || mTextSizeDialog.GetShowFlg() )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		int _size = mMessageInput.text.Length;
		if( _size == 0 || _size > MAX_TEXT_SIZE )
		{
			mTextSizeDialog.Show( _size );
			return;
		}

		NCMBObject _message = new NCMBObject( "Message" );
		_message["message"] = mMessageInput.text;
		_message.SaveAsync( ( NCMBException e ) => {
			if( e != null )
			{
				Debug.Log( "メッセージの送信に失敗しました:" + e.Message );
			}
		});
		mSendDialog.Show();
	}

	//---------------------
	//入力テキストを消す（送信成功時）
	//---------------------
	public void DeleteText()
	{
		mMessageInput.text = string.Empty;
	}

	//---------------------
	//送信が終わった時
	//---------------------
	public void SendEnd()
	{
	}

	//---------------------
	//閉じるボタンを押した時の処理
	//---------------------
	public void ClickCloseButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg )
		{
			return;
		}
		// 送信中は閉じない（送信ダイアログが閉じた後に Close が呼ばれる）
		if( mSendDialog.GetShowFlg() )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		Close();
	}

	//---------------------
	//閉じる（開いた設定画面へ戻る）
	//---------------------
	public void Close()
	{
		mSceneTitle.NextSetting();
	}
}
