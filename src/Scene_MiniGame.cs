/*
 * Runs one endless-mode minigame session as a chain of states set through the inherited SetState.
 * OnEnable calls Init, which moves to stage creation; from there the session goes either to the
 * start direction or straight to the end check. The end check reads the player manager's end flag
 * and winner. In single mode a clear advances the saved stage and loops through EndlessNextStage
 * and UpdateStageNum back to stage creation, while a loss saves the best stage and shows the
 * failed result; other modes zoom the camera and show the two-player or online result. Mode and
 * progress are shared through PlayerPrefs keys such as SINGLE_MODE_FLG, CONTINUE_FLG,
 * DEFINE_BATTLE and ENDLESS_RESTART_FLG, and through the static mEndlessFlg and mBossDeathFlg.
 * Menus, results and directions are loaded from Resources on first use and reused afterwards.
 */
using UnityEngine;
using System.Collections;

public class Scene_MiniGame : StateBaseClass
{

	//========================================
	#region 列挙

	// 動作ゲームタイプ
	private enum GAME_TYPE {
		SINGLE = 0,
		MULTI,
		ONLINE,
	};

	#endregion

	//========================================
	#region 定数

	public const string ENDLESS_STAGE_FLG = "ENDLESS_STAGE_FLG";

	/// <summary>
	/// PlayerPrefs key. A value of 1 makes StateCreateObjectEndlessStage skip the start direction
	/// and go straight to the end check; Init and each result state write it back to 0.
	/// </summary>
	public const string ENDLESS_RESTART_FLG = "ENDLESS_RESTART_FLG";

	#endregion


	//========================================
	#region クラス変数

	// ゲーム終了時のオブジェクト
	//パーティ内二人用結果プレハブオブジェクト
	private GameObject 		mMultiResultObjPref = null;
	/// <summary>
	/// Result, menu and direction instances below are each created from their prefab the first time
	/// they are needed, then kept and reused.
	/// </summary>
	private GameObject 		mMultiResultObject = null;
	//通信対戦用結果プレハブオブジェクト
	private GameObject 		mOnlineResultObjPref = null;
	private GameObject 		mOnlineResultObject = null;

	//エンドレス用プレハブオブジェクト
	private ResultEndlessFailedManager 			mResultEndlessFailedObjPref = null;
	private ResultEndlessFailedManager 			mResultEndlessFailedObject = null;

	// シングルメニューオブジェクト
	private PauseMenuManager 			mSingleMenuObjPref = null;
	private PauseMenuManager 			mSingleMenuObject = null;
	// マルチメニューオブジェクト
	private PauseMenuManager 			mMultiMenuObjPref = null;
	private PauseMenuManager 			mMultiMenuObject = null;
	
	// スタートオブジェクト
	private MiniGame_Start 				mStartDirectionPref = null;
	private MiniGame_Start 				mStartDirection = null;

	// スタートオブジェクト
	private GameObject 					startDirObj = null; 

	// エンドレス画面遷移演出オブジェクト
	private EndlessNextStage 			mEndlessNextStage = null;		

	// 3Dオブジェクト管理クラス
	public MiniGame3DObjectManager 		mMiniGame3DObjectManger = null;

	// ゲーム終了時のでフラグ
	private bool mGameEndFlg = false;



	// ポーズボタン
	public tk2dButtonController mPauseBtn;

	//スクショ
	Texture2D mScreenShotTex;

	#endregion


	//========================================
	#region 変更クラス変数

	//エンドレスフラグ
	public static bool mEndlessFlg = false;
	//エンドレスで使う演出用エフェクトの色
	private float[] mEndlessStageNumEffectRate;

	// 倒したフラグ
	private static bool mBossDeathFlg = false; 

	#endregion

	
	//========================================
	#region インスペクタ用クラス変数

	// マルチステージ管理クラス
	public MiniGameStageManager 		mMiniGameStageManager;

	/// <summary>
	/// Deactivated when the multi camera zoom begins.
	/// </summary>
	public GameObject 					mMainScreenObject;

	/// <summary>
	/// Parent of every instantiated menu and result; each is placed at the anchor position plus its
	/// prefab's own position.
	/// </summary>
	[Label("UIアンカー")]
	[SerializeField]
	private Transform 				mUIAnchor;

	[Label("バックフェード")]
	[SerializeField]
	private GameObject 				mBackFade;
	
	// 通信失敗時のダイアログ
	[Label("通信失敗ダイアログ")]
	[SerializeField]
	private GameObject 				mAccessFailedDialog;
	

	#endregion

	private System.DateTime saveTime; 


	//========================================
	#region インスペクタ用クラス変数


	[SerializeField]
	[Header("練習中吹き出し")]
	private tk2dSprite practiceSprite;

	#endregion

	
	//========================================
	#region メンバ関数

	/**
	 * 初期化を行います。
	 */
	public void Init()
	{		
		// Points the global camera at the stage camera before the stage is built.
		SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect( mMiniGameStageManager.GetStageCamera() );

		// BGM停止
		SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );

		//マイニングから生成されたスタートオブジェクトの破壊
		if( mStartDirection != null )
		{
			// Removes the start direction left over from an earlier run of this object.
			Destroy( mStartDirection.gameObject );
		}

		//通信対戦でミニゲームを開いた時にエンドレスの遷移演出を飛ばすための
		SetEndlessStartFlg( false );

		mEndlessFlg = true;
		// Writes the shared single-mode key; the menu choice, the stage creation and the end check
		// in this class all read it later.
		PlayerPrefs.SetInt( "SINGLE_MODE_FLG" ,1 );
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG", 0 ) == 1 )
		{  
			SetState( StateCreateObjectEndlessStage ) ;
		}
		else
		{

			SetState( StateCreateObjectEndlessStage ) ;
		}

		// The flag was written as 0 just above, so the play count is incremented on every Init.
		if( !IsEndlessStartFlg() )
		{
			// プレイ回数増加
			GameSaveData.AddEndlessPlayNum();
		}


		//音楽ON(とりあえずbgm002)
		SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.ONLINE_MAIN );
		mGameEndFlg = false;
		// Per-run flags. mBossDeathFlg is static, so its value from the last clear stays readable
		// through GetBossDeathFlg until this reset.
		mBossDeathFlg = false;

		// Sized to the screen at the moment of Init. A later resolution change keeps this size.
		// The texture of an earlier Init is destroyed first.
		if( mScreenShotTex != null )
		{
			Destroy( mScreenShotTex );
		}
		// ARGB32 with no mipmaps; ScreenShot passes it by ref to ScreenShotManager.Shot.
		mScreenShotTex = new Texture2D( Screen.width, Screen.height, TextureFormat.ARGB32, false );

		// DEFINE_BATTLE 1 shows the online player names and hides the pause button, so
		// ClickMenuButton cannot be reached through it.
		if( PlayerPrefs.GetInt( "DEFINE_BATTLE" ) == 1 )
		{
			SingletonCustom<MiniGameScreenManager>.Instance.ShowOnlinePlayerName( true ); 
			mPauseBtn.gameObject.SetActive( false );
		}else
		{
			mPauseBtn.gameObject.SetActive( true );   
		}


		// 演出スプライトを小さく.
		iTween.Stop( practiceSprite.gameObject );
		// Stopping old tweens first keeps repeated Init calls from stacking loops. The sprite
		// starts at zero scale and, after 0.5 s, grows to 1 over 1 s with an overshoot ease before
		// the idle pulse starts.
		practiceSprite.transform.SetLocalScale( 0,0 );
        iTween.ScaleTo( practiceSprite.gameObject, iTween.Hash("x", 1f, "y",1f, "delay", 0.5f,"time",1f, "easetype",iTween.EaseType.easeOutBack, "oncomplete", "OnCompletePracticeAnim", "oncompletetarget", gameObject ) );

	}



	// 練習演出終了時.
	private void OnCompletePracticeAnim()
	{ 
		// Ping-pongs between the current scale and 1.05 over 2 s each way, until the iTween.Stop
		// in the next Init.
		iTween.ScaleTo( practiceSprite.gameObject, iTween.Hash("x", 1.05f, "y",1.05f, "time",2f, "easetype",iTween.EaseType.easeInOutSine, "looptype",iTween.LoopType.pingPong ) ); 
	}


	/// <summary>
	/// Every enable restarts the session from Init.
	/// </summary>
	void OnEnable()
	{
        Init();
	}


	/**
	 * [状態] 一時停止
	 */
	void StatePause()
	{


	}

	public void ClickMenuButton()
	{
		// Ignores the menu after the end has been detected, since the result states hide the
		// menus.
		if( mGameEndFlg )
		{
			//バグらないように例外処理
			return;
		}

		// Also ignored before the player manager reports that the game has started.
		if( !SingletonCustom<MiniGamePlayerManager>.Instance.GetGameStartFlg() )
		{
			//バグらないように例外処理
			return;
		}

		// A missing key reads as 0, which selects the multi menu.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 )
		{

			if( mSingleMenuObject == null )
			{
				if( mSingleMenuObjPref == null )
				{
					
					// Loaded once and cached, so later openings only instantiate or reactivate.
					mSingleMenuObjPref = ( Resources.Load( "UI/PauseSingleMenuAnchor" ) as GameObject ).GetComponent<PauseMenuManager>();
				}

				// Placed at the anchor position plus the prefab's own offset, then parented so it
				// follows the anchor.
				mSingleMenuObject = Instantiate<PauseMenuManager>( mSingleMenuObjPref, mUIAnchor.transform.position + mSingleMenuObjPref.transform.position, Quaternion.identity );
				mSingleMenuObject.transform.parent = mUIAnchor;
			}
			
			ShowMenuSingle( true );
		}
		else
		{
			if( mMultiMenuObject == null )
			{
				if( mMultiMenuObjPref == null )
				{
		
					// Same lazy load and placement as the single menu, with the multi prefab.
					mMultiMenuObjPref = ( Resources.Load( "UI/PauseMulitiMenuAnchor" ) as GameObject ).GetComponent<PauseMenuManager>();
				}

				mMultiMenuObject = Instantiate<PauseMenuManager>( mMultiMenuObjPref, mUIAnchor.transform.position + mMultiMenuObjPref.transform.position, Quaternion.identity );
				mMultiMenuObject.transform.parent = mUIAnchor;
			}
			
			ShowMenuMulti( true );
		}

		// 一時停止
        StateBaseClass.SetPauseFlg( PAUSE_LEVEL.GAME );
		Debug.Log( "ClickMenuButton" );
	}




	public void ClickScreenShotButton()
	{
        // Pauses the game before the capture, so nothing moves while the shot is taken.
        StateBaseClass.SetPauseFlg( PAUSE_LEVEL.GAME );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		if( mResultEndlessFailedObject != null && mResultEndlessFailedObject.gameObject.activeSelf )
		{
			Debug.Log( "リザルト" );
		}
		StartCoroutine( ScreenShot() );
	}

	IEnumerator ScreenShot()
	{
		// Waits until the frame has finished rendering, so the capture reads a complete screen.
		yield return new WaitForEndOfFrame();
		
		// Shot fills mScreenShotTex and returns the path; the texture keeps the size it was given
		// in Init.
		string path = SingletonCustom<ScreenShotManager>.Instance.Shot( ref mScreenShotTex, "JPG" );

		yield return new WaitForEndOfFrame();

		// The path is handed over and the preview shown one frame after the capture.
		SingletonCustom<ScreenShotManager>.Instance.SetTexturePath( path );
		SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot( true );
	}

	void Update()
	{
		base.Update();
	}




	/** ゲームポーズ処理
	 */
	private IEnumerator _GamePause( float _waitTime )
	{
		// WaitForSeconds uses scaled time, so this delay stretches or stops if Time.timeScale
		// changes.
		yield return new WaitForSeconds( _waitTime );
		// 処理を止める.
		StateBaseClass.SetPauseFlg( PAUSE_LEVEL.GAME );
	}


	//タイトルに戻る
	public void ReturnTitle()
	{
		// Fades out to the title scene.
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );
	}








	//-----------------------------------------------------------
	// [状態] エンドレスープステージ生成

	/**
	 * [状態] 初期化

	 */
	void StateCreateEndlessStage()
	{
		// Hands off to stage creation and sets the inherited mIntervalTime to 1.
		SetState( StateCreateObjectEndlessStage );
		mIntervalTime = 1f;
	}


	/**
	 * [状態] エンドレスープステージ生成
	 */
	void StateCreateObjectEndlessStage()
	{

		// In single mode the shown area number is the stage count plus one, so a stored stage 0
		// displays as 1.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ,0) == 1 )
		{
			mMiniGame3DObjectManger.CreateObjectEndlessStage( true,0,2 );
			SingletonCustom<MiniGameScreenManager>.Instance.SetNowAreaNum( GetEndlessStageNum() + 1 );
		}else
		{ 
			mMiniGame3DObjectManger.CreateObjectEndlessStage( false,5,2 );
		}

 		// The player manager is given the stage camera after the objects are built.
 		SingletonCustom<MiniGamePlayerManager>.Instance.Set3DCamera( mMiniGameStageManager.GetStageCamera() );
		
		// さっとの出現待ち時間を設定.
		SingletonCustom<MiniGamePlayerManager>.Instance.STATE_ERASER_APPER();

		if( !IsEndlessStartFlg() )
		{
			//ミニゲームを自分で起動したときは、ゲーム開始演出を呼ぶ
			if( (PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 0) || (PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0) )
			{
				// 状態をスタート演出に遷移
				SetState( StateEndlessStartDirection );
        		// Setting the flag makes the next stage creation skip the direction and go
        		// straight to the end check.
        		SetEndlessStartFlg( true );//演出終了
			}else if( (PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1) && (PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) )
			{
				//条件を満たした場合は、終了判定に遷移
				SetState( StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false );   // StateCheckEndlessGaemEnd を無条件で呼び出してしまうのを防ぐために false を設定
            	// The saved integer is cast straight to PLAYER_TYPE.
            	SingletonCustom<MiniGamePlayerManager>.Instance.SetNowTurn( (MiniGamePlayerManager.PLAYER_TYPE)PlayerPrefs.GetInt( "SAVE_PLAYER_TURN" ) );
            	SingletonCustom<MiniGamePlayerManager>.Instance.SetGameStartFlg( true );//ゲームスタートするように
			}
		}else
		{
			// ゲーム終了判定へ
			SetState( StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false );   // StateCheckEndlessGaemEnd を無条件で呼び出してしまうのを防ぐために false を設定
		}
		mIntervalTime = 0.8f;
	}


	/**
	 * [状態] スタート演出
	 */
	void StateEndlessStartDirection()
	{
		if( mStartDirection == null )
		{
			if( mStartDirectionPref == null )
			{
				// Loaded once from Resources and cached for later runs.
				mStartDirectionPref = ( Resources.Load( "MiniGameStartDirection" ) as GameObject ).GetComponent<MiniGame_Start>();
			}

			// Placed at this object's position plus the prefab offset and parented to this object.
			mStartDirection = Instantiate<MiniGame_Start>( mStartDirectionPref, transform.position + mStartDirectionPref.transform.position, Quaternion.identity );
			mStartDirection.transform.parent = transform;
		}
		mStartDirection.STATE_START();

		//スタート演出の設定処理
		SetState( StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false );   // StateCheckEndlessGaemEnd を無条件で呼び出してしまうのを防ぐために false を設定
		mIntervalTime = mStartDirection.GetDirectionTime();
		mIntervalTime = 1f;
	}

	void StateCheckEndlessGaemEndInit()
	{
		// CONTINUE_FLG is cleared after use, so a later stage creation no longer sees a continue.
		SingletonCustom<MiniGamePlayerManager>.Instance.SetGameStartFlg( true );
		if( (PlayerPrefs.GetInt( "CONTINUE_FLG") == 1) && (PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) )
		{
			// 画面遷移チェック用に値を変更
			PlayerPrefs.SetInt("CONTINUE_FLG",0 ); 
		}
	}



	//終了判定と演出を同時に行う
	void StateCheckEndlessGaemEnd()
	{

		//ゲーム開始
		if( mStateTime > 1f )
		{
			// Re-asserts the start flag every frame once the state has run for more than 1 s.
			SingletonCustom<MiniGamePlayerManager>.Instance.SetGameStartFlg( true );
		}
		//ゲーム終了判定
		if( SingletonCustom<MiniGamePlayerManager>.Instance.GetGameEndFlg() )
		{
			// 終了処理を遅らせるため.
			mIntervalTime = 0.5f;
			// Setting this blocks ClickMenuButton from here on; it is cleared again in
			// EndlessNextStageInit.
			mGameEndFlg = true;
			//シングルモード
			if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 )
			{
				//勝利プレイヤーが1体めの場合はクリア演出
				if( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() == MiniGamePlayerManager.PLAYER_TYPE.PLAYER_1 )
				{
					// 終了処理を遅らせるため.
					mIntervalTime = 1f;
					mGameEndFlg = true;
					
					// Outside round-1 mode a clear advances the saved stage count by one.
					if( !GameSaveData.IsRound1Mode() )
					{
						GameSaveData.SaveEndlessNowData( GameSaveData.LoadEndlessNowData() + 1 );

						//5ステージごとにボスを倒したフラグを立てる
						if( GameSaveData.LoadEndlessNowData() % 5 == 0 )
						{
                            mBossDeathFlg = true;
							SingletonCustom<MiniGamePlayerManager>.Instance.AddEraserStock( MiniGamePlayerManager.PLAYER_TYPE.PLAYER_1, 1 );
						}

						//エンドレスモードのNowステージがクリアステージより高ければ保存
						if( GameSaveData.LoadEndlessNowData() > OnlineUserData.GetAchieveInt( OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA ) )
						{
							OnlineUserData.SetAchieveInt( OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA, GameSaveData.LoadEndlessNowData() );
						}

						
						// けしポイント獲得
						GameSaveData.AddEraserPoint( 10 );

						GameSaveData.OpenEraser( mMiniGameStageManager.GetEnemyEraserNo(),GameSaveData.ERASER_COLOR_TYPE.NORMAL );
					}
					else
					{
						//一週目の時
						GameSaveData.SetRound1NowScore( GameSaveData.GetRound1NowScore() + 1 );
					}

					//エリアクリア数増加
					PlayerPrefs.SetInt( "AREA_CLEAR_NUM", PlayerPrefs.GetInt( "AREA_CLEAR_NUM", 0 ) + 1 );
					
					PlayerPrefs.Save();

					// Goes to the clear result once the clear has been recorded.
					SetState( StateResultEndlessClearInit, StateResultEndlessClear, false );
				}
				else //1P以外が決着をつけたら、終了演出
				if( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() == MiniGamePlayerManager.PLAYER_TYPE.PLAYER_2 )
				{
					// 終了処理を遅らせるため.
					mIntervalTime = 1f;
					mGameEndFlg = true;
					
					SetState( StateResultEndlessFailedInit, StateResultEndlessFailed, false );
				}
			}
			else
			{
				//対戦カメラズーム演出
				SetState( StateMultiCameraZoomInit, StateMultiCameraZoom, false );
			}
		}
	}


//-----------------------------------------------------------
// [状態] リザルト (エンドレス用)

	/**
	 * [状態] リザルト (エンドレス用) 初期化
	 */
	void StateResultEndlessClearInit()
	{
		// Hides whichever pause menu belongs to the mode, then removes all stage objects before
		// the next stage is built.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 )
		{
			ShowMenuSingle( false );
		}
		else
		{
			ShowMenuMulti( false );
		}

		mMiniGame3DObjectManger.AllDeleteObject();
	}


	/**
	 * [状態] リザルト (エンドレス用)
	 */
	void StateResultEndlessClear()
	{
		// Proceeds only when no pause menu is active; if neither was ever created, both checks
		// read false.
		if( !IsShowMenuSingle() && !IsShowMenuMulti() )
		{
			
				Debug.Log( "StateResultClearInit" );
				// 状態を次のステージ更新演出に遷移.
				SetState( EndlessNextStageInit, this.EndlessNextStage, false );
		}
	}
		

	//エンドレス用次ステージ準備
	public void EndlessNextStageInit()
	{
		// Clears the end flag so the menu works again, and shows the stage count plus one as the
		// area number.
		mGameEndFlg = false;
		SingletonCustom<MiniGameScreenManager>.Instance.SetNowAreaNum( GetEndlessStageNum() + 1 );
	}



	//エンドレスの演出
	public void EndlessNextStage()
	{
		if( mEndlessNextStage == null )
		{
			 
			// Placed at this object's position with no prefab offset, unlike the UI objects.
			mEndlessNextStage = Instantiate<EndlessNextStage>((Resources.Load( "Direction/EndlessNextStage" ) as GameObject).GetComponent<EndlessNextStage>(),transform.position,Quaternion.identity);
			mEndlessNextStage.transform.parent = transform; 
		}

		if( !GameSaveData.IsRound1Mode() )
		{
			// The area index is (stage - 1) / 5 modulo Define.AREA_NUM, and the shown number is
			// stage + 1. For example, stage 10 gives 9 / 5 = 1 and shows 11; C# division truncates
			// toward zero, so stage 0 gives area 0.
			mEndlessNextStage.START_DIRECTION( (GameSaveData.LoadEndlessNowData() -1 ) /5 % Define.AREA_NUM,GameSaveData.LoadEndlessNowData() + 1 );
			if( GetEndlessAreaNum() != (GameSaveData.LoadEndlessNowData() - 1 ) /5 % Define.AREA_NUM )
			{
				SetState( UpdateStageNum, true );
			}else
			{
				SetState( UpdateStageNum, true );
			}

		}else
		{
			// Same formula with the round-1 score in place of the saved stage.
			mEndlessNextStage.START_DIRECTION( (GameSaveData.GetRound1NowScore() - 1 )/5 % Define.AREA_NUM, GameSaveData.GetRound1NowScore() + 1 );

			if( GetEndlessAreaNum() != (GameSaveData.GetRound1NowScore() -1  )/5 % Define.AREA_NUM )
			{
				SetState( UpdateStageNum, true );
			}else
			{
				SetState( UpdateStageNum, true );
			}

		}

	}


		public void ReloadMainGame()
		{
			// Reloads the main scene with a fade out.
			SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
		}
		
		//-----------------------------------------------------------
		// [状態] リザルト

		/**
	 		* [状態] リザルト (エンドレス用) 初期化
	 		*/
		void StateResultEndlessFailedInit()
		{
			// シングル用メニューボタンを表示させない.
			ShowMenuSingle( false );
			// ワード消滅演出を表示.
			SingletonCustom<MiniGameScreenManager>.Instance.HideWord();
		}


		/**
	 		* [状態] リザルト (エンドレス用)
	 		*/
		void StateResultEndlessFailed()
		{
			// Waits until the single menu is closed. In round-1 mode no result is created, but the
			// flag reset, pause, chime and BGM stop still run.
			if( !IsShowMenuSingle() )
			{
					if( !GameSaveData.IsRound1Mode() )
					{
						//エンドレスリザルトをプレハブで生成
						if( mResultEndlessFailedObject == null )
						{
							if( mResultEndlessFailedObjPref == null )
							{
								mResultEndlessFailedObjPref = ( Resources.Load( "UI/ResultEndlessFailedAnchor" ) as GameObject ).GetComponent<ResultEndlessFailedManager>();
							}

							// Instantiated at the anchor plus the prefab offset and kept for later
							// failures.
							mResultEndlessFailedObject = Instantiate<ResultEndlessFailedManager>( mResultEndlessFailedObjPref, mUIAnchor.transform.position + mResultEndlessFailedObjPref.transform.position, Quaternion.identity );
							mResultEndlessFailedObject.transform.parent = mUIAnchor;
						}

						// エンドレスの到達ステージ数セーブ
						if( GameSaveData.LoadEndlessNowData() > GameSaveData.LoadEndlessClearData() )
						{                                     
							// The best stage only grows: a current 12 against a best of 9 saves
							// 12; otherwise the best is left as it is.
							GameSaveData.SaveEndlessClearData( GameSaveData.LoadEndlessNowData() );
						}
						else
						{
						}
						// エンドレストロフィー達成数確認
						GameSaveData.CheckTorophyEndlessClearNum( GameSaveData.LoadEndlessClearData() );  
						// 表示させる.
						mResultEndlessFailedObject.gameObject.SetActive( true );
					}
					else
					{
					}
				

				// エンドレスの開始フラグを削除.
				SetEndlessStartFlg( false );

				// 状態を一旦一時停止状態に.
				SetState( StatePause, true );
               

				// SE
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SCHOOL_CHIME );
                //BGM止める
                SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.ONLINE_MAIN );
			}
		}



		//-----------------------------------------------------------
		// [状態] マルチー
	
		/**
	 		* [状態] マルチ用カメラズーム
	 		*/
		void StateMultiCameraZoomInit()
		{
			// 遷移演出準備.
			ShowMenuMulti( false );

			// メイン画面用、カメラ無効化
			mMainScreenObject.gameObject.SetActive( false );

			// Eraser number 17 puts the camera target 3 units above the winner's eraser; any other
			// puts it 1.5 units above.
			if( PuckStatusManager.GetMultiUseEraserNo( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() )) == 17 )
			{
				CalcManager.mCalcVector3 = new Vector3( SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.x, SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.y +3f, SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.z ); 
		
			}else
			{
				CalcManager.mCalcVector3 = new Vector3( SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.x, SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.y +1.5f, SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.z ); 
			}
			// Moves the stage camera to the target over 1 s.
			iTween.MoveTo( mMiniGameStageManager.GetStageCamera().gameObject, 
				iTween.Hash(
					"x", CalcManager.mCalcVector3.x, 
					"y", CalcManager.mCalcVector3.y, 
					"z", CalcManager.mCalcVector3.z, 
					"time", 1.0f
					)			
			);

			// After a 1.5 s delay, pushes the camera to the winner's z plus 1 over 0.5 s.
			// StateMultiCameraZoom moves on at 1.5 s of state time, while this move runs on until
			// 2 s.
			iTween.MoveTo( mMiniGameStageManager.GetStageCamera().gameObject, 
				iTween.Hash(
					"z", SingletonCustom<MiniGamePlayerManager>.Instance.GetEraser( (int)( SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() ) ).transform.position.z + 1f, 
					"delay", 1.5f, 
					"time", 0.5f
					)
				);
			

		}


		/**
	 		* [状態] マルチ用カメラズーム
	 		*/
		void StateMultiCameraZoom()
		{
			// カメラ移動完了.
			if( mStateTime >= 1.5f )
			{

				// DEFINE_BATTLE 0, or a missing key, selects the local two-player result; both
				// results share StateMultiResultInit.
				if( PlayerPrefs.GetInt( "DEFINE_BATTLE", 0 ) == 0 )
				{
					// 状態をリザルトに遷移.
					SetState( StateMultiResultInit, StateMultiResult, false );
				}else
				{
					// 状態をオンラインリザルトに遷移.
					SetState( StateMultiResultInit, StateOnlineResult, false );
				}
			}
		}

		/**
	 		* [状態] マルチ用リザルト
	 		*/
		void StateMultiResultInit()
		{
			// メニューボタンを表示させない.
			ShowMenuMulti( false );
		}


		/**
	 		* [状態] マルチ用リザルト
	 		*/
		void StateMultiResult()
		{
			// メニューボタンが非アクティブになったら.
			if( !IsShowMenuMulti() )
			{
				
				Debug.Log( "winPlayer : " + SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() );
				Debug.Log( "winPlayer : " + (int)SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() );
				// リザルトの生成.
				if( mMultiResultObject == null )
				{
					if( mMultiResultObjPref == null )
					{
						// Loaded once from Resources and kept for later results.
						mMultiResultObjPref = Resources.Load( "UI/MultiResultAnchor" ) as GameObject;
					}

					// Placed at the anchor plus the prefab offset and parented to the anchor.
					mMultiResultObject = Instantiate<GameObject>( mMultiResultObjPref, mUIAnchor.transform.position + mMultiResultObjPref.transform.position, Quaternion.identity );
					mMultiResultObject.transform.parent = mUIAnchor;
				}

				// 勝利したキャラを表示.
				mMultiResultObject.transform.Find( "ClearBack" ).Find( "PlayerWin" ).gameObject.GetComponent<tk2dSprite>().SetSprite( "text_win_" + (int)SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() );

				// 操作オブジェクトを表示.
				mMultiResultObject.SetActive( true );

				// エンドレスの開始フラグを削除.
				SetEndlessStartFlg( false );

				// 状態を一旦一時停止に遷移.
				SetState( StatePause, true );
				// The clear sound plays here whichever player won.
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_CLEAR );
			}
		}


		/**
	 		* [状態] 対戦用リザルト
	 		*/
		void StateOnlineResult()
		{
			// メニューボタンが非アクティブになったら.
			if( !IsShowMenuMulti() )
			{
				// リザルトの生成.
				if( mOnlineResultObject == null )
				{
					if( mOnlineResultObjPref == null )
					{
						// Lazy load and placement match the two-player result, with the online
						// prefab.
						mOnlineResultObjPref = Resources.Load( "UI/OnlineResultAnchor" ) as GameObject;
					}

					mOnlineResultObject = Instantiate<GameObject>( mOnlineResultObjPref, mUIAnchor.transform.position + mOnlineResultObjPref.transform.position, Quaternion.identity );
					mOnlineResultObject.transform.parent = mUIAnchor;
				}

				// 勝利したキャラを表示.
				mOnlineResultObject.transform.Find( "Back" ).Find( "ResultTex" ).gameObject.GetComponent<tk2dSprite>().SetSprite( "result_" + (int)SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() );

				// 操作オブジェクトを表示.
				mOnlineResultObject.SetActive( true );

				// エンドレスの開始フラグを削除.
				SetEndlessStartFlg( false );

				// 状態を一旦一時停止に遷移.
				SetState( StatePause, true );
				// Winner index 0 plays the clear sound; any other index plays the lose sound.
				if( (int)SingletonCustom<MiniGamePlayerManager>.Instance.GetWinPlayer() == 0 )
				{
					SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_CLEAR );
				}else
				{
					SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.MULTI_LOSE );

				}
			}
		}


		//-----------------------------------------------------------
		// [状態] ステージ更新

		/**
		 * エンドレス用ステージ番号更新
		 */
		public void UpdateStageNum()
		{
			// プレイヤー情報リセット初期化.
			SingletonCustom<MiniGamePlayerManager>.Instance.ResetEraserManager();

			// ステージ生成状態に遷移.
			SetState( StateCreateObjectEndlessStage );
			// Resets the players before the next stage is built and sets mIntervalTime to 2.
			mIntervalTime = 2f;
		}


		//-----------------------------------------------------------
		// 共通変数

	

		/**
		 * 現在のエンドレスエリア番号取得
		 */
		public static int GetEndlessAreaNum()
		{
		    if( !GameSaveData.IsRound1Mode() )
		    {
			    // The area is stage / 5 modulo AREA_NUM. Stage 12 gives 2; unlike EndlessNextStage
			    // there is no -1, so stages 5 through 9 give area 1.
			    return GameSaveData.LoadEndlessNowData() / 5 % Define.AREA_NUM;
            }
            else
            {
                // Round-1 mode uses the same formula with its own score.
                return GameSaveData.GetRound1NowScore() / 5 % Define.AREA_NUM;
            }
		}


		/**
		 * 現在のエンドレスステージ番号取得
		 */
		public static int GetEndlessStageNum()
		{
		    if( !GameSaveData.IsRound1Mode() )
		    {
			    // Returns the raw count, so callers add one for display.
			    return GameSaveData.LoadEndlessNowData();
            }
            else
            {
                return GameSaveData.GetRound1NowScore();
            }
		}


		/**
		 * エンドレスの最中かどうかを判定.
		 */
		public bool IsEndlessStartFlg()
		{
			 
			// A missing key reads as 0, which counts as not started.
			return PlayerPrefs.GetInt( ENDLESS_RESTART_FLG, 0 ) == 1;  
		}

		/**
		 * エンドレス開始フラグを設定
		 */
		public static void SetEndlessStartFlg( bool _flg )
		{
			if( _flg )
			{
				PlayerPrefs.SetInt( ENDLESS_RESTART_FLG, 1 );
			}
			else
			{
				PlayerPrefs.SetInt( ENDLESS_RESTART_FLG, 0 );
			}
			// Saved at once, so the value persists even if the app quits before the next automatic
			// save.
			PlayerPrefs.Save();
		}


		/**
		 * ボス撃破状態を取得確認を取得
		 */
		public static bool GetBossDeathFlg()
		{
			// Static, so other classes can read the flag set by the last boss clear.
			return mBossDeathFlg;
		}


		/**
		 * ボス撃破状態を更新
		 */
		public static void SetBossDeathFlg( bool _flg )
		{
			// Static setter, so any code can change the flag without an instance.
			mBossDeathFlg = _flg;
		}

		/**
		 * 通信対戦かどうかを確認
		 */
		public static bool IsOnlineBattle()
		{
			// A missing SINGLE_MODE_FLG reads as 0, which counts as not single mode.
			return PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 && PlayerPrefs.GetInt( "DEFINE_BATTLE", 0) == 1;
		}


		/**
		 * メニューボタン表示設定
		 */
		private void ShowMenuSingle( bool _flg )
		{
			// Does nothing until the single menu has been created by ClickMenuButton.
			if( mSingleMenuObject != null )
			{
				mSingleMenuObject.gameObject.SetActive( _flg );
			}
		}

		
		/**
		 * メニューボタン表示設定
		 */
		private void ShowMenuMulti( bool _flg )
		{
			// Does nothing until the multi menu has been created.
			if( mMultiMenuObject != null )
			{
				mMultiMenuObject.gameObject.SetActive( _flg );
			}
		}


	
		/**
		 * メニューボタンが表示しているかどうか
		 */
		private bool IsShowMenuSingle()
		{
			// A menu that was never created counts as hidden.
			if( mSingleMenuObject == null ) return false;
			return mSingleMenuObject.gameObject.activeSelf;
		}


		/**
		 * メニューボタンが表示しているかどうか
		 */
		private bool IsShowMenuMulti()
		{
			// A menu that was never created counts as hidden.
			if( mMultiMenuObject == null ) return false;
			return mMultiMenuObject.gameObject.activeSelf;
		}

		#endregion
}
