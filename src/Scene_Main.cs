/*
 * Runs the main battle scene as a chain of states on the inherited state machine. Init resets
 * saved flags and audio, starts replay recording and allocates a screen-sized capture texture.
 * From there control moves through stage creation, an optional start direction, a per-frame end
 * check, a camera zoom on the winner and a result screen. PlayerPrefs keys (SINGLE_MODE_FLG,
 * CONTINUE_FLG, DEFINE_BATTLE, ENDLESS_RESTART_FLG) pick the branch at each step and persist
 * beyond the scene. Static helpers expose the stage number, area number and flags to other code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーン：メイン
/// </summary>
public class Scene_Main : StateBaseClassPhoton
{
	/// <summary>
	/// エンドレスフラグ
	/// </summary>
	public const string ENDLESS_STAGE_FLG = "ENDLESS_STAGE_FLG";
	/// <summary>
	/// エンドレスリスタートフラグ
	/// </summary>
	public const string ENDLESS_RESTART_FLG = "ENDLESS_RESTART_FLG";

	/// <summary>
	/// ゲームタイプ
	/// </summary>
	private enum GAME_TYPE
	{
		SINGLE,
		MULTI,
		ONLINE,
	}

	/// <summary>
	/// マルチリザルト
	/// </summary>
	private GameObject mMultiResultObjPref = null;
	/// <summary>
	/// Each ...Pref field caches a resource loaded on first use, and its paired field holds the
	/// single instance made from it, so repeated visits to a state reuse both.
	/// </summary>
	private GameObject mMultiResultObject = null;

	private GameObject mOnlineResultObjPref = null;
	private GameObject mOnlineResultObject = null;

	/// <summary>
	/// Loaded from "UI/ResultEndlessFailedAnchor" and instantiated under mUIAnchor, only when
	/// round-1 mode is off.
	/// </summary>
	private ResultEndlessFailedManager mResultEndlessFailedObjPref = null;
	private ResultEndlessFailedManager mResultEndlessFailedObject = null;

	private PauseMenuManager mSingleMenuObjPref = null;
	private PauseMenuManager mSingleMenuObject = null;

	private PauseMenuManager mMultiMenuObjPref = null;
	private PauseMenuManager mMultiMenuObject = null;

	private GameStart mStartDirectionPref = null;
	private GameStart mStartDirection = null;

	private EndlessNextStage mEndlessNextStage;

	public Main3DObjectManger mMain3DObjectManger;

	/// <summary>
	/// Set when the end check sees the game end; cleared by Init and by EndlessNextStageInit.
	/// </summary>
	private bool mGameEndFlg = false;

	public tk2dButtonController mPauseBtn;
	public tk2dButtonController mScreenShotBtn;

	/// <summary>
	/// Allocated once in Init and passed by ref to ScreenShotManager.Shot on each capture.
	/// </summary>
	private Texture2D mScreenShotTex = null;

	/// <summary>
	/// Static, so its value outlives this instance; Init sets it to true.
	/// </summary>
	public static bool mEndlessFlg = false;

	private float[] mEndlessStageNumEffectRate =
	{
		1.0f, 1.2f, 1.4f, 1.6f, 1.9f, 2.3f, 2.7f, 3.2f, 3.7f, 4.0f
	};

	/// <summary>
	/// Static boss flag; Init resets it to false, and other code reads and writes it through
	/// GetBossDeathFlg and SetBossDeathFlg.
	/// </summary>
	private static bool mBossDeathFlg = false;

	public MainStageManager mMainStageManager;
	public GameObject mMainScreenObject;

	[Label("UIアンカー")]
	[SerializeField]
	Transform mUIAnchor;

	[Label("バックフェード")]
	[SerializeField]
	GameObject mBackFade;

	[Label("通信失敗ダイアログ")]
	[SerializeField]
	GameObject mAccessFailedDialog;

	private System.DateTime saveTime;
	private int checkReadyCount = 0;
	private bool initPhoton = false;

	/// <summary>
	/// Used only by the two debug buttons; both share this prefab field.
	/// </summary>
	private GameObject mBattleResultPref = null;
	private GameObject mBattleResultObject = null;

	public override void Init()
	{
		SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(mMainStageManager.GetStageCamera());
		SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
		SingletonCustom<RepryManager>.Instance.PlayRecording();
		// After these writes, SINGLE_MODE_FLG reads as 0 until another writer changes it, so the
		// state methods below take their non-single branches.
		PlayerPrefs.SetInt(ENDLESS_STAGE_FLG, 1);
		PlayerPrefs.SetInt("SINGLE_MODE_FLG", 0);
		GameSaveData.SetRound1Mode(false);

		// Writes the preference changes above to storage before the scene continues.
		PlayerPrefs.Save();

		// Clearing the restart flag makes the first pass through StateCreateObjectEndlessStage
		// choose the start direction.
		SetEndlessStartFlg(false);
		mEndlessFlg = true;
		SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.ONLINE_MAIN, true, 0.0f, Define.BGM_VOLUME, 1.0f);
		mGameEndFlg = false;
		mBossDeathFlg = false;
		// Sized to the screen at this moment, ARGB32, with no mipmaps.
		mScreenShotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
	}

	public void Init_Photon()
	{
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG", 0) == 1) {
			SetState(StateCreateObjectEndlessStage, true);
		} else {
			SetState(StateCreateObjectEndlessStage, true);
		}

		// A play is counted only when the restart flag is clear, so re-entering with the flag set
		// does not add to the endless play count.
		if (!IsEndlessStartFlg()) {
			GameSaveData.AddEndlessPlayNum();
		}
	}

	/// <summary>
	/// Called over Photon as an RPC; each call raises checkReadyCount by one.
	/// </summary>
	[PunRPC]
	public void CheckReady()
	{
		checkReadyCount++;
	}

	void StatePause()
	{

	}

	public void ClickMenuButton()
	{
	}

	public void ClickScreenShotButton()
	{
		// Pauses at GAME level and plays the OK sound before the capture coroutine starts.
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

		if (mResultEndlessFailedObject != null && mResultEndlessFailedObject.gameObject.activeSelf) {
			Debug.Log("リザルト");
		}

		StartCoroutine(ScreenShot());
	}

	IEnumerator ScreenShot()
	{
		// Waiting for end of frame lets the current frame finish rendering before
		// ScreenShotManager captures it.
		yield return new WaitForEndOfFrame();

		var path = SingletonCustom<ScreenShotManager>.Instance.Shot(ref mScreenShotTex, "JPG");

		yield return new WaitForEndOfFrame();

		// Stores the returned path, then shows the preview one frame end after the capture.
		SingletonCustom<ScreenShotManager>.Instance.SetTexturePath(path);
		SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot(true);
	}

	/// <summary>
	/// Declared with new, hiding the base Update; calling base.Update keeps the inherited state
	/// processing running.
	/// </summary>
	private new void Update()
	{
		base.Update();
	}

	IEnumerator _GamePause(float _waitTime)
	{
		// Delays the GAME-level pause by _waitTime seconds.
		yield return new WaitForSeconds(_waitTime);
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
	}

	public void ReturnTitle()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
	}

	void StateCreateEndlessStage()
	{
		SetState(StateCreateObjectEndlessStage, true);
		mIntervalTime = 1.0f;
	}

	/// <summary>
	/// Builds the stage: single mode passes (true, 0, 2) and shows area number stage + 1, while
	/// other modes pass (false, 5, 2). Then it hands the stage camera to MainEraserManager and
	/// starts the erasers' appearance.
	/// </summary>
	void StateCreateObjectEndlessStage()
	{
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG", 0) == 1) {
			mMain3DObjectManger.CreateObjectEndlessStage(true, 0, 2);
			SingletonCustom<MainScreenManager>.Instance.SetNowAreaNum(GetEndlessStageNum() + 1);
		} else {
			mMain3DObjectManger.CreateObjectEndlessStage(false, 5, 2);
		}

		SingletonCustomPhoton<MainEraserManager>.Instance.Set3DCamera(mMainStageManager.GetStageCamera());
		SingletonCustomPhoton<MainEraserManager>.Instance.STATE_ERASER_APPER();

		// On the first pass the restart flag is clear: a fresh start, or any non-single game,
		// plays the start direction and sets the flag, so later re-entries from UpdateStageNum go
		// straight to the end check.
		if (!IsEndlessStartFlg()) {
			if (PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0) {
				SetState(StateEndlessStartDirection, true);
				SetEndlessStartFlg(true);
			} else if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
				SetState(StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
				// A continued single game resumes with the turn saved as an int under
				// SAVE_PLAYER_TURN, cast back to PLAYER_TYPE.
				SingletonCustomPhoton<MainEraserManager>.Instance.SetNowTurn((MainEraserManager.PLAYER_TYPE)PlayerPrefs.GetInt("SAVE_PLAYER_TURN"));
				SingletonCustomPhoton<MainEraserManager>.Instance.SetGameStartFlg(true);
			}
		} else {
			SetState(StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
		}

		mIntervalTime = 0.8f;
	}

	void StateEndlessStartDirection()
	{
		if (mStartDirection == null) {
			if (mStartDirectionPref == null) {
				mStartDirectionPref = (Resources.Load("Direction/StartDirection") as GameObject).GetComponent<GameStart>();
			}
			// The prefab's stored position is added as an offset from this object, and the
			// instance is parented to it.
			mStartDirection = GameObject.Instantiate<GameStart>(mStartDirectionPref, (transform.position + mStartDirectionPref.transform.position), Quaternion.identity);
			mStartDirection.transform.parent = transform;
		}

		mStartDirection.STATE_START();

		SetState(StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
		mIntervalTime = mStartDirection.GetDirectionTime();
		mIntervalTime = 1.0f;
	}

	/// <summary>
	/// Consumes CONTINUE_FLG in single mode, so the next load of the scene starts a fresh game
	/// instead of continuing again.
	/// </summary>
	void StateCheckEndlessGaemEndInit()
	{
		SingletonCustomPhoton<MainEraserManager>.Instance.SetGameStartFlg(true);

		if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
			PlayerPrefs.SetInt("CONTINUE_FLG", 0);
		}
	}

	void StateCheckEndlessGaemEnd()
	{
		// Once more than 1.0 of state time has passed, the start flag is set again on every frame.
		if (mStateTime > 1.0f) {
			SingletonCustomPhoton<MainEraserManager>.Instance.SetGameStartFlg(true);
		}

		if (SingletonCustomPhoton<MainEraserManager>.Instance.GetGameEndFlg()) {
			// The winner is mapped relative to this client. For example, winner PLAYER_2 with
			// local PLAYER_1 gives LOSE, and a winner that is neither player gives DRAW.
			BattleResult.ResultType resultType = BattleResult.ResultType.DRAW;

			if (SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer() == MainEraserManager.PLAYER_TYPE.PLAYER_1) {
				if (OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_1) {
					resultType = BattleResult.ResultType.WIN;
				} else {
					resultType = BattleResult.ResultType.LOSE;
				}
			} else if (SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer() == MainEraserManager.PLAYER_TYPE.PLAYER_2) {
				if (OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_1) {
					resultType = BattleResult.ResultType.LOSE;
				} else {
					resultType = BattleResult.ResultType.WIN;
				}
			} else {
				resultType = BattleResult.ResultType.DRAW;
			}

			BattleResult.RecordUpdate(resultType);

			// Sends user id, name and rate to the network service in every match kind except
			// FRIEND; SendResult only logs the outcome.
			if (TitleBattleConnect.matchKind != TitleBattleConnect.MATCH_KIND.FRIEND) {
				SingletonCustom<NiftyNetwork>.Instance.CallSendBattleData(NiftyNetwork.userId, GameSaveData.GetUserData_Name(GameSaveData.UserType.My), GameSaveData.GetUserData_Rate(GameSaveData.UserType.My), SendResult);
			}

			mIntervalTime = 0.5f;

			mGameEndFlg = true;

			// Setting mGameEndFlg and leaving this state stops the end check from recording the
			// result a second time.
			SetState(StateMultiCameraZoomInit, StateMultiCameraZoom, false);
		}
	}

	void SendResult(NiftyNetwork.ReturnData _data)
	{
		if (_data.result == NiftyNetwork.RESULT.SUCCESS) {
			Debug.Log("成功！");
		} else {
			Debug.Log("失敗！");
		}
	}

	/// <summary>
	/// Hides the menu for the current mode and deletes every stage object before the next stage is
	/// built.
	/// </summary>
	void StateResultEndlessClearInit()
	{
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
			ShowMenuSingle(false);
		} else {
			ShowMenuMulti(false);
		}
		mMain3DObjectManger.AllDeleteObject();
	}

	void StateResultEndlessClear()
	{
		// A menu that was never created counts as hidden, so the state moves on at once in that
		// case.
		if (!IsShowMenuSingle() && !IsShowMenuMulti()) {
			Debug.Log("StateResultClearInit");
			SetState(EndlessNextStageInit, EndlessNextStage, false);
		}
	}

	public void EndlessNextStageInit()
	{
		mGameEndFlg = false;
		// Shows the stage number plus one as the area number for the coming stage.
		SingletonCustom<MainScreenManager>.Instance.SetNowAreaNum(GetEndlessStageNum() + 1);
	}

	public void EndlessNextStage()
	{
		if (mEndlessNextStage == null) {
			// The direction object is created once from "Direction/EndlessNextStage" and reused
			// for later stages.
			mEndlessNextStage = GameObject.Instantiate<EndlessNextStage>((Resources.Load("Direction/EndlessNextStage") as GameObject).GetComponent<EndlessNextStage>(), transform.position, Quaternion.identity);
			mEndlessNextStage.transform.parent = transform;
		}

		if (!GameSaveData.IsRound1Mode()) {
			// The area number is ((stage - 1) / 5) mod AREA_NUM. With AREA_NUM = 3, stage 11 gives
			// (10 / 5) % 3 = 2, so every 5 stages share one area. The second argument is the
			// number of the next stage.
			mEndlessNextStage.START_DIRECTION(((GameSaveData.LoadEndlessNowData() - 1) / 5) % Define.AREA_NUM, GameSaveData.LoadEndlessNowData() + 1);

			if (GetEndlessAreaNum() != ((GameSaveData.LoadEndlessNowData() - 1) / 5) % Define.AREA_NUM) {
				SetState(UpdateStageNum, true);
			} else {
				SetState(UpdateStageNum, true);
			}
		} else {
			// Round-1 mode uses the same area formula but takes its stage number from the round-1
			// score.
			mEndlessNextStage.START_DIRECTION(((GameSaveData.GetRound1NowScore() - 1) / 5) % Define.AREA_NUM, GameSaveData.GetRound1NowScore() + 1);

			if (GetEndlessAreaNum() != ((GameSaveData.GetRound1NowScore() - 1) / 5) % Define.AREA_NUM) {
				SetState(UpdateStageNum, true);
			} else {
				SetState(UpdateStageNum, true);
			}
		}
	}

	public void ReloadMainGame()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false);
	}

	void StateResultEndlessFailedInit()
	{
		ShowMenuSingle(false);
		SingletonCustom<MainScreenManager>.Instance.HideWord();
	}

	/// <summary>
	/// Waits until the single menu is hidden. Outside round-1 mode it shows the failed result, and
	/// raises the saved best when the current stage is higher (now 12 and best 9 gives best 12),
	/// then checks trophies against the best.
	/// </summary>
	void StateResultEndlessFailed()
	{
		if (!IsShowMenuSingle()) {
			if (!GameSaveData.IsRound1Mode()) {
				if (mResultEndlessFailedObject == null) {
					if (mResultEndlessFailedObjPref == null) {
						mResultEndlessFailedObjPref = (Resources.Load("UI/ResultEndlessFailedAnchor") as GameObject).GetComponent<ResultEndlessFailedManager>();
					}

					mResultEndlessFailedObject = GameObject.Instantiate<ResultEndlessFailedManager>(mResultEndlessFailedObjPref, (mUIAnchor.transform.position + mResultEndlessFailedObjPref.transform.position), Quaternion.identity);
					mResultEndlessFailedObject.transform.parent = mUIAnchor;
				}

				if (GameSaveData.LoadEndlessNowData() > GameSaveData.LoadEndlessClearData()) {
					GameSaveData.SaveEndlessClearData(GameSaveData.LoadEndlessNowData());
				}

				GameSaveData.CheckTorophyEndlessClearNum(GameSaveData.LoadEndlessClearData());

				mResultEndlessFailedObject.gameObject.SetActive(true);
			}
			// Clears the restart flag, so the next run starts with the start direction.
			SetEndlessStartFlg(false);
			SetState(StatePause, true);

			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SCHOOL_CHIME, false, 0.0f, 1.0f, 1.0f);

			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.ONLINE_MAIN);
		}
	}

	void StateMultiCameraZoomInit()
	{
		// Started by name, so the coroutine can also be stopped by that name string.
		StartCoroutine("_StateMultiCameraZoomInit");
	}

	IEnumerator _StateMultiCameraZoomInit()
	{
		// After one second, hides the multi menu and the main screen object on every client.
		yield return new WaitForSeconds(1.0f);

		ShowMenuMulti(false);

		mMainScreenObject.gameObject.SetActive(false);

		// Compares the two enums by their integer values; only the winning client goes on to move
		// its camera, so PLAYER_TYPE and PLAYER_NUM must share numbering.
		if ((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer() != (int)OnlineState.GetMyPlayerNum()) {
			yield break;
		}

		float pos_z = 1.0f;

		// Puts the camera at +1 z for player 1 and -1 z for player 2.
		if (OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_2) {
			pos_z = -1.0f;
		}

		// Eraser number 6 gets a 3.0 height offset and every other eraser 1.5. For player 1 with
		// the eraser at (0, 0, 2), the target is (0, 1.5, 3).
		if (PuckStatusManager.GetMultiUseEraserNo((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()) == 6) {
			CalcManager.mCalcVector3 = new Vector3(SingletonCustomPhoton<MainEraserManager>.Instance.GetEraser((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()).transform.position.x, SingletonCustomPhoton<MainEraserManager>.Instance.GetEraser((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()).transform.position.y + 3.0f, SingletonCustomPhoton<MainEraserManager>.Instance.GetEraser((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()).transform.position.z + pos_z);
		} else {
			CalcManager.mCalcVector3 = new Vector3(SingletonCustomPhoton<MainEraserManager>.Instance.GetEraser((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()).transform.position.x, SingletonCustomPhoton<MainEraserManager>.Instance.GetEraser((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()).transform.position.y + 1.5f, SingletonCustomPhoton<MainEraserManager>.Instance.GetEraser((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer()).transform.position.z + pos_z);
		}

		// Tweens the stage camera to the target over one second.
		iTween.MoveTo(mMainStageManager.GetStageCamera().gameObject, iTween.Hash("x", CalcManager.mCalcVector3.x, "y", CalcManager.mCalcVector3.y, "z", CalcManager.mCalcVector3.z, "time", 1.0f));
	}

	void StateMultiCameraZoom()
	{
		// After 2.0 of state time, DEFINE_BATTLE 0 chooses the battle result screen and any other
		// value chooses the online result; both share StateMultiResultInit.
		if (mStateTime >= 2.0f) {
			if (PlayerPrefs.GetInt("DEFINE_BATTLE", 0) == 0) {
				SetState(StateMultiResultInit, StateMultiResult, false);
			} else {
				SetState(StateMultiResultInit, StateOnlineResult, false);
			}
		}
	}

	void StateMultiResultInit()
	{
		ShowMenuMulti(false);
	}

	void StateMultiResult()
	{
		if (!IsShowMenuMulti()) {
			if (mMultiResultObject == null) {
				if (mMultiResultObjPref == null) {
					// Loads "BattleResult" once, instantiates it under mUIAnchor and maps the
					// winner to WIN, LOSE or DRAW in the same way as the end check.
					mMultiResultObjPref = Resources.Load("BattleResult") as GameObject;
				}

				mMultiResultObject = GameObject.Instantiate(mMultiResultObjPref, (mUIAnchor.transform.position + mMultiResultObjPref.transform.position), Quaternion.identity);
				mMultiResultObject.transform.parent = mUIAnchor;
			}

			BattleResult.ResultType resultType = BattleResult.ResultType.DRAW;

			if (SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer() == MainEraserManager.PLAYER_TYPE.PLAYER_1) {
				if (OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_1) {
					resultType = BattleResult.ResultType.WIN;
				} else {
					resultType = BattleResult.ResultType.LOSE;
				}
			} else if (SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer() == MainEraserManager.PLAYER_TYPE.PLAYER_2) {
				if (OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_1) {
					resultType = BattleResult.ResultType.LOSE;
				} else {
					resultType = BattleResult.ResultType.WIN;
				}
			} else {
				resultType = BattleResult.ResultType.DRAW;
			}

			mMultiResultObject.GetComponent<BattleResult>().ShowBattleResult(resultType);
			SetEndlessStartFlg(false);
			SetState(StatePause, true);
			// Replay recording stops only once the result has been shown.
			SingletonCustom<RepryManager>.Instance.StopRecording();
		}
	}

	void StateOnlineResult()
	{
		if (!IsShowMenuMulti()) {
			if (mOnlineResultObject == null) {
				if (mOnlineResultObjPref == null) {
					mOnlineResultObjPref = Resources.Load("UI/OnlineResultAnchor") as GameObject;
				}

				mOnlineResultObject = GameObject.Instantiate(mOnlineResultObjPref, (mUIAnchor.transform.position + mOnlineResultObjPref.transform.position), Quaternion.identity);
				mOnlineResultObject.transform.parent = mUIAnchor;
			}

			// The sprite name is built from the winner's integer value: a winner value of 1 gives
			// "result_1".
			mOnlineResultObject.transform.Find("Back").Find("ResultTex").gameObject.GetComponent<tk2dSprite>().SetSprite("result_" + (int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer());
			mOnlineResultObject.SetActive(true);
			SetEndlessStartFlg(false);

			SetState(StatePause, true);

			// The sound follows the local player: the clear sound when this client's player won.
			if ((int)SingletonCustomPhoton<MainEraserManager>.Instance.GetWinPlayer() == (int)OnlineState.GetMyPlayerNum()) {
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GAME_CLEAR, false, 0.0f, 1.0f, 1.0f);
			} else {
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.MULTI_LOSE, false, 0.0f, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// Resets the eraser manager before rebuilding the stage. Since the restart flag is already
	/// set, StateCreateObjectEndlessStage then goes straight to the end check.
	/// </summary>
	public void UpdateStageNum()
	{
		SingletonCustomPhoton<MainEraserManager>.Instance.ResetEraserManager();
		SetState(StateCreateObjectEndlessStage, true);
		mIntervalTime = 2.0f;
	}

	/// <summary>
	/// Uses stage / 5 with no minus one. With AREA_NUM = 3, stage 10 gives (10 / 5) % 3 = 2, while
	/// EndlessNextStage computes (9 / 5) % 3 = 1 for the same stage.
	/// </summary>
	public static int GetEndlessAreaNum()
	{
		if (!GameSaveData.IsRound1Mode()) {
			return ((GameSaveData.LoadEndlessNowData() / 5) % Define.AREA_NUM);
		} else {
			return ((GameSaveData.GetRound1NowScore() / 5) % Define.AREA_NUM);
		}
	}

	/// <summary>
	/// Returns the saved endless stage normally, or the round-1 score in round-1 mode.
	/// </summary>
	public static int GetEndlessStageNum()
	{
		if (!GameSaveData.IsRound1Mode()) {
			return (GameSaveData.LoadEndlessNowData());
		} else {
			return (GameSaveData.GetRound1NowScore());
		}
	}

	/// <summary>
	/// The flag lives in PlayerPrefs, so it persists beyond the scene; a missing key reads as 0
	/// (false).
	/// </summary>
	public bool IsEndlessStartFlg()
	{
		return PlayerPrefs.GetInt(ENDLESS_RESTART_FLG, 0) == 1;
	}

	/// <summary>
	/// Saves immediately, so the flag is persisted as soon as it is set.
	/// </summary>
	public static void SetEndlessStartFlg(bool _flg)
	{
		if (_flg) {
			PlayerPrefs.SetInt(ENDLESS_RESTART_FLG, 1);
		} else {
			PlayerPrefs.SetInt(ENDLESS_RESTART_FLG, 0);
		}

		PlayerPrefs.Save();
	}

	public static bool GetBossDeathFlg()
	{
		return mBossDeathFlg;
	}

	public static void SetBossDeathFlg(bool _flg)
	{
		mBossDeathFlg = _flg;
	}

	/// <summary>
	/// True only for a non-single game with DEFINE_BATTLE set to 1; a missing SINGLE_MODE_FLG reads
	/// as 0.
	/// </summary>
	public static bool IsOnlineBattle()
	{
		return PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && PlayerPrefs.GetInt("DEFINE_BATTLE", 0) == 1;
	}

	void ShowMenuSingle(bool _flg)
	{
		if (mSingleMenuObject != null) {
			mSingleMenuObject.gameObject.SetActive(_flg);
		}
	}

	void ShowMenuMulti(bool _flg)
	{
		if (mMultiMenuObject != null) {
			mMultiMenuObject.gameObject.SetActive(_flg);
		}
	}

	/// <summary>
	/// A null menu counts as hidden, which lets result states that wait on the menu proceed.
	/// </summary>
	bool IsShowMenuSingle()
	{
		if (mSingleMenuObject == null) {
			return false;
		}
		return mSingleMenuObject.gameObject.activeSelf;
	}

	bool IsShowMenuMulti()
	{
		if (mMultiMenuObject == null) {
			return false;
		}
		return mMultiMenuObject.gameObject.activeSelf;
	}

	public void DebugButton_ClickWin()
	{
		SingletonCustom<RepryManager>.Instance.StopRecording();
		// Both debug buttons share mBattleResultPref, so only the first click of either one
		// creates and shows a result; later clicks only stop recording.
		if (mBattleResultPref == null) {
			mBattleResultPref = Resources.Load("BattleResult") as GameObject;
			mBattleResultObject = GameObject.Instantiate(mBattleResultPref, (mUIAnchor.transform.position + mBattleResultPref.transform.position), Quaternion.identity);
			mBattleResultObject.transform.parent = mUIAnchor;
			mBattleResultObject.GetComponent<BattleResult>().ShowBattleResult(BattleResult.ResultType.WIN);
		}
	}

	public void DebugButton_ClickLose()
	{
		SingletonCustom<RepryManager>.Instance.StopRecording();
		if (mBattleResultPref == null) {
			mBattleResultPref = Resources.Load("BattleResult") as GameObject;
			mBattleResultObject = GameObject.Instantiate(mBattleResultPref, (mUIAnchor.transform.position + mBattleResultPref.transform.position), Quaternion.identity);
			mBattleResultObject.transform.parent = mUIAnchor;
			mBattleResultObject.GetComponent<BattleResult>().ShowBattleResult(BattleResult.ResultType.LOSE);
		}
	}
}
