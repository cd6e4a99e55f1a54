/*
 * Handles the pause menu's buttons. Each handler returns first if a scene fade is already running,
 * so nothing happens twice. Each handler then plays the OK sound and resumes, restarts practice,
 * opens help, toggles audio, or leaves for the title.
 */
using UnityEngine;

public class PauseMenuManager : StateBaseClass {
	// Sound
	public tk2dButtonController mSoundButton;
	public tk2dButtonController mSaveButton;

	public NumberSpriteManager	mEndlessStageMax;
	public NumberSpriteManager	mEndlessStageNum;
	public GameObject			mSaveAnchor;

	// レジュームした時に呼ばれる
	public override void Resume() {
	}

	public void SetEndlessStageData() {
		mEndlessStageMax.SetNumber((GameSaveData.LoadEndlessClearData()).ToString(), 0.45f, NumberSpriteManager.FONT_TYPE.MAX);
		// The saved current stage is shown plus one, so a stored 0 displays as 1.
		mEndlessStageNum.SetNumber((GameSaveData.LoadEndlessNowData() + 1).ToString(), 0.45f, NumberSpriteManager.FONT_TYPE.MAX);
	}

	// 再開ボタンタッチ
	public void ClickResumeButton() {
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}

		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		// ポーズメニューを閉じてポーズ解除
		gameObject.SetActive(false);
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
	}
	
	// リトライボタンタッチ
	public void ClickRetryButton() {
		// すでに遷移した後ならもう何もしない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}
		
		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		// リトライ
		// This menu serves only the practice: it starts anew in the connect window (MAIN is the online battle).
		SingletonCustom<TitleBattleConnect>.Instance.ShowMiniGame();

		// 設定保存
		PlayerPrefs.Save();
	}

	// HELPボタン
	public void ClickHelpButton() {
		// すでに遷移した後ならもう何もしない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}
		
		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

		// ヘルプ表示
		SingletonCustom<Scene_Help>.Instance.ShowHelp();
	}
	
	
	// オーディオボタンタッチ
	public void ClickSoundButton() {
		// すでに遷移した後ならもう何もしない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}

		// フラグ反転
		SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
		SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

		if (SingletonCustom<AudioManager>.Instance.GetSeFlg()) {
			if (Define.IsEnglishLanguage()) {
				mSoundButton.TextureName = "btn_sound_on_english";
			} else {
				mSoundButton.TextureName = "btn_sound_on";
			}
		} else {
			if (Define.IsEnglishLanguage()) {
				mSoundButton.TextureName = "btn_sound_off_english";
			} else {
				mSoundButton.TextureName = "btn_sound_off";
			}
			// Turning sound off also stops background music.
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
		}
		
		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}
	
	// タイトルに戻るボタンタッチ
	public void ClickTitleButton() {
		// すでに遷移した後ならもう何もしない
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()){
			return;
		}
		
		// アナウンス音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		// In single mode, endless progress is reset to 0 before returning to the title.
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
			// ステージセーブ
			GameSaveData.SaveEndlessNowData(0);
		}
		
		// タイトルシーンに戻る
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
	}


	public void ClickMultiRetryButton() {
	}
	public void ClickEraserSelectButton() {
	}
	public void ClickStageSelectButton() {
	}

	// セーブボタンを押す
	public void ClickSaveButton() {
	}
	public void ClickOKButton() {
	}
}
