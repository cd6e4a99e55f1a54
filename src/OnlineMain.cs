/*
 * Runs the online lobby screen: Show resets the panels off screen, picks a starting state from
 * PlayerPrefs and the scene's previous state, and slides the panels in half a second later; Hide
 * slides them back out and deactivates the frame. StateType is the shared state that
 * OnApplicationPause, FindRival and the click handlers check, and the click handlers only act
 * while it is NONE. PlayFase1 runs the versus animation, then writes the battle settings and both
 * players' names and titles to PlayerPrefs before handing over to the battle. CheckAchieve turns
 * eraser counts, OnlineUserData counters and the player's win/loss record into unlocked
 * achievements, between a load and a save of the new-achievement list.
 */
using UnityEngine;
using System.Collections;
using System;

public class OnlineMain : MonoBehaviour
{
	/// <summary>
	/// The screen's own state: NONE is idle and accepts button clicks, and each other value marks
	/// an action or check in progress.
	/// </summary>
	public enum STATE_TYPE
	{
		NONE,
		WIN_CHECK,
		BATTLE_END,
		POINT_DIALOG,
		FIND_RIVAL,
		APPEAR_RIVAL,
		TITLE,
		RANKING,
		PROFILE,
	}

	/// <summary>
	/// Keys for PlayerPrefs values around a battle; Fase1 writes DEFINE_BATTLE,
	/// DEFINE_BATTLE_RESULT and DEFINE_BATTLE_AI, and Show reads DEFINE_BATTLE back to tell whether
	/// it is returning from a battle.
	/// </summary>
	public const string DEFINE_BATTLE="DEFINE_BATTLE";
	public const string DEFINE_BATTLE_RESULT="DEFINE_BATTLE_RESULT";
	public const string DEFINE_BATTLE_AI="DEFINE_BATTLE_AI";
	public const string DEFINE_BEFORE_WIN="DEFINE_BEFORE_WIN";
	public const string DEFINE_BEFORE_LOSE="DEFINE_BEFORE_LOSE"; 

	/// <summary>
	/// Keys for the two players' names and title strings, written by Fase1 just after the battle is
	/// started.
	/// </summary>
	public const string PREF_MY_NAME="PREF_MY_NAME";
	public const string PREF_RIVAL_NAME="PREF_RIVAL_NAME"; 
	public const string PREF_MY_ACHIEVE="PREF_MY_ACHIEVE";
	public const string PREF_RIVAL_ACHIEVE="PREF_RIVAL_ACHIEVE"; 

	/// <summary>
	/// Set by the click handlers and by Show; while it is anything but NONE, further Return, Find
	/// and Profile clicks do nothing.
	/// </summary>
	public STATE_TYPE StateType=STATE_TYPE.NONE;
	[SerializeField]
	Scene_Online sceneOnline;
	[SerializeField]
	GameObject Frame;

	[SerializeField]
	OnlineUser myUser;
	[SerializeField]
	OnlineUser rivalUser;
	[SerializeField]
	GameObject vs;

	[SerializeField]
	OnlineJapan japan;
	[SerializeField]
	GameObject japanFrame;

	[SerializeField]
	GameObject rivalUserFrame;
	[SerializeField]
	GameObject myUserFrame;
	[SerializeField]
	GameObject buttonFrame;

	[SerializeField]
	TextMesh remainingText;

	[SerializeField]
	GameObject profileBt;
	[SerializeField]
	GameObject newAchieveIcon;

	[SerializeField]
	GameObject buttleNum;

	[SerializeField]
	GameObject rewardBt;

	[SerializeField]
	GameObject helpBt;

	[SerializeField]
	StaminaListManager staminaList;

	private int DailyBattleNum=5;

	/// <summary>
	/// Once CheckAchieve has run with firstFlg false, this stays true and every later call returns
	/// at once.
	/// </summary>
	public bool checkAchieveFlg=false;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// Keeps the VS badge hidden until Fase1 shows it, and sets the new-achievement icon
		// pulsing between its scale and 1.1 every 0.35 s for as long as it exists.
		vs.SetActive (false);
		iTween.ScaleTo(newAchieveIcon, iTween.Hash("x", 1.1f, "y",1.1f, "time", 0.35f,"islocal",true,"looptype",iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}

	// Update is called once per frame
	void Update ()
	{


	}

	void OnApplicationPause (bool pauseStatus)
	{
		// Only the resume case acts: coming back while a rival is on screen shows the disconnect
		// dialog instead of continuing the match.
		if (pauseStatus) {

		}
		else {
			if (StateType == STATE_TYPE.APPEAR_RIVAL) {
				sceneOnline.accessFailedDialog.Show (OnlineAccessFailedDialog.FAILED_TYPE.DISCONNECT);
			}

		}
	}

	/// <summary>
	/// フェーズ0
	/// </summary>
	IEnumerator Fase0 ()
	{
		// Hides the access dialog, waits 0.3 s, then points the map at the rival's address.
		sceneOnline.accessDialog.Hide ();
		yield return new WaitForSeconds (0.3f);

		japan.SetAddress (sceneOnline.rivalData.address);

	}

	public void PlayFase1 ()
	{
		// Starting the coroutine by its string name is what lets StopCoroutine("Fase1") cancel it
		// later.
		StartCoroutine ("Fase1");

	}

	IEnumerator Fase1 ()
	{
		// The waits are cumulative, so the zoom, target effect and fade each get their set time:
		// about 5.5 s after Zoom the players slide in, and about 9.8 s after it the battle starts.
		japan.Zoom ();
		yield return new WaitForSeconds (1);
		japan.StartTargetEffect ();
		yield return new WaitForSeconds (2);
		japan.StartFadeEffect ();
		yield return new WaitForSeconds (1.5f);
		// Moving the fade effect under the scene's transform takes it out of japan's hierarchy, so
		// deactivating japan on the next line does not deactivate it, and it plays on until Stop.
		japan.fadeEffect.transform.parent = sceneOnline.transform;
		japan.gameObject.SetActive (false);
		yield return new WaitForSeconds (1);
		// Puts the player's panel 800 units to the right so the 0.3 s tween below slides it in to
		// x = 10 while the rival's panel moves to x = -10.
		myUser.transform.localPosition = new Vector3 (800, myUser.transform.localPosition.y, myUser.transform.localPosition.z);
		yield return new WaitForSeconds (1);
		japan.fadeEffect.Stop ();
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.ONLINE_VS, false, 0.0f, 1.0f, 1.0f);
		myUser.frame.gameObject.SetActive (true);
		iTween.MoveTo (myUser.gameObject, iTween.Hash ("x", 10, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (rivalUser.gameObject, iTween.Hash ("x", -10, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		// These 10 s easeOutQuad tweens make both panels drift slowly apart to -20 and 20 behind
		// the VS badge; the battle starts long before they end.
		iTween.MoveTo (myUser.gameObject, iTween.Hash ("x", -20, "time", 10, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (rivalUser.gameObject, iTween.Hash ("x", 20, "time", 10, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds (1.5f);
		vs.SetActive (true);
		// The badge starts at 5x scale and, over 0.35 s, shrinks to 1x while turning 740 degrees,
		// a little more than two full turns.
		vs.transform.localScale = new Vector3 (5, 5, vs.transform.localScale.z);
		iTween.ScaleTo (vs, iTween.Hash ("x", 1, "y", 1, "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateAdd (vs, iTween.Hash ("z", 740, "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (2.5f);

		//次のシーンへ移る直前に設定するよ
		PlayerPrefs.SetInt (DEFINE_BATTLE, 1);
		// These writes run before ToBattle in the same frame with no yield, so they are all in
		// place when the battle is entered.
		PlayerPrefs.SetInt (DEFINE_BATTLE_RESULT, 0);
		PlayerPrefs.SetInt (DEFINE_BATTLE_AI, sceneOnline.rivalData.tactics);
		PlusDayBattleNum ();
		sceneOnline.ToBattle ();

		//バトルパラメータセット

		PlayerPrefs.SetString (PREF_MY_NAME, sceneOnline.myData.name);
		PlayerPrefs.SetString (PREF_RIVAL_NAME, sceneOnline.rivalData.name);


		// A title is built from the first column of AchiveList for achieve1, then the
		// AchiveLinkList entry for achieveLink, then the first column for achieve2.
		string myAchieve = OnlineUserData.AchiveList [sceneOnline.myData.achieve1, 0] + OnlineUserData.AchiveLinkList [sceneOnline.myData.achieveLink] + OnlineUserData.AchiveList [sceneOnline.myData.achieve2, 0];
		PlayerPrefs.SetString (PREF_MY_ACHIEVE, myAchieve);

		string rivalAchieve = OnlineUserData.AchiveList [sceneOnline.rivalData.achieve1, 0] + OnlineUserData.AchiveLinkList [sceneOnline.rivalData.achieveLink] + OnlineUserData.AchiveList [sceneOnline.rivalData.achieve2, 0];
		PlayerPrefs.SetString (PREF_RIVAL_ACHIEVE, rivalAchieve);

		PlayerPrefs.Save ();
	}

	private void ClickReturn ()
	{

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);



		// Setting TITLE before ToTitle makes any further click a no-op, so a double tap cannot
		// start the move twice.
		if (StateType == STATE_TYPE.NONE) {
				StateType = STATE_TYPE.TITLE;
				sceneOnline.ToTitle ();
		}
	}

	public void ClickFind ()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02, false, 0.0f, 1.0f, 1.0f);
		// FIND_RIVAL is set first, so FindRival runs once per idle state even if the button is
		// tapped again.
		if (StateType == STATE_TYPE.NONE) {
				StateType = STATE_TYPE.FIND_RIVAL;
				FindRival ();
		}
	}



	private void ClickProfile ()
	{
		// The click sound here plays only when the click is accepted, unlike Return and Find,
		// which play it on every tap.
		if (StateType == STATE_TYPE.NONE) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);
				StateType = STATE_TYPE.PROFILE;
				sceneOnline.ToProfile (0.5f);
		}
	}

	/// <summary>
	/// この画面を表示させる
	/// </summary>
	public void Show ()
	{

		Frame.SetActive (true);

		// The title music is restarted only when it is not already playing, so coming back to this
		// screen does not cut it off.
		if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying (AudioManager.BGM_INDEX.TITLE)) {	
			SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.MAX_NUM);
			SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.TITLE, true, 0.0f, 0.5f, 1.0f);
		}
		japan.DefaultPos ();
		// The panels are put at their off-screen start positions now and slid in by ShowInvoke 0.5
		// s later, which only happens in the idle branch below.
		ShowInit ();

		// The old scene state is saved before MAIN is set, so the else-if below compares against
		// the state the scene came from.
		sceneOnline.StateTypeBefore = sceneOnline.StateType;
		sceneOnline.StateType = Scene_Online.STATE_TYPE.MAIN;

		rivalUser.gameObject.SetActive (false);

		//バトルシーンから戻ってきて、バトル終了チェック中だから常時チェック開始
		if (PlayerPrefs.GetInt (DEFINE_BATTLE, 0) == 1) {
			StateType = STATE_TYPE.BATTLE_END;
			sceneOnline.accessDialog.Show (false, true);
			sceneOnline.battleDialog.ShowFrame ();

		} else if (sceneOnline.StateTypeBefore == Scene_Online.STATE_TYPE.MAIN) {
			StateType = STATE_TYPE.WIN_CHECK;
			sceneOnline.accessDialog.Show (false, true);
		} else {
			StateType = STATE_TYPE.NONE;
			SetMyData ();

			// Passing false sets checkAchieveFlg, so only the first Show in the idle branch
			// recomputes achievements; later ones skip it.
			CheckAchieve (false);


			if (OnlineUserData.CheckNewAchieve ()) {
				newAchieveIcon.SetActive (true);
			} else {
				newAchieveIcon.SetActive (false);
			}

			Invoke ("ShowInvoke", 0.5f);
			// The main help dialog is shown only while this key is 0, and setting it to 1 right
			// away means it appears on the first visit only.
			if (PlayerPrefs.GetInt ("DEFINE_FIRST_HELP_MAIN", 0) == 0) {
				sceneOnline.helpDialog.Show (OnlineHelpDialog.DIALOG_TYPE.HELP_MAIN);
				PlayerPrefs.SetInt ("DEFINE_FIRST_HELP_MAIN", 1);
			}
		}

		// Clearing the flag on every Show means a later Show does not take the after-battle branch
		// again unless another battle sets it.
		PlayerPrefs.SetInt (DEFINE_BATTLE, 0);
		PlayerPrefs.Save ();

	}

	/// <summary>
	/// この画面を初期位置に戻す
	/// </summary>
	private void ShowInit ()
	{
		// These are the off-screen positions Hide tweens back to; ShowInvoke moves all four panels
		// to local (0, 0) from here.
		japanFrame.transform.localPosition = new Vector3 (0, 660, japanFrame.transform.localPosition.z);
		rivalUserFrame.transform.localPosition = new Vector3 (0, 550, rivalUserFrame.transform.localPosition.z);
		myUserFrame.transform.localPosition = new Vector3 (0, -760, myUserFrame.transform.localPosition.z);
		buttonFrame.transform.localPosition = new Vector3 (0, -300, buttonFrame.transform.localPosition.z);
	}

	private void ShowInvoke ()
	{
		iTween.MoveTo (japanFrame, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (rivalUserFrame, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (myUserFrame, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (buttonFrame, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
	}

	public void Hide (float time)
	{
		// Each panel takes 0.4 s to move back off screen; if time is under 0.4, HideInvoke
		// deactivates Frame before the panels finish moving.
		iTween.MoveTo (japanFrame, iTween.Hash ("x", 0, "y", 660f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (rivalUserFrame, iTween.Hash ("x", 0, "y", 550f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (myUserFrame, iTween.Hash ("x", 0, "y", -760f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (buttonFrame, iTween.Hash ("x", 0, "y", -300f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));

		Invoke ("HideInvoke", time);
	}

	private void HideInvoke ()
	{
		Frame.SetActive (false);
	}

	private bool IsPlayBattle ()
	{
		// At least one stamina point allows a battle; with none, a yes/no dialog opens in which
		// the first button sends PlayVideoAdChallenge to this GameObject and the second has no
		// target.
		if (GameSaveData.GetStaminaNum () >= 1) {
				return true;
		} else {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog ("ハートが足りません" + System.Environment.NewLine + "動画を見て" + System.Environment.NewLine + "全回復しますか？", new[] {
				gameObject,
				null
			}, new[] {
				"PlayVideoAdChallenge",
				string.Empty
			}, new[] {
				"はい",
				"いいえ"
			}, -1f, false, 0.3f);

			return false;
		}
	}

	private void PlusDayBattleNum ()
	{
	}

	public void MinusDayBattleNum ()
	{
	}

	private int GetDayBattleNum ()
	{

		return 0;
	}


	private void SetMyData ()
	{
		// Copies the player's data into the panel setters, and Commit is called after every setter
		// so the panel is refreshed once all values are in.
		myUser.SetAchieve (sceneOnline.myData.achieve1, sceneOnline.myData.achieve2, sceneOnline.myData.achieveLink);
		myUser.SetName (sceneOnline.myData.name);
		myUser.SetGender (sceneOnline.myData.gender);
		myUser.SetAge (sceneOnline.myData.age);
		myUser.SetBattle (sceneOnline.myData.win, sceneOnline.myData.lose);
		myUser.Commit ();
	}

	private void SetRivalData ()
	{
		rivalUser.SetAchieve (sceneOnline.rivalData.achieve1, sceneOnline.rivalData.achieve2, sceneOnline.rivalData.achieveLink);
		rivalUser.SetName (sceneOnline.rivalData.name);
		rivalUser.SetGender (sceneOnline.rivalData.gender);
		rivalUser.SetAge (sceneOnline.rivalData.age);
		rivalUser.SetBattle (sceneOnline.rivalData.win, sceneOnline.rivalData.lose);
		rivalUser.Commit ();
	}

	public void FindRival ()
	{
		// While a rival is already showing, the search is not restarted; otherwise the map starts
		// picking at random, the online menu music replaces what was playing, and the access
		// dialog opens.
		if (StateType == STATE_TYPE.APPEAR_RIVAL) {

		} else {
			japan.RandomStart ();
			SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.MAX_NUM);
			SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.ONLINE_MENU, true, 0.0f, 0.5f, 1.0f);
			sceneOnline.accessDialog.Show (true, false);
		}
	}

	public void CheckAchieve (bool firstFlg = false)
	{
		// firstFlg true runs all checks without setting the flag, so a later call with false still
		// runs, and the address, subject and club part at the end is skipped.
		if (checkAchieveFlg) {
			return;
		}
		if (!firstFlg) {
			checkAchieveFlg = true;
		}

		// New-achievement state is loaded before any OpenAchieveType or OpenAchieve call and saved
		// at the end, so every unlock in this call lands in one load/save pair.
		OnlineUserData.LoadNewAchieve ();

		int eraserNum;

		//イレーサー系
		eraserNum = SingletonCustom<GlobalEraserManager>.Instance.GetOpenEraserCount (GlobalEraserManager.EraserType.ALL);

		// The tiers are separate ifs, not else-ifs, so every tier at or below the count opens; for
		// example 55 erasers opens levels 2, 1 and 0, and 9 opens none.
		if (eraserNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_ERASER, 4);
		}
		if (eraserNum >= 70) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_ERASER, 3);
		}
		if (eraserNum >= 50) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_ERASER, 2);
		}
		if (eraserNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_ERASER, 1);
		}
		if (eraserNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_ERASER, 0);
		}

		eraserNum = SingletonCustom<GlobalEraserManager>.Instance.GetOpenEraserCount (GlobalEraserManager.EraserType.SPECIAL);
		if (eraserNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_SPECIAL_ERASER, 2);
		}
		if (eraserNum >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_SPECIAL_ERASER, 1);
		}
		if (eraserNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_SPECIAL_ERASER, 0);
		}

		eraserNum = SingletonCustom<GlobalEraserManager>.Instance.GetOpenEraserCount (GlobalEraserManager.EraserType.DELUXE);
		if (eraserNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_DELUXE_ERASER, 2);
		}
		if (eraserNum >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_DELUXE_ERASER, 1);
		}
		if (eraserNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_DELUXE_ERASER, 0);
		}
		// Seasons are checked as 1 to 12, while the achievement index is zero-based, so season 1
		// opens index 0 and season 12 opens index 11.
		for (int i = 0; i < 12; i++) {
			if (SingletonCustom<GlobalEraserManager>.Instance.IsOpenAllSeasonEraser (i + 1)) {
				OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_SEASON_ERASER, i);
			}
		}
		//シングルエリアクリア系
		int clearSingleAreaNum = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA);

		// Counts come from OnlineUserData's stored counters rather than the eraser manager; 100
		// area clears opens levels 3, 2, 1 and 0.
		if (clearSingleAreaNum >= 300) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA, 4);
		}
		if (clearSingleAreaNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA, 3);
		}
		if (clearSingleAreaNum >= 60) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA, 2);
		}
		if (clearSingleAreaNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA, 1);
		}
		if (clearSingleAreaNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.CLEAR_SINGLE_AREA, 0);
		}

		//オンライン対戦系
		int onlineBattleWinNum = sceneOnline.myData.win;
		// Wins come from the player's own online record and have eleven tiers, 0 to 10; 700 wins
		// reaches the 600 tier, so levels 5 down to 0 open.
		if (onlineBattleWinNum >= 10000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 10);
		}
		if (onlineBattleWinNum >= 5000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 9);
		}
		if (onlineBattleWinNum >= 3000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 8);
		}
		if (onlineBattleWinNum >= 1000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 7);
		}
		if (onlineBattleWinNum >= 777) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 6);
		}

		if (onlineBattleWinNum >= 600) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 5);
		}
		if (onlineBattleWinNum >= 300) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 4);
		}
		if (onlineBattleWinNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 3);
		}
		if (onlineBattleWinNum >= 60) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 2);
		}
		if (onlineBattleWinNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 1);
		}
		if (onlineBattleWinNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 0);
		}
		//オンライン負け
		int onlineBattleLoseNum = sceneOnline.myData.lose;
		// Losses use seven tiers, 0 to 6; 65 losses opens levels 2, 1 and 0.
		if (onlineBattleLoseNum >= 1000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 6);
		}
		if (onlineBattleLoseNum >= 600) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 5);
		}
		if (onlineBattleLoseNum >= 300) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 4);
		}
		if (onlineBattleLoseNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 3);
		}
		if (onlineBattleLoseNum >= 60) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 2);
		}
		if (onlineBattleLoseNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 1);
		}
		if (onlineBattleLoseNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 0);
		}
		//オンライン勝負数
		int onlineBattleNum = onlineBattleWinNum + onlineBattleLoseNum;
		if (onlineBattleNum >= 10000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 8);
		}
		if (onlineBattleNum >= 5000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 7);
		}
		if (onlineBattleNum >= 3000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 6);
		}
		if (onlineBattleNum >= 1000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 5);
		}
		if (onlineBattleNum >= 500) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 4);
		}
		if (onlineBattleNum >= 200) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 3);
		}
		if (onlineBattleNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 2);
		}
		if (onlineBattleNum >= 50) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 1);
		}
		if (onlineBattleNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 0);
		}

		//ホームラン系
		int hormRunNum = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.HORMRUN);
		// Each of the counters below has a single achievement at index 0 that opens once its
		// threshold is reached.
		if (hormRunNum >= 1) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.HORMRUN, 0);
		}


		//掴む系
		int snapNum = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.SNAP_NUM);
		if (snapNum >= 30) {			
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.SNAP_NUM, 0);
		}
		//先制
		int firstAttackNum = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.FIRST_ATTACK_NUM);
		if (firstAttackNum >= 1) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.FIRST_ATTACK_NUM, 0);
		}
		//OB
		int dropObjectNum = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.DROP_OBJECT);
		if (dropObjectNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.DROP_OBJECT, 0);
		}
		int winInsect = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_INSECT);
		if (winInsect >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_INSECT, 0);
		}
		int winSushi = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_SUSHI);
		if (winSushi >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_SUSHI, 0);
		}
		int winCake = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_CAKE);
		if (winCake >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_CAKE, 0);
		}

		int winNormalCombo = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_NORMAL_COMBO_ERASER);
		if (winNormalCombo >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_NORMAL_COMBO_ERASER, 0);
		}

		int winRobo = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_ROBO);
		if (winRobo >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_ROBO, 0);
		}

		int winCar = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_CAR);
		if (winCar >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_CAR, 0);
		}

		int winAirPlane = OnlineUserData.GetAchieveInt (OnlineUserData.ACHIEVE_TYPE.WIN_AIRPLANE);
		if (winAirPlane >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WIN_AIRPLANE, 0);
		}

		// This part runs only when firstFlg is false and unlocks achievements from the player's
		// profile by id instead of by type and level.
		if (!firstFlg) {

			int add = sceneOnline.myData.address;
			// The achievement id is the address value plus 114, so address 3 gives id 117; the
			// subject works the same way with 172.
			int insertAdd = 114;
			for (int i = 0; i < OnlineUserData.AddressList.Length; i++) {
				OnlineUserData.OpenAchieve (add + insertAdd, false);
			}

			int subj = sceneOnline.myData.subject;
			int insertSubj = 172;
			for (int i = 0; i < OnlineUserData.SubjectList.Length; i++) {
				OnlineUserData.OpenAchieve (subj + insertSubj, false);
			}

			// Each club value 0 to 18 maps to a fixed id: 10 gives 178, 15 opens both 197 and 198,
			// and any other value opens nothing.
			switch (sceneOnline.myData.club) {
			case 0:
				OnlineUserData.OpenAchieve (183, false);
				break;
			case 1:
				OnlineUserData.OpenAchieve (184, false);
				break;
			case 2:
				OnlineUserData.OpenAchieve (185, false);
				break;
			case 3:
				OnlineUserData.OpenAchieve (186, false);
				break;
			case 4:
				OnlineUserData.OpenAchieve (187, false);
				break;
			case 5:
				OnlineUserData.OpenAchieve (188, false);
				break;
			case 6:
				OnlineUserData.OpenAchieve (189, false);
				break;
			case 7:
				OnlineUserData.OpenAchieve (190, false);
				break;
			case 8:
				OnlineUserData.OpenAchieve (191, false);
				break;
			case 9:
				OnlineUserData.OpenAchieve (192, false);
				break;
			case 10:
				OnlineUserData.OpenAchieve (178, false);
				break;
			case 11:
				OnlineUserData.OpenAchieve (193, false);
				break;
			case 12:
				OnlineUserData.OpenAchieve (194, false);
				break;
			case 13:
				OnlineUserData.OpenAchieve (195, false);
				break;
			case 14:
				OnlineUserData.OpenAchieve (196, false);
				break;
			case 15:
				OnlineUserData.OpenAchieve (197, false);
				OnlineUserData.OpenAchieve (198, false);
				break;
			case 16:
				OnlineUserData.OpenAchieve (199, false);
				break;
			case 17:
				OnlineUserData.OpenAchieve (200, false);
				break;
			case 18:
				OnlineUserData.OpenAchieve (201, false);
				break;
			}
		}

		// Writes back the new-achievement list that the opens above have updated.
		OnlineUserData.SaveNewAchieve ();
	}
}
