/*
 * Settings window of the title scene. On enable it shows the sound state as coloured ON or OFF
 * text and restarts the balloon pulse, and each frame the Home, Escape or Menu key acts as the
 * close button. Its buttons open rate, ranking, message and help screens through Scene_Title, open
 * the store page, mail or share actions, or toggle sound. Each button does nothing while
 * Scene_Title reports a fade.
 */
using UnityEngine;

public class TitleSetting : MonoBehaviour
{
		[SerializeField,Header("Scene_Title.cs")]
	private Scene_Title							mSceneTitle;					//ゲームシーン管理クラス
		[SerializeField]
	private TextMesh							mSoundText;						//サウンドテキスト
		[SerializeField]
	private RateGraghDialog						mRateGraghDialog;				//レートグラフ

		[SerializeField]
	private GameObject							mHotBalloon;					//吹き出し画像

	private System.Action						mCallBack;						//コールバック


	//---------------------
	//起きた時
	//---------------------
	private void Awake()
	{

	}

	//---------------------
	//起動時
	//---------------------
	private void OnEnable()
	{
		//オーディオのON/OFF
		if( AudioManager.Instance.GetSeFlg() == false )
		{
			// OFF shows in red and ON in green. ClickSoundButton applies the same text and
			// colours, so both places must change together.
			mSoundText.text = "OFF";
			mSoundText.color = new Color( 0.88f, 0.0f, 0.2f );
		}
		else
		{
			mSoundText.text = "ON";
			mSoundText.color = new Color( 0.2f, 0.88f, 0.0f );
		}

		//吹き出しアニメエーション
		iTween.Stop( mHotBalloon, "scale" );
		mHotBalloon.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		iTween.ScaleTo( mHotBalloon.gameObject, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.X, 1.1f, iTween.PARAM_LIST.Y, 1.1f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine, iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong ) );

	}

	//---------------------
	//メインの更新
	//---------------------
	private void Update()
	{

		// Hardware back, home and menu keys go through ClickCloseButton, so they get the same fade
		// guard.
		if( Input.GetKeyDown( KeyCode.Home ) || Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Menu ) )
		{
			ClickCloseButton();
			return;
		}

	}


	//---------------------
	//RateGraphボタンを押した時のコールバック
	//---------------------
	public void ClickRateGraphButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}

		//レートグラフ起動
		mSceneTitle.NextRate();

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//ランキングボタンを押した時の処理
	//---------------------
	public void ClickRankingButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}

		//ランキングウィンドウ起動
		mSceneTitle.NextRanking();

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//サウンドボタンを押した時の処理
	//---------------------
	public void ClickSoundButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}

		// The BGM and SE flags are flipped together; the displayed state and the music then follow
		// the SE flag.
		AudioManager.Instance.ReverseBgmFlg();
		AudioManager.Instance.ReverseSeFlg();

		if( AudioManager.Instance.GetSeFlg() == false )
		{
			mSoundText.text = "OFF";
			mSoundText.color = new Color( 0.88f, 0.0f, 0.2f );

			// Turning sound off stops the music; turning it on restarts the title track looping.
			AudioManager.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		}
		else
		{
			mSoundText.text = "ON";
			mSoundText.color = new Color( 0.2f, 0.88f, 0.0f );

			AudioManager.Instance.BgmPlay( AudioManager.BGM_INDEX.TITLE, true );
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//レビューボタンを押した時の処理
	//---------------------
	public void ClickReviewButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}

		string _url = string.Empty;
		// The store address is fixed in code and handed to the system by Application.OpenURL.
		_url = "https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaserbattle";

		Application.OpenURL( _url );

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//お問い合わせボタンを押した時の処理
	//---------------------
	public void ClickMessageButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//メッセージウィンドウ起動
		mSceneTitle.NextMessage();

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//お問い合わせメールを押した時の処理
	//---------------------
	public void ClickMailButton()
	{
		//フェード中はボタンを受け付けない
		if (mSceneTitle.NowFadeFlg == true)
		{
			return;
		}
		OpenMailer.OpenMail();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false);

	}

	//---------------------
	//SNSボタンを押した時の処理
	//---------------------
	public void ClickSNSButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}


		// Shares a fixed promotional text that includes the store address, passing null for the
		// other two arguments.
		SocialConnector.SocialConnector.Share( "新作アプリ「消しゴム落とし 戦」を" + System.Environment.NewLine + "現在プレイ中！" + System.Environment.NewLine + "https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaserbattle", null, null );

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//ヘルプボタンを押した時の処理
	//---------------------
	public void ClickHelpButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ルール説明を行く
		mSceneTitle.NextHelp( null );

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//コールバックの取得
	//---------------------
	public void SetCallBack( System.Action _callback )
	{
		mCallBack = _callback;
	}

	//---------------------
	//終了の処理
	//---------------------
	public void ClickCloseButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		// The confirm sound plays before BackTitle returns to the title menu.
		mSceneTitle.BackTitle();
	}

}
