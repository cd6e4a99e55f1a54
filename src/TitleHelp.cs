using UnityEngine;

/// <summary>
/// Title：ヘルプ画面
/// A paged help view shown over the title (Scene_Title.NextHelp). Each tap on the page moves to
/// the next page; past the last page, or with the close button, the help closes: the start help
/// is recorded as seen and the callback given by SetCallBack runs (it hides this window or goes on
/// into the battle / multiplay set-up).
/// </summary>
public class TitleHelp : MonoBehaviour
{
	#region Scene_Titleに紐づけられるデータ
	/// <summary>Scene_Title.cs</summary>
	[SerializeField, Header("Scene_Title.cs")]
	private Scene_Title mSceneTitle;
	#endregion

	/// <summary>
	/// ヘルプのページ（表示順）。1ページ以上。
	/// </summary>
	[SerializeField, Header("ヘルプのページ")]
	private GameObject[] mHelpPage;

	// 閉じる時に呼ばれるコールバック
	private System.Action mCallBack;

	// 表示中のページ番号
	private int mPageNo;

	// 閉じたフラグ（コールバックを二度呼ばない）
	private bool mCloseFlg;

	//---------------------
	//起動時
	//---------------------
	private void OnEnable()
	{
		mPageNo = 0;
		mCloseFlg = false;

		for( int i = 0; i < mHelpPage.Length; ++i )
		{
			mHelpPage[i].SetActive( i == mPageNo );
		}
	}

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
	//コールバックの設定
	//---------------------
	public void SetCallBack( System.Action _callback )
	{
		mCallBack = _callback;
	}

	//---------------------
	//ページをタッチした時の処理（次のページへ）
	//---------------------
	public void ClickNextButton()
	{
		if( mCloseFlg || mSceneTitle.NowFadeFlg )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		// 最後のページの次は閉じる
		if( mPageNo >= mHelpPage.Length - 1 )
		{
			Close();
			return;
		}

		mHelpPage[mPageNo].SetActive( false );
		mPageNo++;
		mHelpPage[mPageNo].SetActive( true );
	}

	//---------------------
	//閉じるボタンを押した時の処理
	//---------------------
	public void ClickCloseButton()
	{
		if( mCloseFlg || mSceneTitle.NowFadeFlg )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		Close();
	}

	//---------------------
	//閉じる処理
	//---------------------
	private void Close()
	{
		mCloseFlg = true;

		// The start help has been seen: the battle and multiplay buttons no longer show it first.
		GameSaveData.SetStartHelp( false );
		PlayerPrefs.Save();

		mCallBack();
	}
}
