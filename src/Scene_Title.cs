/*
 * Runs the title scene's menu by keeping exactly one sub-window visible at a time, plus a help
 * overlay that can open on top. OnEnable opens the connect window if the rematch flag is set,
 * otherwise the title window. Each Next/Back handler stores the target in _WindowType and starts
 * FadeOn. FadeOn fades a black filter in, hides every window, shows the one for _WindowType and
 * fades back out. When the fade ends, CompleteFadeOn clears NowFadeFlg. Update only offers the
 * quit dialog while the plain title window is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Photon;
using MTNetwork;
using MTUtility;
using com.tapjoy;
using Tapjoy;
using UnityEngine.SceneManagement;


public class Scene_Title : StateBaseClass
{
	#region 変数

	[SerializeField, Header("タイトル画面")]
	private TitleSelect mTitleWindow;
	[SerializeField, Header("プロフィール画面")]
	private TitleProfile mProfileWindow;
	[SerializeField, Header("対戦接続画面")]
	private TitleBattleConnect mConnectWindow;
	[SerializeField, Header("ヘルプ画面")]
	private TitleHelp mHelpWindow;
	[SerializeField, Header("設定画面")]
	private TitleSetting mSettingWindow;
	[SerializeField, Header("メッセージ画面")]
	private TitleMessage mMessageWindow;
	[SerializeField, Header("レート画面")]
	private TitleRate mRateWindow;
	[SerializeField, Header("ランキング画面プレハブ")]
	private TitleRanking mRankingWindowPrefab;
	private TitleRanking mRankingWindow;
	/// <summary>
	/// True while a ranking window cloned from the prefab exists; every path that hides windows
	/// destroys that clone and resets this flag.
	/// </summary>
	private bool mRankingWindowFlg;

	[SerializeField, Header("マルチプレイ画面")]
	private TitleMultiPlay mMultiPlayWindow;
	[SerializeField, Header("ミニゲーム画面")]
	private GameObject mMiniGameWindow;


    [SerializeField, Header("フェード用のフィルター画像")]
	private tk2dSprite mBackFadeFilter;
	[SerializeField, Header("タイトル背景")]
	private tk2dSprite mBackGroundSprite;
	/// <summary>
	/// Set for the whole FadeOn transition and cleared by CompleteFadeOn or OnEnable.
	/// </summary>
	private bool nowFadeFlg = false;
	private bool prevBattle;
	private bool prevMultiPlay;
	private bool msopProfileFlg;

	public enum WindowType {
		TITLE,
		PROFILE,
		CONNECT,
		MULTIPLAY,
		SETTING,
		MESSAGE,
		RATE,
        RANKING,
	}
	private WindowType _windowType;

	public bool NowFadeFlg
	{
		get{ return nowFadeFlg; }
		set{ nowFadeFlg = value; }
	}
	public bool PrevBattle
	{
		get { return prevBattle; }
		set { prevBattle = value; }
	}
	public bool PrevMultiPlay
	{
		get { return prevMultiPlay; }
		set { prevMultiPlay = value; }
	}

	public bool MsopProfileFlg
	{
		get { return msopProfileFlg; }
		set { msopProfileFlg = value; }
	}

	public WindowType _WindowType
	{
		get { return _windowType; }
		set { _windowType = value; }
	}

	/// <summary>
	/// Length in seconds of each half of the fade, both to black and back.
	/// </summary>
	const float FADE_ON_TIME = 0.4f;

    private bool isFirstRunApp = true;

	#endregion


	// Use this for initialization
	void Start ()
	{
        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
        Scene_Main.SetEndlessStartFlg(false);
        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);

        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
        GameSaveData.SetRound1Mode( false );
        PlayerPrefs.Save();

        AdManager.Instance.InitInterstitialCount();

        OnlineUserData.BattleOpenAchieve();
	}

	#region Update処理
	// Update is called once per frame
	void Update ()
	{
        // The quit dialog is offered only when the title window is the target and no help,
        // setting, message, rate or ranking window is open. Back keys pressed inside those windows
        // therefore do not trigger it.
        if (_WindowType == WindowType.TITLE &&
            !mHelpWindow.gameObject.activeSelf &&
            !mSettingWindow.gameObject.activeSelf &&
            !mMessageWindow.gameObject.activeSelf &&
            !mRateWindow.gameObject.activeSelf &&
            !mRankingWindowFlg)
        {
			if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape)
                                                 || Input.GetKeyDown(KeyCode.Menu) ) {
				AdManager.Instance.ShowAppQuitDialog();
			}
		}
	}
	#endregion

	#region タイトル画面処理
	/// <summary>
	/// 有効化時に呼ばれる
	/// </summary>
	void OnEnable()
	{
		// A pending rematch skips the title window and reopens the connect window directly,
		// without a fade and without showing the banner.
		if (GameSaveData.GetRematchFlg()) {
			this._WindowType = WindowType.CONNECT;

			mTitleWindow.gameObject.SetActive (false);
			mHelpWindow.gameObject.SetActive (false);
			mSettingWindow.gameObject.SetActive (false);
			mMessageWindow.gameObject.SetActive (false);
			mRateWindow.gameObject.SetActive (false);
			mProfileWindow.gameObject.SetActive (false);
			mConnectWindow.gameObject.SetActive (true);
			mMultiPlayWindow.gameObject.SetActive (false);
			mMiniGameWindow.SetActive (false);
			// The ranking window is a clone rather than a serialized child, so it is destroyed
			// instead of deactivated.
			if (mRankingWindowFlg) {
				Destroy (mRankingWindow.gameObject);
				mRankingWindowFlg = false;
			}
		} else {
			this._WindowType = WindowType.TITLE;
			mTitleWindow.gameObject.SetActive (true);
			mHelpWindow.gameObject.SetActive (false);
			mSettingWindow.gameObject.SetActive (false);
			mMessageWindow.gameObject.SetActive (false);
			mRateWindow.gameObject.SetActive (false);
			mProfileWindow.gameObject.SetActive (false);
			mConnectWindow.gameObject.SetActive (false);
			mMultiPlayWindow.gameObject.SetActive (false);
			mMiniGameWindow.SetActive (false);
			if (mRankingWindowFlg) {
				Destroy (mRankingWindow.gameObject);
				mRankingWindowFlg = false;
			}

			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
		}

        // Clears a flag that may have been left set if the object was disabled partway through a
        // fade.
        NowFadeFlg = false;
        ////背景を常に表示する方式に変更
         mBackGroundSprite.gameObject.SetActive(true);

        #region BGM再生処理
        SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
        SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.TITLE, true, 0.0f, Define.BGM_VOLUME, 1.0f );
        #endregion
    }
	#endregion

	#region ボタン処理系
	public void BackTitle()
	{
		// Only records the target window; the actual switch happens inside FadeOn once the screen
		// is black.
		this._WindowType = WindowType.TITLE;

        StartCoroutine(FadeOn());
	}

	#region マルチプレイへ遷移
	public void NextMultiPlay()
	{
		this._WindowType = WindowType.MULTIPLAY;
		StartCoroutine(FadeOn());
	}
	#endregion

	#region 対戦へボタンが押された時の処理(接続シーン)
	public void NextConnect()
	{
		this._WindowType = WindowType.CONNECT;

		StartCoroutine(FadeOn());
	}
	#endregion

	#region 設定
    /// <summary>
    /// 次のヘルプ画面へいく
    /// ※ _callback には「戻る時」のコールバックを設定します。
    /// 　 _callback == null の場合はヘルプ画面を非表示にします。
    /// </summary>
    /// <param name="_callback"></param>
	public void NextHelp(System.Action _callback = null)
	{
        // Help is shown directly on top of the current window, without a fade and without changing
        // _WindowType. With no callback, its return action simply hides the help window again.
        if (_callback == null) {
            mHelpWindow.SetCallBack(() => {
                mHelpWindow.gameObject.SetActive(false);
            });
        } else {
            mHelpWindow.SetCallBack(_callback);
        }
		mHelpWindow.gameObject.SetActive(true);
	}
	public void NextSetting()
	{
		this._WindowType = WindowType.SETTING;
		StartCoroutine(FadeOn());
	}
	public void NextMessage()
	{
		this._WindowType = WindowType.MESSAGE;
		StartCoroutine(FadeOn());
	}
	public void NextRate()
	{
		this._WindowType = WindowType.RATE;
		StartCoroutine(FadeOn());
	}
	public void NextRanking()
	{
		this._WindowType = WindowType.RANKING;
		StartCoroutine(FadeOn());
	}
	#endregion

	#endregion

	#region フェードON処理
	/// <summary>
	/// The first tween raises the filter alpha from 0 to 1 over 0.4 s. The second tween lowers it
	/// back to 0 over 0.4 s and calls CompleteFadeOn when it finishes.
	/// </summary>
	public IEnumerator FadeOn()
	{
		NowFadeFlg = true;

		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f,
			"time", FADE_ON_TIME, "easetype", iTween.EaseType.linear, "onupdate", "UpdateAlphaColor"));

		// The 0.5 s wait outlasts the 0.4 s fade-in, so the windows are swapped only after the
		// filter is fully opaque.
		yield return new WaitForSeconds(0.5f);

        ////フェード処理に入る前に背景を表示する
        mBackGroundSprite.gameObject.SetActive(true);
        mBackGroundSprite.color = new Color(1, 1, 1, 1);
        Debug.Log("背景のフェードを戻す！");

        // 各パーツを非表示にする
        mTitleWindow.gameObject.SetActive(false);
		mProfileWindow.gameObject.SetActive(false);
		mConnectWindow.gameObject.SetActive(false);
		mMultiPlayWindow.gameObject.SetActive(false);
		mHelpWindow.gameObject.SetActive(false);
		mMiniGameWindow.SetActive(false);
		mSettingWindow.gameObject.SetActive(false);
		mMessageWindow.gameObject.SetActive(false);
		mRateWindow.gameObject.SetActive(false);
		// Clearing the flag here lets the RANKING case below create a fresh clone.
		if(mRankingWindowFlg)
		{
			Destroy(mRankingWindow.gameObject);
			mRankingWindowFlg = false;
		}
		// 次に表示する画面を設定する
		switch (this._WindowType) {
		// Returning to the title window shows the bottom banner and requests an interstitial ad.
		case WindowType.TITLE:
            {
                mTitleWindow.gameObject.SetActive(true);

				AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
                AdManager.Instance.ShowInterstitial(null);
            }
			break;

		case WindowType.PROFILE:
			mProfileWindow.gameObject.SetActive(true);
			break;

		case WindowType.CONNECT:
			mConnectWindow.gameObject.SetActive(true);
			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
			break;

		case WindowType.MULTIPLAY:
			mMultiPlayWindow.gameObject.SetActive(true);
			break;
		case WindowType.SETTING:
			mSettingWindow.gameObject.SetActive(true);
			break;
		case WindowType.MESSAGE:
			mMessageWindow.gameObject.SetActive(true);
			break;
		case WindowType.RATE:
			mRateWindow.gameObject.SetActive(true);
			break;
		case WindowType.RANKING:
			if(!mRankingWindowFlg)
			{
				// The clone is parented to this object and placed at its local origin.
				mRankingWindow = Instantiate(mRankingWindowPrefab, this.transform);
				mRankingWindow.transform.localPosition = new Vector3(0, 0, 0);
				mRankingWindowFlg = true;
			}
			break;
		}


		// 背景のフェードを戻す
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f,
			"time", FADE_ON_TIME, "easetype", iTween.EaseType.linear, "onupdate", "UpdateAlphaColor",
			"oncomplete", "CompleteFadeOn", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// Receives each tweened value. 0 makes the filter fully transparent and 1 makes it opaque
	/// black.
	/// </summary>
	private void UpdateAlphaColor(float _value)
	{
		mBackFadeFilter.color = new Color(0.0f, 0.0f, 0.0f, _value);
	}

	/// <summary>
	/// Called by iTween at the end of the fade-back, so input guarded by NowFadeFlg is blocked
	/// until then.
	/// </summary>
	private void CompleteFadeOn()
	{
		NowFadeFlg = false;

		// A pending msopProfileFlg is consumed only on a fade that ends on the title window. After
		// a fade to any other window it stays set for a later return to the title.
		if(msopProfileFlg && _WindowType == WindowType.TITLE)
		{
			msopProfileFlg = false;
			SingletonCustom<MsportsManager>.Instance.Init();
		}
	}
	#endregion
}
