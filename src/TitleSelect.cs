/*
 * Runs the title menu. On enable it hides the logos, starts the logo entrance and balloon pulse
 * coroutines, sets title music from the audio flag, and makes a server check until one succeeds,
 * showing a server dialog for some results. Network-bound buttons pass a chain of guards and a
 * one-second click cooldown, which Update counts down. Battle and tournament presses first play
 * the VS gradient shine and route from its callback. Routing sets Scene_Title's window type and
 * flags and TitleBattleConnect statics, then starts the scene's fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Title menu state. Its public Click methods are button entry points, and Resume re-applies the
/// music choice when the state is resumed.
/// </summary>
public class TitleSelect : StateBaseClass
{
		[SerializeField,Header("Scene_Title.cs")]
	private Scene_Title				mSceneTitle;
		[SerializeField,Header("タイトルロゴ_A")]
	private tk2dSprite				mTitleLogo_a;
		[SerializeField,Header("タイトルロゴ_B")]
	private tk2dSprite				mTitleLogo_b;
		[SerializeField,Header("吹き出し画像")]
	private tk2dSprite				mSpeechBallon;
		[SerializeField,Header("吹き出し画像")]
	private tk2dSprite				mCheckBallon;
		[SerializeField,Header("炎のエフェクト")]
	private ParticleSystem			mFireParticle;
		[SerializeField,Header("フェードロゴ画像")]
	private tk2dSprite				mFadeLogo;
		[SerializeField,Header("フラッシュの画像")]
	private tk2dSprite				mFlashColorFilter;
		[SerializeField,Header("机のV画像")]
	private MeshRenderer[]			mDesk_V_Array;
		[SerializeField,Header("机のS画像")]
	private MeshRenderer[]			mDesk_S_Array;

		[SerializeField, Header("通信状態ダイアログ")]
	private NoAccessDialog			mNoAccessDialog;

		[SerializeField, Header("ダイアログ関係")]
	private OpenDialogList			dialogList;

	/// <summary>
	/// Remaining cooldown in seconds. A click that passes the guards sets it to clickIntervalMax,
	/// and Update lowers it each frame, so with the default 1.0 a second press within one second is
	/// ignored.
	/// </summary>
	private float					clickInterval		= 0.0f;		//クリック間隔

	private float					clickIntervalMax	= 1.0f;		//クリック間隔MAXタイム

	/// <summary>
	/// Set only when the server answers with something other than FALSE, OLD_VERSION or
	/// SERVER_STOP. Later enables then skip the call, while failures leave it false so the check
	/// repeats on the next OnEnable.
	/// </summary>
	private bool					accessCheck			= false;

	/// <summary>
	/// Page opened by the promotion button.
	/// </summary>
	private string					Android_WebURL = "http://promo.example/Promotional/promo_android";

	private string					iOS_WebURL = "http://promo.example/Promotional/promo_ios";

	//---------------------
	//初期化
	//---------------------
	private void OnEnable()
	{
		//タイトルアニメーション
		mTitleLogo_a.gameObject.SetActive( false );
		mTitleLogo_b.gameObject.SetActive( false );
		mFadeLogo.gameObject.SetActive( false );

		//ロゴアニメーション
		StartCoroutine( StartLogoAnimation() );

		//吹き出しアニメエーション
		StartCoroutine( BallonAnimation() );

		// Music follows the GetSeFlg flag: both branches first stop playback with MAX_NUM, and
		// only when the flag is on is the title track restarted looping.
		if( AudioManager.Instance.GetSeFlg() == false )
		{
			AudioManager.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		}
		else
		{
			AudioManager.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
			AudioManager.Instance.BgmPlay( AudioManager.BGM_INDEX.TITLE, true );
		}

		if( accessCheck == false )
		{
			// The result callback sorts the answer. FALSE only logs, OLD_VERSION and SERVER_STOP
			// show a version or error dialog and leave accessCheck false, and anything else marks
			// the check done, with SERVER_INFO also showing the server's message.
			NiftyNetwork.Instance.CallServer(( _data ) =>
			{
				if( _data.result == NiftyNetwork.RESULT.FALSE )
				{
					Debug.Log( "通信失敗" );
				}
				else if( _data.result == NiftyNetwork.RESULT.OLD_VERSION )
				{
					Debug.Log( "バージョンが古い" );
					dialogList.serverDialog.Show( OnlineServerDialog.DIALOG_TYPE.SERVER_VERSION, string.Empty );
				}
				else if( _data.result == NiftyNetwork.RESULT.SERVER_STOP )
				{
					dialogList.serverDialog.Show( OnlineServerDialog.DIALOG_TYPE.SERVER_ERROR, _data.serverData.message );
					Debug.Log( "ログインさせたくない" );
				}
				else
				{
					accessCheck = true;
					if( _data.result == NiftyNetwork.RESULT.SERVER_INFO )
					{
						dialogList.serverDialog.Show( OnlineServerDialog.DIALOG_TYPE.SERVER_MESSAGE, _data.serverData.message );
						Debug.Log( "メッセージを表示" );
					}
					else
					{
						Debug.Log( "通信成功" );
					}
				}
			});
		}
	}

	//---------------------
	//再開時
	//---------------------
	public override void Resume()
	{
		// Same music rule as OnEnable, so a sound toggle made in TitleSetting holds when this
		// state resumes.
		if( AudioManager.Instance.GetSeFlg() == false )
		{
			AudioManager.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		}
		else
		{
			AudioManager.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
			AudioManager.Instance.BgmPlay( AudioManager.BGM_INDEX.TITLE, true );
		}
	}

	//---------------------
	//更新
	//---------------------
	private void Update()
	{
		//クリック間隔維持
		if( clickInterval > 0 )
		{
			// Counts down to zero or slightly below; the guards test > 0, so any non-positive
			// remainder counts as ready.
			clickInterval -= Time.deltaTime;
		}
	}

	//---------------------
	//吹き出しアニメーション(Coroutine)
	//---------------------
	private IEnumerator BallonAnimation()
	{
		//吹き出しをふくらませながら、動かす
		iTween.ScaleTo( mSpeechBallon.gameObject, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.X, 1.1f, iTween.PARAM_LIST.Y, 1.1f, iTween.PARAM_LIST.TIME, 1.0f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine, iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong ) );
		// Both balloons grow to 1.1x local scale and back over one second each way, repeating
		// through pingPong.
		iTween.ScaleTo( mCheckBallon.gameObject, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.X, 1.1f, iTween.PARAM_LIST.Y, 1.1f, iTween.PARAM_LIST.TIME, 1.0f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine, iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong ) );

		// The tweens run on their own; this single yield only makes the method usable with
		// StartCoroutine.
		yield return null;
	}

	//---------------------
	//タイトルロゴアニメーション(Coroutine)
	//---------------------
	private IEnumerator StartLogoAnimation()
	{
		//一応アニメーションを消去
		Destroy( mTitleLogo_a.gameObject.GetComponent<iTween>() );
		// Removing leftover iTween components stops tweens from a previous enable from fighting
		// the reset below.
		Destroy( mTitleLogo_b.gameObject.GetComponent<iTween>() );
		Destroy( mFadeLogo.gameObject.GetComponent<iTween>() );

		//ロゴの状態を初期化
		mTitleLogo_a.transform.SetLocalPositionX( -1000.0f );
		// Reset pose: logo A at local x -1000 off to the side, logo B at triple scale and
		// invisible, and the fade logo and flash filter transparent.
		mTitleLogo_b.transform.SetLocalScale( 3.0f, 3.0f, 3.0f );
		mTitleLogo_b.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		mFadeLogo.transform.SetLocalScale( 1.0f, 1.0f, 1.0f );
		mFadeLogo.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		mFlashColorFilter.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

		//0.5秒待機
		yield return new WaitForSeconds( 0.5f );

		//ロゴがアニメーションに合わせて入ってくる。
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.ERASER_FLIP, false );
		// Logo A slides to local x -3 over 0.5 s with an overshooting ease; the 0.6 s wait lets it
		// settle before logo B appears.
		mTitleLogo_a.gameObject.SetActive( true );
		iTween.MoveTo( mTitleLogo_a.gameObject, iTween.Hash( "x", -3, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack ) );

		//0.6秒待機
		yield return new WaitForSeconds( 0.6f );

		//ロゴが現れる。
		mTitleLogo_b.gameObject.SetActive( true );

		//0.2秒でロゴの大きさが戻りながら、フェードしながら現れる。
		iTween.ScaleTo( mTitleLogo_b.gameObject, iTween.Hash( "x", 1, "y", 1, "z", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		// ValueTo tweens a number from 0 to 1 and calls UpdateLogoAlphaColor by name on this
		// object as it changes. This fades logo B in while it shrinks from 3x to 1x over the same
		// 0.2 s.
		iTween.ValueTo( this.gameObject, iTween.Hash( "from", 0.0f, "to", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLogoAlphaColor" ) );

		//0.21秒待機
		yield return new WaitForSeconds( 0.21f );

		//フラッシュする
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.APPEAR_RESULT, false );
		// Flash: the white filter starts at 0.8 alpha and fades to 0 over 0.5 s through
		// UpdateFlashColorFilterAlphaColor.
		iTween.ValueTo( this.gameObject, iTween.Hash( "from", 0.8f, "to", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateFlashColorFilterAlphaColor" ) );

		//ロゴが広がりながら消えていく
		mFadeLogo.gameObject.SetActive( true );
		// The fade logo starts fully opaque, then grows to 1.3x while its alpha falls from 1 to 0,
		// both over 0.5 s, leaving an expanding afterimage.
		mFadeLogo.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		iTween.ScaleTo( mFadeLogo.gameObject, iTween.Hash( "x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		iTween.ValueTo( this.gameObject, iTween.Hash( "from", 1.0f, "to", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateFadeLogoAlphaColor" ) );

		//怒り炎のエフェクト
		mFireParticle.gameObject.transform.SetLocalScale( 0.0f, 0.0f, 0.0f );
		// The fire starts at zero scale, so it grows to full size over 0.5 s instead of popping
		// in.
		mFireParticle.gameObject.SetActive( true );
		mFireParticle.Play();
		iTween.ScaleTo( mFireParticle.gameObject, iTween.Hash( "x", 1, "y", 1, "z", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear ) );

		// All remaining motion is driven by tweens; the coroutine ends here.
		yield return null;
	}

	//---------------------
	//B画像の色の更新
	//---------------------
	private void UpdateLogoAlphaColor( float _value )
	{
		// Only alpha changes; the tint stays white.
		mTitleLogo_b.color = new Color( 1.0f, 1.0f, 1.0f, _value );
	}

	//---------------------
	//フラッシュフィルター色の更新
	//---------------------
	private void UpdateFlashColorFilterAlphaColor( float _value )
	{
		// Alpha callback for the flash tween, from 0.8 down to 0.
		mFlashColorFilter.color = new Color( 1.0f, 1.0f, 1.0f, _value );
	}

	//---------------------
	//消えていくロゴの更新
	//---------------------
	private void UpdateFadeLogoAlphaColor( float _value )
	{
		// Alpha callback for the expanding fade logo, from 1 down to 0.
		mFadeLogo.color = new Color( 1.0f, 1.0f, 1.0f, _value );
	}

	//---------------------
	//VSの画像にシェーダーを行う(Coroutine)
	//---------------------
	private IEnumerator VSShining( System.Action _callback )
	{
		//初期化
		for( int i = 0, num = mDesk_V_Array.Length; i < num; ++i )
		{
			// Every V and S material starts at gradation 0 before the tween below drives it from 1
			// to 5.
			mDesk_V_Array[i].GetComponent<MeshRenderer>().material.SetFloat( "_Gradation", 0.0f );
		}

		//初期化
		for( int i = 0, num = mDesk_S_Array.Length; i < num; ++i )
		{
			mDesk_S_Array[i].GetComponent<MeshRenderer>().material.SetFloat( "_Gradation", 0.0f );
		}

		//グラデーションシェーダーを行う
		iTween.ValueTo( this.gameObject, iTween.Hash( "from", 1.0f, "to", 5.0f, "time", 0.5f, "onupdate", "UpdateVSTextGradation", "easetype", iTween.EaseType.easeInQuint ) );

		//0.3秒待つ
		yield return new WaitForSeconds( 0.3f );

		// The callback fires after 0.3 s, before the 0.5 s gradient tween has finished, so the
		// screen transition begins while the shine is still running.
		_callback();
	}

	//---------------------
	//グラデーションの角度を更新
	//---------------------
	private void UpdateVSTextGradation( float _value )
	{
		for( int i = 0, num = mDesk_V_Array.Length; i < num; ++i )
		{
			// Called by the tween with a value between 1 and 5 on an ease-in-quint curve, so most
			// of the rise comes near the end; the same value goes to every V and S material.
			mDesk_V_Array[i].GetComponent<MeshRenderer>().material.SetFloat( "_Gradation", _value );
		}

		for( int i = 0, num = mDesk_S_Array.Length; i < num; ++i )
		{
			mDesk_S_Array[i].GetComponent<MeshRenderer>().material.SetFloat( "_Gradation", _value );
		}
	}

	//---------------------
	//バトルボタンを押した時の処理
	//---------------------
	public void ClickBattleButton()
	{
		// Guards run in order: an ongoing network access, a running fade, the no-access dialog
		// being open, no connectivity (which opens that dialog), and then the cooldown. Only a
		// press that passes them all restarts the cooldown.
		if( NiftyNetwork.Instance.GetAccessFlg() == true )
		{
			return;
		}

		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}

		//インターネットが接続していない時の処理
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			mNoAccessDialog.Show();
			return;
		}


		//連打防止
		if( clickInterval > 0 )
		{
			return;
		}

		//クリック間隔制御
		clickInterval = clickIntervalMax;

		// The route is chosen only after the shine. With no saved profile or an empty name, the
		// player goes to profile setup. Otherwise, when GetStartHelp is true, the help screen
		// comes first and the steps below run from its callback.
		StartCoroutine( VSShining( () =>
							{
								//プロファィール設定してない、します。
								if( GameSaveData.GetProfileSetting() == false || GameSaveData.GetUserData_Name( GameSaveData.UserType.My ) == string.Empty )
								{
									// ClickProfileButton has its own fade and dialog guards, so
									// this redirect can still be ignored.
									ClickProfileButton();
									return;
								}



								if( GameSaveData.GetStartHelp() == true )
								{
									mSceneTitle.NextHelp( () =>
									{
										//MSポーツアプリがあれば停止
										if ( SingletonCustom<MsportsManager>.Instance != null )
										{
											SingletonCustom<MsportsManager>.Instance.Delete();
										}
										//バトルボタンを押すと、接続ウィンドウ開き、ネットワークの参加への処理に入る
										TitleBattleConnect.matchKind = TitleBattleConnect.MATCH_KIND.QUICK;
										// _WindowType tells Scene_Title which window to open at
										// fade-in, so it is set before FadeOn starts.
										mSceneTitle._WindowType = Scene_Title.WindowType.CONNECT;
										mSceneTitle.PrevMultiPlay = false;
										//フェード処理
										StartCoroutine( mSceneTitle.FadeOn() );
										
										mSceneTitle.PrevBattle = true;
									} );

								}
								else
								{
									//MSポーツアプリがあれば停止
									if ( SingletonCustom<MsportsManager>.Instance != null )
									{
										SingletonCustom<MsportsManager>.Instance.Delete();
									}
									//バトルボタンを押すと、接続ウィンドウ開き、ネットワークの参加への処理に入る
									TitleBattleConnect.matchKind = TitleBattleConnect.MATCH_KIND.QUICK;
									mSceneTitle._WindowType = Scene_Title.WindowType.CONNECT;
									mSceneTitle.PrevMultiPlay = false;
									//フェード処理
									StartCoroutine( mSceneTitle.FadeOn() );
									
									mSceneTitle.PrevBattle = true;
								}
							}

		));

		// The click sound plays at once, before the shine callback decides the route.
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//トーナメントボタンを押した時の処理
	//---------------------
	public void ClickTournamentButton()
	{
		// Same guard chain, cooldown and shine as the battle button.
		if( NiftyNetwork.Instance.GetAccessFlg() == true )
		{
			return;
		}
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}

		//インターネットが接続していない時の処理
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			mNoAccessDialog.Show();
			return;
		}


		//連打防止
		if( clickInterval > 0 )
		{
			return;
		}

		//クリック間隔制御
		clickInterval = clickIntervalMax;

		StartCoroutine( VSShining( () =>
							{
								//プロファィール設定してない、します。
								if( GameSaveData.GetProfileSetting() == false || GameSaveData.GetUserData_Name( GameSaveData.UserType.My ) == string.Empty )
								{
									// Unlike the battle path, this redirect also clears
									// PrevMultiPlay and raises MsopProfileFlg.
									ClickProfileButton();
									mSceneTitle.PrevMultiPlay = false;
									mSceneTitle.MsopProfileFlg = true;
									return;
								}
								// MsportsManager is stopped here and restarted 0.9 s later by
								// _MspoInit, a coroutine started by name with that delay as its
								// argument.
								SingletonCustom<MsportsManager>.Instance.Delete();

								mSceneTitle.PrevMultiPlay = false;
								StartCoroutine( "_MspoInit", 0.9f );
							}
		));

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	///----------------------
	//デバック用バトルボタンを押した時の処理
	//---------------------
	public void DebugBattleButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}

		// Only the fade guard applies; this goes straight to a friend match with a fixed room
		// password through NextConnect.
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		TitleBattleConnect.ROOM_PASSWORD = "いういう";
		TitleBattleConnect.matchKind = TitleBattleConnect.MATCH_KIND.FRIEND;

		//バトルボタンを押すと、接続シーンに移動
		mSceneTitle.NextConnect();
	}

	
	/// <summary>
	/// Waits the given seconds, then calls Init on MsportsManager.
	/// </summary>
	private IEnumerator _MspoInit(float _time)
	{
		yield return new WaitForSeconds(_time);
		SingletonCustom<MsportsManager>.Instance.Init();

	}
	//---------------------
	//プロファイルボタンを押した時の処理
	//---------------------
	public void ClickProfileButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}

		//フェードイン時プロファイルウィンドウ開く
		mSceneTitle._WindowType = Scene_Title.WindowType.PROFILE;
		StartCoroutine( mSceneTitle.FadeOn() );
		//MSポーツアプリ停止
		SingletonCustom<MsportsManager>.Instance.Delete();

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
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}

		//MSポーツアプリ停止
		SingletonCustom<MsportsManager>.Instance.Delete();
		//ルール説明へ行く
		mSceneTitle.NextHelp( null );

		// NextHelp above receives null, so nothing runs after the rules screen.
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//プロモーションボタンを押した時の処理
	//---------------------
	public void ClickLormeRioButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}

		// Application.OpenURL hands the page in Android_WebURL to the system.
		Application.OpenURL( Android_WebURL );

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//セッティングボタンを押した時の処理
	//---------------------
	public void ClickSettingButton()
	{
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}
		//MSポーツアプリ停止
		SingletonCustom<MsportsManager>.Instance.Delete();
		//セッティングへ行く
		mSceneTitle.NextSetting();

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	//---------------------
	//マルチプレイボタンを押した時の処理
	//---------------------
	public void ClickMultiPlayButton()
	{
		
		// Same guard chain and cooldown as the battle button, but with no shine: routing happens
		// immediately.
		if(NiftyNetwork.Instance.GetAccessFlg() == true )
		{
			return;
		}
		//フェード中はボタンを受け付けない
		if( mSceneTitle.NowFadeFlg == true )
		{
			return;
		}
		//ダイアログ表示中はボタンを押すことを許さない
		if( mNoAccessDialog.GetShowFlg() == true )
		{
			return;
		}

		//インターネットが接続していない時の処理
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			mNoAccessDialog.Show();
			return;
		}


		//連打防止
		if( clickInterval > 0 )
		{
			return;
		}

		//クリック間隔制御
		clickInterval = clickIntervalMax;

		//プロファィール設定してない、します。
		if( GameSaveData.GetProfileSetting() == false || GameSaveData.GetUserData_Name( GameSaveData.UserType.My ) == string.Empty )
		{
			// A missing profile or name sends the player to profile setup, leaving the multiplayer
			// flags untouched.
			ClickProfileButton();
		}
		else
		{
			if( GameSaveData.GetStartHelp() == true )
			{
				mSceneTitle.NextHelp( () =>
				{
					//MSポーツアプリがあれば停止
					if ( SingletonCustom<MsportsManager>.Instance != null )
					{
						SingletonCustom<MsportsManager>.Instance.Delete();
					}

					// The MULTIPLAY window together with PrevMultiPlay = true marks this entry. As
					// with battle, a first-time help screen runs first when GetStartHelp is true,
					// and these steps then run from its callback.
					mSceneTitle._WindowType = Scene_Title.WindowType.MULTIPLAY;
					//マルチプレイフラグON
					mSceneTitle.PrevMultiPlay = true;
					//フェード処理
					StartCoroutine( mSceneTitle.FadeOn() );
				} );
			}
			else
			{
				//MSポーツアプリがあれば停止
				if ( SingletonCustom<MsportsManager>.Instance != null )
				{
					SingletonCustom<MsportsManager>.Instance.Delete();
				}

				mSceneTitle._WindowType = Scene_Title.WindowType.MULTIPLAY;
				//マルチプレイフラグON
				mSceneTitle.PrevMultiPlay = true;
				//フェード処理
				StartCoroutine( mSceneTitle.FadeOn() );
			}
			
		}

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false);
	}

	//---------------------
	//友人対戦への入り口
	//---------------------
	public void GotoFrendBattle( string _password )
	{
		// Friend-match entry point that runs none of the menu guards. The password goes into
		// TitleBattleConnect's static for the connect window.
		TitleBattleConnect.ROOM_PASSWORD = _password;
		TitleBattleConnect.matchKind = TitleBattleConnect.MATCH_KIND.FRIEND;

		//バトルボタンを押すと、接続ウィンドウ開き、ネットワークの参加への処理に入る
		mSceneTitle._WindowType = Scene_Title.WindowType.CONNECT;
		StartCoroutine( mSceneTitle.FadeOn() );
	}

	public void MSportsStartPvp( string _id )
	{
		// The given id is reused as the room password, with the MSPORTS match kind and
		// PrevMultiPlay cleared.
		TitleBattleConnect.ROOM_PASSWORD = _id;
		TitleBattleConnect.matchKind = TitleBattleConnect.MATCH_KIND.MSPORTS;

		//バトルボタンを押すと、接続ウィンドウ開き、ネットワークの参加への処理に入る
		mSceneTitle._WindowType = Scene_Title.WindowType.CONNECT;
		mSceneTitle.PrevMultiPlay = false;
		//フェード処理
		StartCoroutine( mSceneTitle.FadeOn() );
	}
}
