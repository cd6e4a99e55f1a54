/*
 * Sets up the multiplayer result screen and handles its buttons. Init chooses the celebration or
 * losing effect from the winner and stores a battle result in PlayerPrefs. Button handlers ignore
 * clicks while a scene fade is running.
 */
using UnityEngine;
using System.Collections;

public class MultiResultManager : StateBaseClass {
	
	public float	SCALE_TIME = 0.5f;
	public float	STAR_SCALE = 0.3f;
	public float	SCALE_DELAY = 0.3f;
	public float	DIRECTION_DELAY = 0.5f;

	// 面クリアテキスト
	public GameObject			mClearText;
	public ParticleSystem		mClearTextApperEffect;
	public ParticleSystem		mClearTextEffect;
	public float				CLEAR_TEXT_EXPAND_TIME = 1.0f;

	// 新記録スプライト
	public tk2dSpriteController mTextNewRecord;
	public Vector3				mTextNewRecordDefRot;
	public float				NEW_RECORD_ROT_DELAY = 0.5f; 
	public float				NEW_RECORD_ROT_TIME = 1.0f;
	public float				NEW_RECORD_ROT = 360.0f;
	private	bool				mNewRecordFlg;
	
	// 面クリア背景
	public GameObject			mClearBack;
	public float				SHAKE_POWER = 5.0f;

	// 面数表示
	public NumberSpriteManager[]	mStageNum;
	private int						mAreaNo;

	// エフェクト
	public ParticleSystem[]		mConfettiEffect;
	[SerializeField]
	private ParticleSystem		mLoseEffect;

	public override void Init() {
		// In DEFINE_BATTLE mode a winner index of 0 stores result 1 and starts the confetti; any
		// other winner stores 0 and shows the lose effect. Outside that mode, the winner's own
		// confetti slot is lit.
		if (PlayerPrefs.GetInt ("DEFINE_BATTLE") == 1) {
			if (SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer () == 0) {
				PlayerPrefs.SetInt ("DEFINE_BATTLE_RESULT", 1);

				// Needs at least four confetti entries.
				for (int i = 0; i < 4; i++) {
					mConfettiEffect [i].gameObject.SetActive (true);
				}
			} else {
				PlayerPrefs.SetInt ("DEFINE_BATTLE_RESULT", 0);

				mLoseEffect.gameObject.SetActive (true);
			}
		} else {
			// The winner index is used directly as the confetti index.
			mConfettiEffect [(int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer ()].gameObject.SetActive (true);
		}

		// 設定保存
		PlayerPrefs.Save();
	}

	public IEnumerator _StartShake(float _waitTime) {
		yield return new WaitForSeconds(_waitTime);
	}
	public IEnumerator _ShowStarEffect(float _waitTime) {
		yield return new WaitForSeconds(_waitTime);
	}

	// タイトルボタン
	public void ClickTitleButton() {
		// Returns while a fade is in progress, so repeated clicks cannot start a second scene
		// change.
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}
		
		// タイトルに戻る
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);

		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	// リプレイボタン
	public void ClickRetryButton() {
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}
	
		// リプレイ
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false);

		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	// オンラインボタン
	public void ClickOnlineButton() {
	}

	// レコードボタン
	public void ClickRecoedButton() {
	}

}
