/*
 * Shows the outcome of an online match and then animates the player's record from its old values
 * to its new ones. The static RecordUpdate works out the new win count, loss count, rate and
 * streak, saves them, and keeps both the old and new values in static fields. When the component
 * is enabled, OnEnable draws the old values. ShowBattleResult then plays the win, lose or draw
 * animation, and when that finishes BattleRecordAnimation flips the digits over to the new values.
 * After a delay a rectangle ad appears; Msports matches then send the result and return to the
 * title screen on their own.
 */
using UnityEngine;
using System;
using System.Collections;
using SocialConnector;

/// <summary>
/// Each number on screen is an array of TextMesh cells, one digit per cell, filled in by
/// SetDigitNum.
/// </summary>
public class BattleResult : MonoBehaviour {
	[SerializeField][Header("フレーム")]
	private GameObject mFrame;
	[SerializeField][Header("背景")]
	private GameObject mBackGround;
	[SerializeField][Header("背景 Mspo")]
	private GameObject mBackGround_Mspo;
	[SerializeField][Header("勝利の画像")]
	private tk2dSprite mWinSprite;
	[SerializeField][Header("勝利のエフェクト")]
	private ParticleSystem mWinEffect;
	[SerializeField][Header("敗北の画像")]
	private tk2dSprite mLoseSprite;
	[SerializeField][Header("敗北のエフェクト")]
	private ParticleSystem mLoseEffect;
	[SerializeField][Header("引き分けの画像")]
	private tk2dSprite mDrawSprite;
	[SerializeField][Header("引き分けのエフェクト")]
	private ParticleSystem mDrawEffect;
	[SerializeField][Header("レートのテキスト")]
	private	TextMesh[] mRateText;
	[SerializeField][Header("連勝・連敗のテキスト")]
	private	TextMesh mStreakText;
	[SerializeField][Header("勝利数のテキスト")]
	private TextMesh[] mWinText;
	[SerializeField][Header("敗北数のテキスト")]
	private TextMesh[] mLoseText;

	/// <summary>
	/// Set once the player leaves through a button or the automatic Msports return, so _Disconnect
	/// does not disconnect a second time.
	/// </summary>
	private bool clickFlg = false;

	private ResultType resultType;
	/// <summary>
	/// Place value for each digit cell: index i holds 10^i. With six entries, a display can have at
	/// most six cells, which matches the 999999 cap that RecordUpdate puts on win and loss counts.
	/// </summary>
	private readonly int[] SET_DIGIT_NUM = new int[6]{ 1, 10, 100, 1000, 10000, 100000 };
	
	public enum ResultType
	{
		WIN,
		LOSE,
		DRAW,
	}

	/// <summary>
	/// These statics carry data from RecordUpdate, which is static and needs no instance, to the
	/// display code; "before" values are drawn first and "after" values are flipped in by the
	/// animation.
	/// </summary>
	public static int beforeRate = 0;
	public static int plusRate = 0;
	public static int beforeWin = 0;
	public static int afterWin = 0;
	public static int beforeLose = 0;
	public static int afterLose = 0;
	/// <summary>
	/// Streak is signed: positive counts consecutive wins, negative counts consecutive losses, and
	/// 0 follows a draw.
	/// </summary>
	public static int beforeStreak = 0;
	public static int afterStreak = 0;
	public static bool BattleWin = false;

	public ReviewDialog reviewDialog;

	/// <summary>
	/// Draws the record as it was before the match, so RecordUpdate must already have run. Result
	/// sprites and the frame stay hidden until ShowBattleResult.
	/// </summary>
	private void OnEnable()
	{
		if(TitleBattleConnect.matchKind == TitleBattleConnect.MATCH_KIND.MSPORTS){
			mBackGround.SetActive (false);
			mBackGround_Mspo.SetActive (true);
		}else{
			mBackGround.SetActive (true);
			mBackGround_Mspo.SetActive (false);
		}

		mWinSprite.gameObject.SetActive (false);
		mLoseSprite.gameObject.SetActive (false);
		mDrawSprite.gameObject.SetActive (false);

		mFrame.SetActive (false);

		SetDigitNum (mWinText, beforeWin);
		SetDigitNum (mLoseText, beforeLose);
		SetDigitNum (mRateText, beforeRate);

		// A streak of -1, 0 or 1 shows no label, so a streak label only appears from two in a row.
		// For example, beforeStreak = -3 gives the blue text with 3.
		if(beforeStreak <= 1 && beforeStreak >= -1){
			mStreakText.text = string.Empty;
		}
		else if(beforeStreak > 1){
			mStreakText.text = "<color=red>" + Mathf.Abs(beforeStreak) + "連勝中</color>";
		}
		else if(beforeStreak < -1){
			mStreakText.text = "<color=blue>" + Mathf.Abs(beforeStreak) + "連敗中</color>";
		}
	}

	private void OnDisable()
	{
		AdManager.Instance.ShowRectangle (false);
	}

	/// <summary>
	/// Clears the saved in-battle flag, hides the IconMessageManager object, shows the frame, plays
	/// the sound and animation for the result, and then schedules the ad. Only a win opens the
	/// review dialog.
	/// </summary>
	public void ShowBattleResult(ResultType _type)
	{
		resultType = _type;
		
		PlayerPrefs.SetInt(TitleBattleConnect.PREF_BATTLE_FLG, 0);

		GameObject managerObj = GameObject.Find("IconMessageManager");
		managerObj.SetActive (false);

		mFrame.SetActive (true);
		
		if(_type == ResultType.WIN){
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.GAME_CLEAR,false,0.0f,1f,1f);
			ResultAnimation_Win ();
			reviewDialog.Show();
		}
		else if(_type == ResultType.LOSE){
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.MULTI_LOSE,false,0.0f,1f,1f);
			ResultAnimation_Lose ();
		}
		else{
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.ONLINE_DRAW,false,0.0f,1f,1f);
			ResultAnimation_Draw ();
		}
		
		// A win waits 2 seconds instead of 0.8 before the ad.
		if(_type == ResultType.WIN){
			StartCoroutine ("_ShowRectangle", 2.0f);
		}
		else{
			StartCoroutine ("_ShowRectangle", 0.8f);
		}		
	}

	/// <summary>
	/// The coroutine is started by its string name. For Msports matches, 2 seconds after the ad
	/// appears it reports the result (1 for a win, 0 for a loss or draw) and leaves for the title
	/// screen without waiting for a button press.
	/// </summary>
	private IEnumerator _ShowRectangle(float _time)
	{
		yield return new WaitForSeconds (_time);
		AdManager.Instance.ShowRectangle(true);

		yield return new WaitForSeconds (2f);
		if(TitleBattleConnect.matchKind == TitleBattleConnect.MATCH_KIND.MSPORTS){
			if(resultType == ResultType.WIN){
				SingletonCustom<MsportsManager>.Instance.SendResult (1);
			}

			if(resultType == ResultType.LOSE){
				SingletonCustom<MsportsManager>.Instance.SendResult (0);
			}

			if(resultType == ResultType.DRAW){
				SingletonCustom<MsportsManager>.Instance.SendResult (0);
			}

			clickFlg = true;
			GameSaveData.SetRematchFlg (false);
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
			PhotonNetwork.Disconnect();
		}
	}

	/// <summary>
	/// Disconnects after 3 seconds unless a button has already left the screen, which disconnects
	/// by itself.
	/// </summary>
	private IEnumerator _Disconnect()
	{
		yield return new WaitForSeconds (3f);

		if(!clickFlg){
			PhotonNetwork.Disconnect();
		}
	}

	/// <summary>
	/// The sprite grows from scale 0 to 1 over 0.5 seconds. When it finishes, iTween sends
	/// OnComplete_ResultAnimation to this object, which starts the record animation.
	/// </summary>
	private void ResultAnimation_Win()
	{
		mWinSprite.gameObject.transform.SetLocalScale (0f, 0f, 0f);
		mWinSprite.gameObject.SetActive (true);
		mWinEffect.Play ();
		iTween.ScaleTo (mWinSprite.gameObject, iTween.Hash (
			"x", 1,
			"y", 1,
			"z", 1,
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack,
			"oncomplete", "OnComplete_ResultAnimation",
			"oncompletetarget", this.gameObject
		));
	}
	/// <summary>
	/// Same as the win animation but with a linear ease and no overshoot.
	/// </summary>
	private void ResultAnimation_Lose()
	{
		mLoseSprite.gameObject.transform.SetLocalScale (0f, 0f, 0f);
		mLoseSprite.gameObject.SetActive (true);
		mLoseEffect.Play ();
		iTween.ScaleTo (mLoseSprite.gameObject, iTween.Hash (
			"x", 1,
			"y", 1,
			"z", 1,
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "OnComplete_ResultAnimation",
			"oncompletetarget", this.gameObject
		));
	}
	/// <summary>
	/// Fades the draw sprite's alpha from 0 to 1 over 1 second through OnUpdateColor. It has no
	/// oncomplete callback, so a draw never starts BattleRecordAnimation.
	/// </summary>
	private void ResultAnimation_Draw()
	{
		mDrawSprite.color = new Color (1f, 1f, 1f, 0f);
		mDrawSprite.gameObject.SetActive (true);
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"from", 0,
			"to", 1,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "OnUpdateColor"
		));
	}

	private void OnUpdateColor(float _value)
	{
		mDrawSprite.color = new Color (1f, 1f, 1f, _value);
	}

	/// <summary>
	/// Friend matches skip the record animation, because RecordUpdate leaves their counts
	/// unchanged.
	/// </summary>
	private void OnComplete_ResultAnimation()
	{
		if(TitleBattleConnect.matchKind == TitleBattleConnect.MATCH_KIND.FRIEND){
			return;
		}

		StartCoroutine (BattleRecordAnimation());
	}

	/// <summary>
	/// The rate counts from beforeRate up or down to the saved rate over 0.5 seconds. After that,
	/// each digit cell turns to 180 degrees, its text and colour are swapped 0.3 seconds later once
	/// the turn (0.2 seconds) is done, and it turns back to 360. The streak label is flipped in the
	/// same way. The else branch runs after a loss, since BattleWin is true only after a win.
	/// </summary>
	private IEnumerator BattleRecordAnimation()
	{
		if(BattleWin){
			iTween.ValueTo (this.gameObject, iTween.Hash (
				"from", beforeRate,
				"to", GameSaveData.GetUserData_Rate(GameSaveData.UserType.My),
				"time", 0.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "OnUpdate_RateNum"
			));

			yield return new WaitForSeconds (0.6f);
			for(int i=0; i<mWinText.Length; i++){
				iTween.RotateTo(mWinText[i].gameObject, iTween.Hash(
					"y", 180,
					"time", 0.2f,
					"easetype", iTween.EaseType.linear
				));
			}

			yield return new WaitForSeconds (0.3f);
			SetDigitNum (mWinText, afterWin);
			for(int i=0; i<mWinText.Length; i++){
				mWinText[i].color = Color.red;
				iTween.RotateTo(mWinText[i].gameObject, iTween.Hash(
					"y", 360,
					"time", 0.2f,
					"easetype", iTween.EaseType.linear
				));
			}

			yield return new WaitForSeconds (0.3f);
			iTween.RotateTo(mStreakText.gameObject, iTween.Hash(
				"y", 180,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear
			));
			
			yield return new WaitForSeconds (0.3f);
			// After a win the streak is at least 1; a value of 1 shows no label.
			if(afterStreak <= 1){
				mStreakText.text = string.Empty;
			}else if(afterStreak > 1){
				mStreakText.text = "<color=red>" + afterStreak + "連勝中</color>";
			}
			iTween.RotateTo(mStreakText.gameObject, iTween.Hash(
				"y", 360,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear
			));
		}else{
			iTween.ValueTo (this.gameObject, iTween.Hash (
				"from", beforeRate,
				"to", GameSaveData.GetUserData_Rate(GameSaveData.UserType.My),
				"time", 0.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "OnUpdate_RateNum"
			));
			
			yield return new WaitForSeconds (0.6f);
			for(int i=0; i<mLoseText.Length; i++){
				iTween.RotateTo(mLoseText[i].gameObject, iTween.Hash(
					"y", 180,
					"time", 0.2f,
					"easetype", iTween.EaseType.linear
				));
			}
			
			yield return new WaitForSeconds (0.3f);
			SetDigitNum (mLoseText, afterLose);
			for(int i=0; i<mLoseText.Length; i++){
				mLoseText[i].color = Color.blue;
				iTween.RotateTo(mLoseText[i].gameObject, iTween.Hash(
					"y", 360,
					"time", 0.2f,
					"easetype", iTween.EaseType.linear
				));
			}
			
			yield return new WaitForSeconds (0.3f);
			iTween.RotateTo(mStreakText.gameObject, iTween.Hash(
				"y", 180,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear
			));
			
			yield return new WaitForSeconds (0.3f);
			// After a loss the streak is at most -1; for example, -4 shows the blue label with 4.
			if(afterStreak >=-1){
				mStreakText.text = string.Empty;
			}else if(afterStreak<-1){
				mStreakText.text = "<color=blue>" + Mathf.Abs(afterStreak) + "連敗中</color>";
			}
			iTween.RotateTo(mStreakText.gameObject, iTween.Hash(
				"y", 360,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear
			));
		}
	}

	/// <summary>
	/// Called by iTween on every frame of the rate count. Casting to int truncates the value, so it
	/// shows whole numbers on the way.
	/// </summary>
	private void OnUpdate_RateNum(float _value)
	{
		SetDigitNum (mRateText, (int)_value);
	}

	/// <summary>
	/// The rematch flag and the scene change wait in CallbackClosedInterstitial until the
	/// interstitial closes.
	/// </summary>
	public void ClickRetryButton()
	{
		clickFlg = true;

		AdManager.Instance.ShowInterstitial(CallbackClosedInterstitial);
		AdManager.Instance.ShowRectangle (false);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f,1f,1f);
	}

	private void CallbackClosedInterstitial()
	{
		GameSaveData.SetRematchFlg (true);
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
		PhotonNetwork.Disconnect();
	}
	
	public void ClickReturnButton()
	{
		clickFlg = true;
		GameSaveData.SetRematchFlg (false);
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f,1f,1f);
		PhotonNetwork.Disconnect();
	}
	
	public void ClickRepryButton()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f,1f,1f);
		SingletonCustom<RepryManager>.Instance.ClickRepryButton ();
	}
	
	/// <summary>
	/// Reads the saved record, which RecordUpdate has already updated, so the shared text shows the
	/// record after this match.
	/// </summary>
	public void ClickSNSButton()
	{
		int win = GameSaveData.GetUserData_Win (GameSaveData.UserType.My);
		int lose = GameSaveData.GetUserData_Lose (GameSaveData.UserType.My);
		int rate = GameSaveData.GetUserData_Rate (GameSaveData.UserType.My);
		SocialConnector.SocialConnector.Share("新作アプリ「消しゴム落とし 戦」" + System.Environment.NewLine + 
				"現在:" + win + "勝" + lose + "敗 レート" + rate + System.Environment.NewLine + 
				"https://play.google.com/store/apps/details?id=com.example.droperaserbattle", null, null);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f,1f,1f);
	}

	/// <summary>
	/// Reads both players' data from OnlineState and saves the new record. In friend matches
	/// rateValue stays 0, and the counts and streak are saved unchanged apart from the 999999 cap.
	/// </summary>
	public static void RecordUpdate(ResultType _type)
	{
		int win = OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum ()].win;
		int lose = OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum ()].lose;
		if(win > 999999){win = 999999;}
		if(lose > 999999){lose = 999999;}
		int rate = OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum ()].rate;
		int rivalRate = OnlineState.playerDataList[(int)OnlineState.GetRivalPlayerNum ()].rate;
		int streak = OnlineState.playerDataList[(int)OnlineState.GetMyPlayerNum ()].streak;
		float afterRate = rate;
		float rateValue = 0;
		
		beforeRate = rate;
		beforeStreak = streak;
		beforeWin = win;
		beforeLose = lose;
		
		if(TitleBattleConnect.matchKind != TitleBattleConnect.MATCH_KIND.FRIEND){		
			if(_type == ResultType.WIN){
				win++;
				if(streak>=0){streak++;}else{streak=1;}
				// Beating a higher-rated rival earns more points. For example, at rate 1500
				// against 1600: 16 + 100 × 0.04 = 20, giving 1520. Against 1000: 16 − 20 = −4,
				// which is raised to the minimum of 5.
				rateValue = 16f + ((float)rivalRate - (float)rate) * 0.04f;
				if(rateValue<5){rateValue = 5;}
				afterRate += rateValue;
				BattleWin = true;
			}
			
			if(_type == ResultType.LOSE){
				lose++;
				if(streak<=0){streak--;}else{streak=-1;}
				// Losing to a lower-rated rival costs more points. For example, at 1500 against
				// 1600: 16 − 4 = 12, giving 1488. At 1700 against 1500: 24, which is capped at 20.
				rateValue = 16f + ((float)rate - (float)rivalRate) * 0.04f;
				if(rateValue>20){rateValue = 20;}
				afterRate -= rateValue;
				BattleWin = false;
			}

			if(_type == ResultType.DRAW){
				streak = 0;
				BattleWin = false;
			}
		}
		
		// The stored rate is truncated, so for example 1500 + 12.4 is saved as 1512.
		plusRate = (int)rateValue;
		afterStreak = streak;
		afterWin = win;
		afterLose = lose;
		
		GameSaveData.SetUserData_Win (GameSaveData.UserType.My, win);
		GameSaveData.SetUserData_Lose (GameSaveData.UserType.My, lose);
		GameSaveData.SetUserData_Rate (GameSaveData.UserType.My, (int)afterRate);
		GameSaveData.SetUserData_Streak (GameSaveData.UserType.My, streak);
	}
	
	/// <summary>
	/// Fills the cells from the highest place down, taking each digit by dividing by the place
	/// value and subtracting it. Cells above the number's length are left blank, so there are no
	/// leading zeros. For example, 305 in four cells gives blank, "3", "0", "5".
	/// </summary>
	void SetDigitNum(TextMesh[] _text, int _num)
	{
		int val = _num;
		string str = _num.ToString ();
		for(int i = _text.Length - 1; i >= 0; i--){
			int digitNum = val / SET_DIGIT_NUM[i];
			
			if(str.Length - 1 >= i){
				_text[i].text = digitNum.ToString();
				val -= SET_DIGIT_NUM[i] * digitNum;
			}else{
				_text[i].text = string.Empty;
			}
		}
	}
}
