using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 報酬獲得チェック/ダイアログ生成スクリプト
/// </summary>
public class OnlineRewardManager : MonoBehaviour {

	[ SerializeField ][ Label( "シーン" ) ]
	private Scene_Online			mSceneOnline;
	private bool					mGetRewardFlg;							// 報酬を獲得したフラグ

	private int						mGetRewardEraserNo;						// 獲得した消しゴム No

	[ SerializeField ]
	private GameObject				mRewardDialog;							// 報酬獲得ダイアログ
	[ SerializeField ]
	private Transform				mEraserCreateAnchor;					// はてな消しゴム
	[ SerializeField ]
	private TextMesh				mHeadingText;							// ダイアログ見出し

	private GameObject				mRewardEraserObj;						// 報酬消しゴムオブジェクト
	private GameObject				mEraserEffect		= null;				// 消しゴム獲得演出オブジェクト

	[ SerializeField ]
	private GameObject				mBackBlock;								// 背面のボタンを押せなくするためのブロック


	private float					DIALOG_SCALE_TIME	= 0.2f;				// ダイアログのスケールタイム

	private static string	PREF_REWARD_GET		= "PREF_REWARD_GET";			// 報酬を獲得済みの時の PlayerPrefs キー

	/// <summary>
	/// 報酬獲得条件の勝利数配列
	/// </summary>
	private static int[]	REWARD_WIN_NUM		= {	10,			//  10 勝
													50,			//  50 勝
													100,		// 100 勝
													200,		// 200 勝
													500,		// 500 勝
													1000,		//1000 勝
													2000,		//2000 勝
													5000 };		//5000 勝


	/// <summary>
	/// 報酬獲得で獲得する消しゴムの No
	/// </summary>
	private static int[]	REWARD_ERASER_NO	= {	111,		// 10 討ち!!
													112,		// 50 討ち!!
													113,		//100 討ち!!
													114,		//200 討ち!!
													115,		//500 討ち!!
													116,		//1000 討ち!!
													121,		//2000 討ち!!
													122 };		// 5000 討ち!!
	




	/// <summary>
	/// 最後のプレイ結果から報酬獲得済みかを確認する
	/// MyStatus.cs から呼ばれる処理
	/// </summary>
	/// <returns>報酬確認結果を true/false で返す</returns>
	public bool CheckReward() {

		mGetRewardFlg			= false;

		// REWARD_WIN_NUM and REWARD_ERASER_NO must stay the same length and be paired by index.
		for( var i=0; i<REWARD_WIN_NUM.Length; i++ ){

			// 未獲得で、条件を満たしていた場合は獲得
			if( !IsAlreadyGetReward( i ) && mSceneOnline.myData.win >= REWARD_WIN_NUM[i] ){
				mGetRewardFlg	= true;

				mGetRewardEraserNo	= REWARD_ERASER_NO[ i ];

				// 見出しに報酬文章セット
				mHeadingText.text	= REWARD_WIN_NUM[i].ToString() + "勝報酬!!";

				// 消しゴムを解禁
				GameSaveData.OpenEraser( REWARD_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL );


				// 獲得済みにしておく
				GetRewardFlg( i );

				Debug.Log( "報酬獲得" );
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 報酬を獲得したフラグを返す
	/// </summary>
	/// <returns></returns>
	public bool IsGetRewardFlg(){
		return mGetRewardFlg;
	}




	public void ShowRewardDialog() {
	}

	//==============================================================================
	/// <summary>
	/// ダイアログの閉じる処理
	/// </summary>
	public void CloseDialog(){

		// ダイアログを閉じる動作
		iTween.ScaleTo( mRewardDialog, iTween.Hash( iTween.PARAM_LIST.X, 0.01f, iTween.PARAM_LIST.Y, 0.01f, iTween.PARAM_LIST.TIME, DIALOG_SCALE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad ) );

		// 後ろのボタンを殺すのを終了
		mBackBlock.SetActive( false );

		// 消しゴム獲得演出オブジェクトがある場合
		if( mEraserEffect != null ){
			mEraserEffect.SetActive( false );
		}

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
		mRewardDialog.transform.localScale						= CalcManager.mCalcVector3;

		mRewardDialog.SetActive( false );
	}




	/// <summary>
	/// 報酬獲得済みか返す
	/// </summary>
	/// <param name="_no">引数1.報酬获得No</param>
	/// <returns>戻り値&gt;<c>true</c>報酬獲得済み; otherwise, <c>false</c>.</returns>
	public static bool IsAlreadyGetReward( int _no ) {

		// The key is the prefix plus the milestone index, e.g. "PREF_REWARD_GET3" for the 200-win
		// reward; a missing key reads as 0, which means not claimed.
		return PlayerPrefs.GetInt( PREF_REWARD_GET + _no ) == 1;
	}



	/// <summary>
	/// 報酬獲得フラグ設定
	/// </summary>
	/// <param name="_no">引数1.獲得報酬番号</param>
	private void GetRewardFlg( int _no ) {

		PlayerPrefs.SetInt( PREF_REWARD_GET + _no, 1 );
		// Saved at once so a claim survives a crash before the normal save.
		PlayerPrefs.Save();

	}

	/// <summary>
	/// リスト内の報酬の数を返す
	/// </summary>
	/// <returns>戻り値&gt;<c>int</c>リストの数; </returns>
	public static int GetRewardNum(){
		return REWARD_WIN_NUM.Length;
	}

	/// <summary>
	/// 報酬データのリセット
	/// </summary>
	public static void DataReset() {

		// Clears every claim flag and locks the matching reward erasers in the normal colour, so
		// CheckReward can grant them again.
		for( var i=0; i<REWARD_WIN_NUM.Length; i++ ){	
			PlayerPrefs.SetInt( PREF_REWARD_GET + i, 0 );

			// 消しゴムを解禁していたら閉じる
			GameSaveData.LockEraser( REWARD_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL );
		}
		PlayerPrefs.Save();
	}

}
