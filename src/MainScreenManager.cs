/*
 * Runs the in-match HUD: turn icons, a fading word popup per player, a turn cut-in banner, the
 * area counter, the time panel, the name plates, and an online overlay that is created on first
 * use. Start sizes the word arrays from mWordObj, so it must run before ShowWord or Update use
 * them. Start also turns the word anchor for the second player. Update plays out two timed fades
 * each frame, using the flags and timers that the public methods set.
 */
using UnityEngine;
using System.Collections;

public class MainScreenManager : SingletonCustom<MainScreenManager> {

	/// <summary>
	/// Values below 100 become the number in the sprite name "word_N" as they stand; values from
	/// 100 up make ShowWord pick a random number instead.
	/// </summary>
	public enum WORD_TYPE{
		WORD_0,
		WORD_1,
		WORD_2,
		WORD_3,
		WORD_4,

		WORD_5,
		WORD_6,
		WORD_7,
		WORD_8,
		WORD_9,

		WORD_10,
		WORD_30 = 30,
		WORD_31,
		WORD_32,
		WORD_33,

		WORD_34,
		WORD_35,
		WORD_36,
		WORD_37,
		WORD_50 = 50,
		WORD_60 = 60,

		WORD_61,
		RANDOM_WIN = 100,
		RANDOM_LOSE,
	}

	// 手番表示
	[SerializeField]
	public GameObject[] mTurnObj;

	// ワード表示
	[SerializeField]
	public GameObject[] mWordObj;
	[SerializeField]
	public tk2dSprite[] mWordText;
	[SerializeField]
	public GameObject mWordAnchor;

	[SerializeField]
	public GameObject mAreaTextAnchor;

	// 面数表示
	[SerializeField]
	public NumberSpriteManager mAreaNum;

	// ターンカットイン
	[SerializeField]
	public GameObject mTurnCutInObj;
	[SerializeField]
	public tk2dSprite mTurnPlayerSprite;
	[SerializeField]
	public tk2dSlicedSprite mTurnBackSprite;
	/// <summary>
	/// Cut-in state: the flag marks a running cut-in, mIntervalTurnCutIn is a hold timer starting
	/// at 1, and mTurnCutInAlpha drives both cut-in sprites.
	/// </summary>
	private	bool	mTurnCutInFlg;
	private float	mIntervalTurnCutIn;
	private float	mTurnCutInAlpha;

	// パス表示
	[SerializeField]
	public GameObject[] mNoStockObj;

	// プレイヤーアイコン
	[SerializeField]
	public GameObject[] mPlayerIconObj;

	// MAXストックアイコン
	[SerializeField]
	public GameObject mMaxStockIconObj;

	// オンライン時UI
	private OnlineUIManager onlineUIManager;

	// ワード表示関連
	private	bool[]		mWordFlg;
	private	float[]		mWordIntervalTime;
	/// <summary>
	/// Seconds a word stays fully visible; at ALPHA_SPEED 5 the fade that follows takes about 0.2
	/// s.
	/// </summary>
	private const float	INTERVAL_TIME = 1.0f;
	private	float[]		mWordAlpha;
	private const float	ALPHA_SPEED = 5.0f;

	// ユーザーデータ
	[SerializeField]
	public TextMesh myNameText;
	[SerializeField]
	public TextMesh myAchieveText;
	[SerializeField]
	public TextMesh rivalNameText;
	[SerializeField]
	public TextMesh rivalAchieveText;
	[SerializeField]
	public GameObject[] mUserDataObj;
	[SerializeField]
	public GameObject vsObj;
	[SerializeField]
	public GameObject	timeObj;
	/// <summary>
	/// Lets ShowTimeObj restart the slide tween only when the shown state really changes.
	/// </summary>
	private bool timeObjFlg;

	void Start () {
		// ShowWord and Update index these by player number, so they must match mWordObj's length.
		mWordFlg = new bool[mWordObj.Length];
		mWordIntervalTime = new float[mWordObj.Length];
		mWordAlpha = new float[mWordObj.Length];

		// 表裏逆さま
		if (OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_2) {
			// For the second player the word anchor is turned 180 degrees and moved, and both text
			// sprites get negative scale.
			mWordAnchor.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
			mWordAnchor.transform.localPosition = new Vector3(390.0f, 0.0f, 0.0f);
			mWordText [0].scale = new Vector3 (-0.65f, -0.65f, 1.0f);
			mWordText [1].scale = new Vector3 (-0.65f, -0.65f, 1.0f);
		} else {
			mWordText [0].scale = new Vector3 (0.65f, 0.65f, 1.0f);
			mWordText [1].scale = new Vector3 (0.65f, 0.65f, 1.0f);
		}

		myNameText.text = OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum()].name;
		if (OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum()].achieve == string.Empty) {
			myAchieveText.text = "初心者";
		} else {
			myAchieveText.text = OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum()].achieve;
		}
		// If the list has no entry at the rival's index (for example Count 1 and rival index 1),
		// the rival texts are blanked instead.
		if (OnlineState.playerDataList.Count - 1 < (int)OnlineState.GetRivalPlayerNum()) {
			rivalNameText.text = "";
			rivalAchieveText.text = "";
		} else {
			rivalNameText.text = OnlineState.playerDataList[(int)OnlineState.GetRivalPlayerNum()].name;
			if (OnlineState.playerDataList[(int)OnlineState.GetRivalPlayerNum()].achieve == string.Empty) {
				rivalAchieveText.text = "初心者";
			} else {
				rivalAchieveText.text = OnlineState.playerDataList[(int)OnlineState.GetRivalPlayerNum()].achieve;
			}
		}

		StartCoroutine("_uiMove");

		// 制限時間の下準備
		timeObj.transform.localPosition = new Vector3(500, timeObj.transform.localPosition.y, timeObj.transform.localPosition.z);
	}


	/// <summary>
	/// Parks the name plates 700 units off each side and waits 1 s. It then slides them to ±100
	/// over 0.8 s, and after that spins the VS mark two full turns while scaling it.
	/// </summary>
	private IEnumerator _uiMove() {
		// 最初の位置設定
		mUserDataObj[0].transform.localPosition = new Vector3(-700, mUserDataObj[0].transform.localPosition.y, mUserDataObj[0].transform.localPosition.z);
		mUserDataObj[1].transform.localPosition = new Vector3(+700, mUserDataObj[1].transform.localPosition.y, mUserDataObj[1].transform.localPosition.z);
		vsObj.transform.localScale = new Vector3(0, 0, 1);

		yield return new WaitForSeconds(1.0f);
		iTween.MoveTo(mUserDataObj[0], iTween.Hash("x", -100f, "time", 0.8f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
		iTween.MoveTo(mUserDataObj[1], iTween.Hash("x", 100f, "time", 0.8f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.8f);

		// VS表示
		iTween.RotateAdd(vsObj, iTween.Hash("z", 720, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.linear));
		iTween.ScaleTo(vsObj, iTween.Hash("x", 1, "y", 1, "time", 0.4f, "isLocal", true, "easeType", iTween.EaseType.linear));
		vsObj.transform.localScale = new Vector3(0, 0, 1);
	}


	void Update() {
		// ワード表示の更新
		for (int i = 0; i < mWordObj.Length; i++) {
			// フラグオン判定
			if (mWordFlg[i]) {
				// テキスト表示後の時間経過
				mWordIntervalTime[i] -= Time.deltaTime;
				// 時間が来たらだんだん薄くして消す
				if (mWordIntervalTime[i] < 0) {					
					// アルファを下げる
					mWordAlpha[i] -= Time.deltaTime * ALPHA_SPEED;
					// 完全に消えたら終わり
					if (mWordAlpha[i] < 0.0f) {
						// フラグ更新
						mWordFlg[i] = false;
						// ワード非表示設定
						mWordObj[i].SetActive(false);
					}
				}
				// アルファ適応
				mWordObj[i].GetComponent<tk2dSprite>().color = new Color (1.0f,1.0f,1.0f, mWordAlpha[i]);
				foreach (Transform child in mWordObj[i].transform) {
					child.gameObject.GetComponent<tk2dSprite>().color = new Color (1.0f,1.0f,1.0f, mWordAlpha[i]);
				}
			}
		}


		// ターンカットイン更新
		if (mTurnCutInFlg) {
			// Trace after ShowTurnCutIn (timer 1, alpha 0): alpha rises at 5/s and reaches 1 in
			// about 0.2 s. The timer then drains at 1.5/s, which stops the rise, and hits 0 after
			// about 0.67 s. Alpha then falls at 5/s, and the cut-in hides about 0.2 s later.
			if (mIntervalTurnCutIn >= 1.0f) {
				mTurnCutInAlpha += Time.deltaTime * ALPHA_SPEED;
			}
			if (mTurnCutInAlpha >= 1.0f) {
				mIntervalTurnCutIn -= Time.deltaTime * 1.5f;
			}
			if (mIntervalTurnCutIn <= 0.0f) {
				mTurnCutInAlpha -= Time.deltaTime * ALPHA_SPEED;
			}
			if (mTurnCutInAlpha <= 0.0f) {
				mTurnCutInFlg = false;
				mTurnCutInObj.SetActive(false);
				// Also hides the online overlay's cut-in, which builds that overlay if it does not
				// exist yet.
				ShowOnlineActiveTurnCutIn(false);
			}
			mTurnPlayerSprite.color = new Color(1.0f, 1.0f, 1.0f, mTurnCutInAlpha); 
			if (mTurnCutInAlpha > 0.8f) {
				mTurnBackSprite.color = new Color(1.0f, 1.0f, 1.0f, 0.8f); 
			} else {
				mTurnBackSprite.color = new Color(1.0f, 1.0f, 1.0f, mTurnCutInAlpha); 
			}
		}
	}

	// ターン手番表示
	public void ShowTurnIcon(int _nowTurn) {
		// The local player's turn uses slot 0 and the rival's uses slot 1; the active slot grows
		// in while the other shrinks out.
		if(_nowTurn == (int)OnlineState.GetMyPlayerNum()){
			mTurnObj[0].SetActive(true);
			StartCoroutine("_iconShow", 0);
			StartCoroutine("_iconHide", 1);
		}
		else{
			mTurnObj[1].SetActive(true);
			StartCoroutine("_iconHide", 0);
			StartCoroutine("_iconShow", 1);
		}
	}
	// 手番表示演出
	private IEnumerator _iconShow(int _index){
		if (_index >= mTurnObj.Length) {
			yield break;
		}
		
		// アイコンを大きくしつつ表示
		mTurnObj[_index].gameObject.transform.localScale = new Vector3(0, 0, 1);

		// Stopping scale tweens first keeps a running shrink or pulse from fighting the new tween.
		iTween.Stop(mTurnObj[_index], "scale");
		iTween.ScaleTo(mTurnObj[_index], iTween.Hash("x", 1, "y", 1, "time", 0.3f, "isLocal", true, "easeType", iTween.EaseType.linear));

		// 拡大終了して小さいスケールでループ
		yield return new WaitForSeconds(0.5f);
		iTween.Stop(mTurnObj[_index], "scale");
		// After the 0.3 s grow and a short wait, the icon pulses between 1 and 0.95 until a later
		// scale tween stops it.
		iTween.ScaleTo(mTurnObj[_index], iTween.Hash("x", 0.95f, "y", 0.95f, "time", 0.3f, "isLocal", true, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
	// 手番非表示演出
	private IEnumerator _iconHide(int _index){
		if (_index >= mTurnObj.Length) {
			yield break;
		}

		// アイコンを小さくする
		iTween.ScaleTo (mTurnObj [_index], iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "isLocal", true, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		mTurnObj [_index].SetActive (false);
	}
	// 制限時間表示の切り替え
	public void ShowTimeObj(bool _flg){
		// フラグ確かめ
		if (_flg) {
			if (!timeObjFlg) {
				// 時間表示オン
				iTween.Stop(timeObj, "move");
				// Slides from x 500, where Start parked it, to 200; hiding slides it back after a
				// 0.5 s delay.
				iTween.MoveTo (timeObj, iTween.Hash ("x", 200, "time", 0.5f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
				timeObjFlg = true;
			}
		} else {
			if (timeObjFlg) {
				// 時間表示オフ
				iTween.Stop(timeObj, "move");
				iTween.MoveTo (timeObj, iTween.Hash ("x", 500, "time", 0.5f,"delay",0.5f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
				timeObjFlg = false;
			}
		}
	}


	// ターン手番非表示
	public void HideTurnIcon(int _totalPlayerNum) {
		for(int i=0;i<_totalPlayerNum;i++){
			mTurnObj[i].SetActive(false);
		}
	}

	// 現在の面数をNumberSpriteManagerにセットする関数
	public void SetNowAreaNum(int _areaNum){
		// The counter shows only when the stored single-mode flag is 1.
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
			mAreaTextAnchor.SetActive(true);
			mAreaNum.SetNumber(_areaNum.ToString(), 0.4f, NumberSpriteManager.FONT_TYPE.MAX);
		} else {
			mAreaTextAnchor.SetActive(false);
		}
	}


	// ワード表示
	public void ShowWord(int _playerNo, WORD_TYPE _word) {
		// Restarts the slot at full alpha with a fresh hold time, which Update counts down.
		mWordFlg[_playerNo] = true;
		mWordIntervalTime[_playerNo] = INTERVAL_TIME;
		mWordObj[_playerNo].SetActive(true);
		mWordAlpha[_playerNo] = 1.0f;

		// A fixed word maps straight to a sprite, for example WORD_31 to word_31, with _english
		// appended in English.
		if ((int)_word < 100) {
			foreach (Transform child in mWordObj[_playerNo].transform) {
				if (Define.IsEnglishLanguage()) {
					child.gameObject.GetComponent<tk2dSprite> ().SetSprite ("word_" + (int)_word + "_english");
				} else {
					child.gameObject.GetComponent<tk2dSprite> ().SetSprite ("word_" + (int)_word);
				}
			}
		} else {
			if (_word == WORD_TYPE.RANDOM_WIN) {
				// Integer Random.Range excludes the upper bound, so a win picks 0–29 and a loss
				// 30–48. The pick is kept in CalcManager.mCalcInt and used for every child sprite.
				CalcManager.mCalcInt = Random.Range (0, 30);
			} else if (_word == WORD_TYPE.RANDOM_LOSE) {
				CalcManager.mCalcInt = Random.Range (30, 49);
			}
			foreach (Transform child in mWordObj[_playerNo].transform) {
				if (Define.IsEnglishLanguage()) {
					child.gameObject.GetComponent<tk2dSprite> ().SetSprite ("word_" + CalcManager.mCalcInt + "_english");
				} else {
					child.gameObject.GetComponent<tk2dSprite> ().SetSprite ("word_" + CalcManager.mCalcInt);
				}
			}
		}

		// サイド処理処理はSIDEはFlipをかける
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
			// In single mode, slot 1's sprites are flipped on both axes, whichever player is
			// given.
			foreach (Transform child in mWordObj[1].transform) {
				child.gameObject.GetComponent<tk2dSprite> ().FlipX = true;
				child.gameObject.GetComponent<tk2dSprite> ().FlipY = true;
			}
		}

		// Starts flat and springs open vertically over 0.5 s.
		mWordObj [_playerNo].transform.localScale = new Vector3 (1.0f, 0.0f, 1.0f);
		iTween.ScaleTo(mWordObj[_playerNo], iTween.Hash("y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	}

	// ワードを消す
	public void HideWord() {
		// Cuts every word at once without a fade; Update skips slots whose flag is off.
		for (int i = 0; i < mWordObj.Length; i++) {
			// フラグ更新
			mWordFlg[i] = false;
			// ワード非表示設定
			mWordObj[i].SetActive(false);
		}
	}


	// ターンカットインを表示
	public void ShowTurnCutIn(int _playerNo) {
		mTurnCutInFlg = true;
		if (_playerNo == (int)OnlineState.GetMyPlayerNum()) {
			mTurnPlayerSprite.SetSprite ("your_turn");
			mTurnBackSprite.SetSprite ("your_underlay");
		} else {
			mTurnPlayerSprite.SetSprite ("partner_turn");
			mTurnBackSprite.SetSprite ("partner_underlay");
		}
		mTurnCutInObj.SetActive(true);
		mIntervalTurnCutIn = 1.0f;
		mTurnCutInAlpha = 0.0f;
	}


	public void ShowNoStock(int _playerNo) {
	}

	public void ShowPlayerIcon(int _playerNum) {
	}

	// MAXストック表示
	public void ShowMaxStockIcon(bool _flg) {
		mMaxStockIconObj.SetActive(_flg);
	}




	// オンライン用の表示物を表示させる
	public void ShowOnlineActiveTurnCutIn(bool _value, int _playerNo = 0) {
		// Each online method first calls CreateOnlineUIManager, so the first call of any of them
		// builds the overlay.
		CreateOnlineUIManager();
		onlineUIManager.SetActiveTurnCutIn(_value, _playerNo);
	}

	// オンライン用のプレイヤー名を表示させる
	public void ShowOnlinePlayerName(bool _value) {
		CreateOnlineUIManager();
		onlineUIManager.SetActivePlayerName(_value);
	}

	// オンライン用のWORDを表示させる
	public void ShowOnlineWord(int _playerNo) {
		CreateOnlineUIManager();
		onlineUIManager.ShowWord(_playerNo);
	}

	// オンライン用のWORDを消す
	public void HideOnlineWord() {
		CreateOnlineUIManager();
		onlineUIManager.HideWord();
	}
	// オンライン用のラウンドカットインを表示させる
	public void ShowOnlineRoundCutIn(bool _startFlg) {
		CreateOnlineUIManager();
		onlineUIManager.ShowRoundCutIn(_startFlg);
	}

	// オンライン用UIアンカーを作る
	private void CreateOnlineUIManager() {
		// Instantiates the UI/OnlineUIAnchor resource at this object's position and parents it
		// here; the null check keeps a single instance.
		if (onlineUIManager == null) {
			onlineUIManager = Instantiate(((GameObject)Resources.Load("UI/OnlineUIAnchor")).GetComponent<OnlineUIManager>(), transform.position, Quaternion.identity);
			onlineUIManager.transform.parent = transform;
		}
	}
}
