/*
 * Runs a turn-based flick game between erasers. While the game is started and not paused, Update
 * handles the eraser whose turn it is. In single mode the player drags to aim, and the release is
 * turned into velocity and spin on that eraser's Rigidbody; the second eraser's shot is launched
 * by _MoveTargetEraser. Once the shooter has stopped or dropped and the others are idle, or its
 * turn timer runs out, ChangeNextTurn advances mNowTurn, counts dropped erasers, and then either
 * rebuilds the round through RestartBattle or hands over through ChangeTurn. SetEraser and
 * Set3DCamera must be called before play, because the turn and arrow code indexes mEraser and uses
 * m3DCamera without checks. _OnlineMoveTargetEraser and _EnemyEraserPullDirection stage an AI shot
 * behind an animated aiming arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

//==========================================================
// ■ エレメント用敵AIクラス ■
//----------------------------------------------------------
// エレメントゲームにおける敵AIコントロール用関数を定義する
//==========================================================

public class MiniGamePlayerManager : SingletonCustom<MiniGamePlayerManager>
{
	//====================
	// ■ enum型 ■
	//====================
	public enum PLAYER_TYPE
	{
		/// <summary>
		/// Used as the "no winner yet" value of mWinPlayer, set by OnEnable.
		/// </summary>
		NONE = -1,
		PLAYER_1,
		PLAYER_2,
		PLAYER_3,
		PLAYER_4,
		/// <summary>
		/// MY and ENEMY are aliases sharing the values 0 and 1 with PLAYER_1 and PLAYER_2.
		/// </summary>
		MY = PLAYER_1,
		ENEMY = PLAYER_2,
	}

	//====================
	// ■ メンバ変数 ■
	//====================
	private bool mTouchFlg;             // ドラッグ中判定

	/// <summary>
	/// Set when the single-mode enemy shot is scheduled, so Update starts _MoveTargetEraser only
	/// once while the enemy waits in standby. The coroutine clears it when it fires.
	/// </summary>
	private bool mEnemyMoveFlg;         // 敵がドラッグ中判定
	/// <summary>
	/// Pi/10 radians is 18 degrees. _MoveTargetEraser turns the enemy's aim by a random angle
	/// within plus or minus this value.
	/// </summary>
	private float TARGET_DIR_TILT = Mathf.PI / 10f;  // 仮想球の移動方向の傾き

	/// <summary>
	/// World camera set through Set3DCamera. Its screen projection is mapped back through the main
	/// camera to place the arrows and measure spin.
	/// </summary>
	private Camera m3DCamera;
	/// <summary>
	/// Recomputed each time the current shooter settles. It stays true only if every other eraser
	/// that is still in play is stopped. It is also written out by SaveGameInfo.
	/// </summary>
	private bool mAllEraserStopFlg;
	private bool mAllEraserDropFlg;

	private bool mGameStartFlg;
	private bool mGameClearFlg;
	private bool mGameOverFlg;

	/// <summary>
	/// Once set, Update returns right after refreshing mGameClearFlg, and the enemy arrow loops
	/// stop waiting.
	/// </summary>
	private bool mGameEndFlg;
	
	private bool mSingleStartFlg;

	private int mLoopI;

	public tk2dSpriteController mPuckArrow;
	/// <summary>
	/// mPuckArrowDefScale is the arrow base after field-of-view correction. The Buf copy keeps the
	/// uncorrected base, so each new drag divides the same value instead of compounding the
	/// correction.
	/// </summary>
	private Vector2 mPuckArrowDefScale;
	private Vector2 mPuckArrowDefScaleBuf;
	/// <summary>
	/// The drag length used for arrow length is capped at speed times 1.8, and enemy arrow growth
	/// is multiplied by it.
	/// </summary>
	private const float ARROW_SCALE = 1.8f;
	public tk2dSpriteController mEnemyArrow;
	private Vector2 mEnemyArrowDefScale;
	private Vector2 mEnemyArrowDefScaleBuf;
	private RaycastHit mGuideLineHitObj; // ガイドライン始点
	private Vector3 mGuideLineStartPos;  // ガイドライン当たり判定
	private Vector3 mHitObjNormalVector; // 当たったオブジェクトの法線ベクトル
	private Color mGuideLineColor;       // 当たった物によるガイドラインの色変化
	private float mGuideLineColorTime;   // ガイドライン色変化にかかる時間

	// 消しゴム関連
	private Vector3 mEraserScreenPos;	// スクリーン座標の変換後
	/// <summary>
	/// Last eraser position seen by ShowPuckArrow. The screen-space conversion is redone only when
	/// the eraser has moved.
	/// </summary>
	private Vector3 mEraserNowPos;	// スクリーン座標の変換前 
	// ヒット位置
	private Vector3 mGuideHitScreenPos;	// スクリーン座標の変換前 

	// ゲーム関連
	private const int PLAYER_ERASER_NUM = 3;	// プレイヤー所持数
	private const int TARGET_ERASER_NUM = 1;	// プレイヤー所持数
	private const int MAX_ERASER_NUM = 5;		// 消しゴム総数
	private const int MAX_PLAYER_NUM = 4;		// プレイヤー数
	/// <summary>
	/// Upper bound of every per-player loop. It must not exceed the length of mEraser, or
	/// MAX_PLAYER_NUM for the per-player arrays. OnEnable sets it to 2.
	/// </summary>
	private int mPlayerNum;					// プレイヤー数
	/// <summary>
	/// Marks an eraser as counted out for the current round. Counting needs both this flag and
	/// IsDrop. Cleared by RestartBattle and ResetEraserManager.
	/// </summary>
	private bool[]mDropFlg;					// 各プレイヤーが落ちたか判定
	/// <summary>
	/// Rebuilt in ChangeNextTurn. When it reaches mPlayerNum - 1 the round is restarted.
	/// </summary>
	private int mDropEraserNum;				// 落ちた消しゴム判定
	/// <summary>
	/// Zeroed in ChangeNextTurn and ResetEraserManager, then compared with mPlayerNum - 1 to decide
	/// the end of the game.
	/// </summary>
	private int mEndEraserNum;				// 終了判定
	/// <summary>
	/// Index into mEraser of the eraser being shot. OnEnable leaves it at -1 unless a saved turn is
	/// loaded. It wraps to PLAYER_NO after mPlayerNum - 1.
	/// </summary>
	private int mNowTurn;					// 現在のターン
	private PLAYER_TYPE mWinPlayer;					// 勝利プレイヤー

	// プレイヤーナンバー
	private const int PLAYER_NO = 0;
	/// <summary>
	/// In single mode index 1 is the computer side: Update launches its shot instead of reading
	/// touches when loopI is 1.
	/// </summary>
	private const int ENEMY_NO = 1;

	// ターン制タイム
	private const float TURN_TIME_LIMIT = 5.0f;
	/// <summary>
	/// Counts down from TURN_TIME_LIMIT (5 s) once the shooter has left standby. It is reset after
	/// each shot and in ChangeTurn.
	/// </summary>
	private float mTurnTime; // ターン制制限時間

	/// <summary>
	/// mFirstTouchPos is the drag start recorded on touch down. mNowTouchPos is refreshed on every
	/// TouchEraser call. Both feed GetEraserRot and the arrow angle.
	/// </summary>
	private Vector3 mFirstTouchPos; // 最初のタッチぽジション
	private Vector3 mNowTouchPos; // 一つ前のタッチポジション
	private Vector3 mNowTouchPosPrev; // 一つ前のタッチポジション

	// 残機関係
	private int mPlayerStockNum;

	/// <summary>
	/// NonSerialized keeps Unity from storing this reference, so it has to be assigned from code
	/// before the online AI coroutines or GetMassCorrection run.
	/// </summary>
	[NonSerialized]
	public OnlineEnemyArtificialIntelligence mArtificialIntelligence;
	/// <summary>
	/// Index into OnlineEnemyArtificialIntelligence.AI_TYPE read from PlayerPrefs. OnEnable
	/// replaces values at or above MAX with 0.
	/// </summary>
	private int mAiType;

	/// <summary>
	/// mEnemyArrowTime is pull progress. mEnemyArrowPullTime is the target duration, later reused
	/// for the final pause. The finish flag is the handshake that _OnlineMoveTargetEraser waits on.
	/// </summary>
	private float mEnemyArrowTime;
	private float mEnemyArrowPullTime;
	private bool mEnemyArrowPullFinishFlg;

	/// <summary>
	/// mEnemyPullCancelFlg selects a fake pull that grows and then shrinks back. mPullCancelFlg
	/// marks that the shrinking half has begun. mPullNeedTime, drawn once per enable between 0.2
	/// and 1.0 s, scales every enemy arrow timing.
	/// </summary>
	private bool mEnemyPullCancelFlg;
	private bool mPullCancelFlg;
	private float mPullNeedTime;
	
	/// <summary>
	/// mFluctuatiosTime grows by deltaTime times mFluctuatiosSpeed, which is drawn between 0.25 and
	/// 0.5, and drives the LerpAngle factor. The arrow starts up to 45 degrees off and counts as
	/// settled within 0.05 degrees.
	/// </summary>
	private float mFluctuatiosTime;
	private float mFluctuatiosSpeed;
	private readonly float ENEMY_ARROW_FLUCTUATIOS = 45.0f;
	private readonly float FLUCTUATIOS_MAX_SPEED = 0.5f;
	private readonly float FLUCTUATIOS_STOP_VALUE = 0.05f;

	private float mEnemyArrowBlurring;
	/// <summary>
	/// Aim angle in degrees that the enemy arrow settles toward.
	/// </summary>
	private float mEnemyArrowRot;
	private float PULL_NEED_TIME_MIN = 0.2f;
	private float PULL_NEED_TIME_MAX = 1.0f;
	/// <summary>
	/// Percent chance of a waver. Unity's integer Random.Range excludes its maximum, so this draws
	/// 5 to 9, and the angle range below draws 30 to 44.
	/// </summary>
	private int mPullWaverPer;
	private int PULL_WAVER_PER_MIN = 5;
	private int PULL_WAVER_PER_MAX = 10;
	/// <summary>
	/// Waver state. mPullWaverTime counts down from mPullWaverTimeBk and scales the offset.
	/// mPullWaverRot is the signed target offset, re-drawn whenever mPullWaverRotTime runs out.
	/// mPullWaverRotNow is the smoothed current offset.
	/// </summary>
	private bool mPullWaverFlg;
	private float mPullWaverTime;
	private float mPullWaverTimeBk;
	private int PULL_WAVER_ROT_MIN = 30;
	private int PULL_WAVER_ROT_MAX = 45;
	private float mPullWaverRot;
	private float mPullWaverRotTime;
	private float mPullWaverRotNow;

	/// <summary>
	/// Builds stages, and supplies the enemy eraser number and the per-player spawn anchors.
	/// </summary>
	[Header("ステージマネージャー")]
	[SerializeField]
	private MiniGameStageManager mStageManager;
	/// <summary>
	/// True while RestartBattle is pending. ChangeNextTurn returns at once, so no turn change or
	/// second restart can start during its one-second wait.
	/// </summary>
	private bool mRestartBattleFlg;

	// 通信関連
	private bool[] mFirstTouchFlg = new bool[MAX_PLAYER_NUM / 2]; // 最初の一投分

	// １プレイ残機5機対応
	private bool mMidstChangeTurnFlg;
	/// <summary>
	/// Time spent while another eraser is partway off the table. After MIDST_DROP_TIME_LIMIT (10 s)
	/// the shooter's turn timer is allowed to expire anyway.
	/// </summary>
	private float mMidstDropTime;
	private float MIDST_DROP_TIME_LIMIT = 10.0f;
	/// <summary>
	/// Indexed by player number. SetEraser replaces the whole array.
	/// </summary>
	private MiniGameObjectEraser[] mEraser = new MiniGameObjectEraser[2];

	// ターンプラス
	private const float ONLINE_TURN_POWER_UP = 0.5f;
	private float[] mMultiEraserSpeed = new float[4];
	private float[] mMultiEraserRot = new float[4];

	/// <summary>
	/// Shot velocity is drag direction times min(drag, speed) squared times -PACK_SPEED. With speed
	/// 100 and a drag of 120, the drag is capped to 100, giving 10000 × 0.00045 = 4.5, opposite the
	/// drag.
	/// </summary>
	float PACK_SPEED = 0.00045f;
	float TARGET_SPEED_MAX = 9.5f;
	float TARGET_SPEED_MIN = 6.5f;

	/// <summary>
	/// Releases shorter than speed × 0.3 launch nothing. With speed 100, a drag of 30 or less is
	/// ignored.
	/// </summary>
	float CANCEL_POWER = 0.3f;
	float GUIDE_LINE_REFRACTION_LENGTH = 1.5f;
	/// <summary>
	/// Distance along the AI's move direction used to find a second point for the enemy arrow
	/// angle. GuideLineLengthen multiplies it in place, so repeated calls accumulate.
	/// </summary>
	float GUIDE_LINE_CHECK_LENGTH = 6.0f;

	/// <summary>
	/// Single-mode launch speed cap and spin limit, used in place of the per-player arrays.
	/// </summary>
	private float mPuckSpeed;
	private float mEraserRot;

	// RTA等の記録用
	int onePlayMoveCount = 0;
	/// <summary>
	/// Set when a player launches. SaveGameInfo stores it, and the timer value is written only if
	/// some player has moved.
	/// </summary>
	bool[] mMoveFlg = new bool[MAX_PLAYER_NUM];	// 各プレイヤーが移動した判定

	/// <summary>
	/// True until the turn first passes to player 1 in an online battle. ChangeNextTurn uses it for
	/// the first-attack achievement.
	/// </summary>
	bool firstTurnFlg = true;
	
	/// <summary>
	/// Resets all turn, drag and arrow state whenever the component is enabled. When CONTINUE_FLG
	/// is set, it reloads values written by SaveGameInfo.
	/// </summary>
	void OnEnable()
	{
		// 残機設定
		mPlayerStockNum = 3;

		mNowTurn = -1;
		mEnemyMoveFlg = false;
		mGameStartFlg = false;

		// Saved turn, timer and stop flags are restored only when both the continue and
		// single-mode flags are 1.
		if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			// The stock is restored as one above the saved value.
			mPlayerStockNum = PlayerPrefs.GetInt("SAVE_ERASER_STOCK" + PLAYER_NO) + 1;
			mNowTurn = PlayerPrefs.GetInt("SAVE_PLAYER_TURN");
			mEnemyMoveFlg = Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ENEMY_MOVEFLG"));
			mTurnTime = PlayerPrefs.GetFloat("SAVE_TURN_TIMECOUNT");
			mAllEraserStopFlg = Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ALLERASER_STOPFLG"));
			mAllEraserDropFlg = Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ALLERASER_DROPFLG"));
		}

		// The arrays are reallocated on every enable, so nothing from a previous session carries
		// over.
		mDropFlg = new bool[MAX_PLAYER_NUM];
		mMoveFlg = new bool[MAX_PLAYER_NUM];
		mFirstTouchFlg = new bool[MAX_PLAYER_NUM / 2];
		mMultiEraserSpeed = new float[MAX_PLAYER_NUM];
		mMultiEraserRot = new float[MAX_PLAYER_NUM];

		// WaitForSeconds(0) still defers the cleanup to a later frame. Slots that are null are
		// skipped there.
		StartCoroutine(DestroyEraserEffect(0.0f));

		// 矢印
		mPuckArrow.gameObject.SetActive(false);
		mEnemyArrow.gameObject.SetActive(false);
		// Base arrow size is 0.8 wide and 0.01 tall. Only the Y scale grows with drag length.
		mPuckArrowDefScale = mPuckArrowDefScaleBuf = new Vector2(0.8f, 0.01f);
		mEnemyArrowDefScale = mEnemyArrowDefScaleBuf = new Vector2(0.8f, 0.01f);
		mPuckArrow.Scale = mPuckArrowDefScale;
		mEnemyArrow.Scale = mEnemyArrowDefScale;

		for (int i = 0; i < MAX_PLAYER_NUM; ++i)
		{
			mDropFlg[i] = false;
			mMoveFlg[i] = false;

			// Unlike the block above, the per-player drop and move flags are restored whenever
			// CONTINUE_FLG is 1, whatever the mode.
			if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1)
			{
				mDropFlg[i] = Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ERASER_DROPFLG" + i));
				mMoveFlg[i] = Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ERASER_MOVEFLG" + i));
			}

		}

		mTouchFlg = false;

		mDropEraserNum = 0;
		mEndEraserNum = 0;
		mGameOverFlg = false;
		mGameClearFlg = false;
		mSingleStartFlg = false;

		mPlayerNum = 2;

		mWinPlayer = PLAYER_TYPE.NONE;

		mPuckArrowDefScaleBuf = mPuckArrow.Scale;
		mEnemyArrowDefScaleBuf = mEnemyArrow.Scale;

		firstTurnFlg = true;

		// ステータス取得
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			// Single mode uses status entry -1 unless a saved eraser type is present.
			mPuckSpeed = PuckStatusManager.GetPuckStatus(-1).mSpeed;
			mEraserRot = PuckStatusManager.GetPuckStatus(-1).mRot;

			if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1)
			{
				mPuckSpeed = PuckStatusManager.GetPuckStatus(PlayerPrefs.GetInt("SAVE_ERASER_TYPE")).mSpeed;
				mEraserRot = PuckStatusManager.GetPuckStatus(PlayerPrefs.GetInt("SAVE_ERASER_TYPE")).mRot;
			}
		}
		else
		{
			for (int i = 0; i < mMultiEraserSpeed.Length; i++)
			{
				// Each of the four slots takes its speed and spin from the eraser chosen for that
				// slot.
				mMultiEraserSpeed[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mSpeed; 
				mMultiEraserRot[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mRot;
			}
		}

		for (int i = 0; i < MAX_PLAYER_NUM / 2; ++i)
		{
			mFirstTouchFlg[i] = false;
		}

		mAiType = PlayerPrefs.GetInt("DEFINE_BATTLE_AI", 0);
		if (mAiType >= (int)OnlineEnemyArtificialIntelligence.AI_TYPE.MAX)
		{
			mAiType = 0; // スタンダード
		}


		// Example: an int draw of 9 becomes 4 when mPullNeedTime is at most 0.2 s, which halves
		// the waver chance for the fastest pulls.
		mPullNeedTime = Random.Range(PULL_NEED_TIME_MIN, PULL_NEED_TIME_MAX);
		mPullWaverPer = Random.Range(PULL_WAVER_PER_MIN, PULL_WAVER_PER_MAX);

		if (mPullNeedTime <= PULL_NEED_TIME_MAX * 0.2f)
		{
			mPullWaverPer = (int)(mPullWaverPer * 0.5f);
		}

		mMidstChangeTurnFlg = false;

	}
	//---------------------------------------------
	//  消しゴムマネージャー リセット
	//---------------------------------------------
	public void ResetEraserManager()
	{
		for (int i = 0; i < mPlayerNum; ++i)
		{
			mDropFlg[i] = false;
		}

		mNowTurn = PLAYER_NO;
		mDropEraserNum = 0;
		mEndEraserNum = 0;
		mTouchFlg = false;
		mGameOverFlg = false;
		mGameClearFlg = false;

		mGameStartFlg = false;
		mGameEndFlg = false;
	}

	//--------------------------------------------- 
	//  消しゴムマネージャー 更新
	//---------------------------------------------
	void Update()
	{
		if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME))
		{//ポーズ中
			return;
		}
		if (!mGameStartFlg)
		{
			return;
		}

		// Cleared only once the game has ended with the player as the winner.
		mGameClearFlg = mGameEndFlg && mWinPlayer == PLAYER_TYPE.PLAYER_1;

		if (mGameEndFlg)
		{
			return;
		}

		// 矢印
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			// The arrow is visible only while a drag is held past the cancel threshold.
			// Multiplayer uses the current turn's speed.
			mPuckArrow.gameObject.SetActive(mTouchFlg && SingletonCustom<TouchManager>.Instance.MoveLength() > mPuckSpeed * CANCEL_POWER);
		}
		else
		{
			mPuckArrow.gameObject.SetActive(mTouchFlg && SingletonCustom<TouchManager>.Instance.MoveLength() > mMultiEraserSpeed[mNowTurn] * CANCEL_POWER);
		}
		
		// 使用者数分ループ
		for (int loopI = 0; loopI < mPlayerNum; ++loopI)
		{
			// 今のターンなら処理
			if (loopI == mNowTurn)
			{
				// Touch input and the enemy shot start only in single mode, while the current
				// eraser is in standby.
				if (mEraser[loopI].IsStandby() && PlayerPrefs.GetInt("SINGLE_MODE_FLG", 0) == 1)
				{
					// まだ敵が動いていなければ
					if (loopI == 1 && !mEnemyMoveFlg)
					{
						// 敵の移動を命令
						mEnemyMoveFlg = true;

						// The enemy shot fires after one second.
						StartCoroutine(_MoveTargetEraser(1.0f));
					}
					if (loopI != 1)
					{
						TouchEraser(loopI);
					}
				}
				else
				{
				}

				// ドラッグ中判定
				if (mTouchFlg)
				{
					float speed;
					float rot;

					if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
					{
						speed = mPuckSpeed;
						rot = mEraserRot;
					}
					else
					{
						speed = mMultiEraserSpeed[mNowTurn];
						rot = mMultiEraserRot[mNowTurn];
					}

					//-------------------------
					// 回転処理
					//=========================
					float eraserRot = 0f;
					
					// The spin preview uses the same formula as the launch. Example: a
					// GetEraserRot of 0.5 with rot 30 gives -15, so the arrow turns red. Values
					// within ±10 leave it white.
					eraserRot = GetEraserRot() * -1 * rot;
					if (eraserRot > 10f)
					{ 
						mPuckArrow.Color = new Color(0.5f, 1f, 0.5f);
					}
					else if (eraserRot < -10f)
					{
						mPuckArrow.Color = new Color(1f, 0.5f, 0.5f);
					}
					else
					{
						mPuckArrow.Color = new Color(1f, 1f, 1f);
					}

					if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP))
					{
						mTouchFlg = false;

						// A short release only clears mTouchFlg, so the same player can drag
						// again.
						if (SingletonCustom<TouchManager>.Instance.MoveLength() > speed * CANCEL_POWER)
						{
							// 通信の場合
							if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && mPlayerNum == MAX_PLAYER_NUM / 2)
							{
								mFirstTouchFlg[loopI] = true;
							}

							mMoveFlg[loopI] = true;

							// All active erasers are unfrozen so that erasers that get hit can
							// move too.
							for (int i = 0; i < mPlayerNum; ++i) mEraser[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

							// Screen-space drag X/Y becomes world X/Z. The negative factor sends
							// the eraser away from the drag direction.
							CalcManager.mCalcVector3 = SingletonCustom<TouchManager>.Instance.MoveDir();
							CalcManager.mCalcVector3 *= Mathf.Pow(SingletonCustom<TouchManager>.Instance.MoveLength() > speed ? speed : SingletonCustom<TouchManager>.Instance.MoveLength(), 2);
							CalcManager.mCalcVector3 *= -PACK_SPEED;
							CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
							CalcManager.mCalcVector3.y = 0;
							mEraser[mNowTurn].GetComponent<Rigidbody>().velocity = CalcManager.mCalcVector3;

							// Spin is set around world Y and clamped to ±rot. Example: rot 30 with
							// a raw value of -45 gives -30.
							CalcManager.mCalcVector3.y = GetEraserRot() * -1 * rot;
							if (CalcManager.mCalcVector3.y > rot)
							{
								CalcManager.mCalcVector3.y = rot;
							}
							else if (CalcManager.mCalcVector3.y < -rot)
							{
								CalcManager.mCalcVector3.y = -rot;
							}
							CalcManager.mCalcVector3.x = 0;
							CalcManager.mCalcVector3.z = 0;
							// Rigidbody clamps angularVelocity to maxAngularVelocity, so the cap
							// is raised before the spin is applied.
							mEraser[mNowTurn].GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
							mEraser[mNowTurn].GetComponent<Rigidbody>().angularVelocity = CalcManager.mCalcVector3;
							
							// Puts the eraser into its stop-watch state, so IsStop can later
							// report that it has settled.
							mEraser[mNowTurn].STATE_STOP_CHECK();

							SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP);

							mTurnTime = TURN_TIME_LIMIT;

							onePlayMoveCount++;

						}
					}

					// Returns at once when the arrow is hidden, so it only repositions and
					// stretches during a real drag.
					ShowPuckArrow(speed);


				}

				// 自身が自由操作可能, アイドル状態になった場合
				if (mEraser[loopI].IsStop() || mEraser[loopI].IsDrop() || (mEraser[loopI].IsStandby() && CheckDropExceptingI(loopI)))
				{
					// Blocks re-entry while a turn change is pending.
					if (!mMidstChangeTurnFlg)
					{
						// 全プレイヤードロップ判定
						mAllEraserStopFlg = true;

						// 待機状態になった場合
						if (mEraser[loopI].IsStop() || mEraser[loopI].IsStandby())
						{
							// When the shooter is still on the table, each other eraser that fell
							// is flagged once, and the shooter gets a win line.
							for (int i = 0; i < mPlayerNum; ++i)
							{
								// 自身以外がドロップしてるか
								if (i != loopI && mEraser[i].IsDrop() && !mDropFlg[i])
								{
									// 失格フラグを立てる
									mDropFlg[i] = true;

									// 失格ボイス
									SingletonCustom<MiniGameScreenManager>.Instance.ShowWord(loopI, MiniGameScreenManager.WORD_TYPE.RANDOM_WIN);
								}
							}

						}
						// 自身が失格かの判定
						if (mEraser[loopI].IsDrop() && !mDropFlg[loopI])
						{
							mDropFlg[loopI] = true;

							// ゲームオーバーボイス
							SingletonCustom<MiniGameScreenManager>.Instance.ShowWord(mNowTurn, MiniGameScreenManager.WORD_TYPE.RANDOM_LOSE);
						}

						// 全プレイヤーアイドル待機判定
						for (int i = 0; i < mPlayerNum; ++i)
						{
							// 自身及び脱落者以外でアイドル状態でない者がいたら
							if (i != mNowTurn && !mEraser[i].IsDrop() && !mDropFlg[i] && !mEraser[i].IsStop())
							{
								mAllEraserStopFlg = false;
							}
						}

						// 全プレイヤードロップ判定
						if (mAllEraserStopFlg)
						{
							// ターン交代
							mMidstChangeTurnFlg = true;

							ChangeNextTurn();

							// Leaving the loop keeps the new mNowTurn, which may be a later index,
							// from being handled in the same frame.
							break;
						}
					}
				}
				// 持ちコマを１つ使用した状態の場合(0は操作中なので除外)
				if (!mEraser[loopI].IsStandby() && PlayerPrefs.GetInt("CONTINUE_FLG") == 0 && !mMidstChangeTurnFlg)
				{
					mMidstDropTime += Time.deltaTime;

					mTurnTime -= Time.deltaTime;

					// 他プレイヤーが誰もドロップ中でない or ドロップ中だがMIDSTDROPTIMELIMIT経過している場合は、メインプレイヤーの制限時間は消費しない
					if (CheckAllNotMidst() || mMidstDropTime >= MIDST_DROP_TIME_LIMIT)
					{
						if (mTurnTime <= 0.0f)
						{
							mMidstDropTime = 0;	// リセット

							// 制限時間TURN_TIME_LIMITが経過した場合
							mMidstChangeTurnFlg = true;

							ChangeNextTurn();

							break;
						}
					}
				}
			}
			else
			{
			}
		}
	}
	// 自分以外の全員が落ちているか確認
	private bool CheckDropExceptingI(int _myNo)
	{
		for (int i = 0; i < mPlayerNum; ++i)
		{
			// 自身以外が脱落してなければfalse
			if (i != _myNo && !mEraser[i].IsDrop())
			{
				return false;
			}
		}

		return true;
	}
	// 全コマログ離しているかどうか
	private bool CheckAllNotMidst()
	{
		for (int i = 0; i < mPlayerNum; ++i)
		{
			// いずれか１つでもdropしててNotDrop（1発で場外）じゃなければfalse
			if (mEraser[i].IsMidstDrop() && !mEraser[i].IsDrop())
			{
				return false;
			}
		}

		return true;
	}
	//--------------------------------------------- 
	// ■ 次のターンに移す ■
	//---------------------------------------------
	void ChangeNextTurn()
	{
		if (mRestartBattleFlg)
		{
			return;
		}

		// Example: after three turn changes each multiplayer speed is 1.5 higher, until
		// RestartBattle reloads it.
		for (int i = 0; i < mPlayerNum; ++i)
		{
			mMultiEraserSpeed[i] += ONLINE_TURN_POWER_UP;
		}

		// 初手先打ち実績解除判定
		if (Scene_MiniGame.IsOnlineBattle() && mDropFlg[1] && firstTurnFlg && mNowTurn == 0)
		{
			OnlineUserData.PlusAchieveInt(OnlineUserData.ACHIEVE_TYPE.FIRST_ATTACK_NUM);
		}

		// 消しゴムが脱落し、かつドロップフラグが立っている
		if (mEraser[mNowTurn].IsDrop() && mDropFlg[mNowTurn])
		{
			for (int i = 0; i < mPlayerNum; i++)
			{
				if (i != mNowTurn && mEraser[i].IsDrop() && !mDropFlg[i])
				{
					// ターンを譲る
					mEraser[i].STATE_APPER(0.0f);

					// ボイス
					SingletonCustom<MiniGameScreenManager>.Instance.ShowWord(i, MiniGameScreenManager.WORD_TYPE.WORD_50);
				}
			}
		}

		// Example with two players: turn 1 becomes 2, which exceeds mPlayerNum - 1 and wraps to 0.
		++mNowTurn;
		if (mNowTurn > mPlayerNum - 1)
		{
			mNowTurn = PLAYER_NO;   //最初のプレイヤーに戻る
		}
		mDropEraserNum = 0;
		mEndEraserNum = 0;

		for (int i = 0; i < mPlayerNum; ++i)
		{
			// 脱落した消しゴムを数える
			if (mEraser[i].IsDrop() && mDropFlg[i])
			{
				++mDropEraserNum;
			}
		}

		// ゲーム終了判定
		if (mEndEraserNum >= mPlayerNum - 1)
		{
			mGameEndFlg = true;

			StartCoroutine(DestroyEraserEffect(2.5f));
			SingletonCustom<MiniGameScreenManager>.Instance.HideTurnIcon(mPlayerNum);

			if (mEraser[(int)mWinPlayer].IsDrop() || mEraser[(int)mWinPlayer].IsMidstDrop())
			{
				mEraser[(int)mWinPlayer].STATE_APPER(0.0f);
			}

			mMidstChangeTurnFlg = false;
			mMidstDropTime = 0;

			SaveOnePlayMoveCount();

			return;

		}
		// ターン移行判定
		else if (mDropEraserNum >= mPlayerNum - 1)
		{
			mRestartBattleFlg = true;

			// 各プレイヤーのステータを復元させる
			StartCoroutine(RestartBattle());

			return; 
		}

		ChangeTurn();

		// ２ターン目は先手ではない
		if (Scene_MiniGame.IsOnlineBattle() && firstTurnFlg && mNowTurn == 1)
		{
			firstTurnFlg = false;
		}
		return;

	}
	//--------------------------------------------- 
	// ■ 明示的に次のターンに移す ■
	//---------------------------------------------
	void ChangeTurn()
	{
		// 非脱落状態であれば、アイドル状態にさせておく
		if (mEraser[mNowTurn].IsStop())
		{
			mEraser[mNowTurn].STATE_STANDBY();
			// Vsのみ高速化したターンカットビューを表示
			if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && !mGameEndFlg)
			{
				SingletonCustom<MiniGameScreenManager>.Instance.ShowTurnCutIn(mNowTurn);
			}
		}
		else if (mEraser[mNowTurn].IsDrop() && mDropFlg[mNowTurn])
		{
			// 失格時は次プレイヤーのターンに移行
			++mNowTurn;
			if (mNowTurn > mPlayerNum - 1)
			{
				mNowTurn = PLAYER_NO;   //最初のプレイヤーに戻る
			}

			// 非脱落状態であれば、アイドル状態にさせておく
			if (mEraser[mNowTurn].IsStop())
			{
				mEraser[mNowTurn].STATE_STANDBY();
				// Vsのみ高速化したターンカットビューを表示
				if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && !mGameEndFlg)
				{
					SingletonCustom<MiniGameScreenManager>.Instance.ShowTurnCutIn(mNowTurn);
				}
			}
		}
		mTurnTime = TURN_TIME_LIMIT;
		mMidstChangeTurnFlg = false;
		mMidstDropTime = 0;

	}

	//--------------------------------------------- 
	// ■ ターンがひとまわりした際にゲームリスタート ■
	//---------------------------------------------
	IEnumerator RestartBattle()
	{
		yield return new WaitForSeconds(1.0f);

		mStageManager.CreateEndlessStage(RuleManager.NONE, 0, false, MissionManager.REWARD_LEVEL.NONE, 2 ,true);

		// ステータス更新
		for (int i = 0; i < mPlayerNum; ++i)
		{
			// Speeds go back to base, undoing the per-turn bonus. Spin values are untouched.
			mMultiEraserSpeed[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mSpeed;
		}

		// リスタート
		for (int i = 0; i < mPlayerNum; ++i)
		{
			if (mDropFlg[i])
			{
				mDropFlg[i] = false;
				SingletonCustom<MiniGameScreenManager>.Instance.ShowMaxStockIcon(false);
			}

			// 非脱落状態であれば、アイドル状態にさせておく
			if (!mDropFlg[i])
			{
                // オンラインの場合は
                if (Scene_MiniGame.IsOnlineBattle())
                {
                    mEraser[i].SetEraserCreateAnchor(mStageManager.GetEraserCreateAnchor(i));
                }

                mEraser[i].STATE_APPER(0.0f);

				if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && mPlayerNum == MAX_PLAYER_NUM / 2)
				{
					mFirstTouchFlg[i] = false;
				}
			}
		}

		// 明示的にターンを変える
		ChangeTurn();

		firstTurnFlg = true;

		mRestartBattleFlg = false;
	}

	//apper--------------------------------------------- 
	// ■ 各消しゴムのステート ■
	//---------------------------------------------
	public void STATE_ERASER_APPER()
	{
		for (int i = 0; i < mPlayerNum; ++i)
		{
			// 非脱落状態であれば、アイドル状態にさせておく
			mEraser[i].STATE_APPER(0.0f);
		}
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mSingleStartFlg = true;
		}

		for (int i = 0; i < mPlayerNum; i++)
		{
			if (Scene_MiniGame.IsOnlineBattle())
			{
				mEraser[i].SetEraserCreateAnchor(mStageManager.GetEraserCreateAnchor(i));
			}
		}
	}

	// 消しゴムセット
	public void SetEraser(MiniGameObjectEraser[] _eraser)
	{
		mEraser = _eraser;

		for (int i = 0; i < mPlayerNum; i++)
		{
			mEraser[i].SetPlayerNo(i);
		}
	}
	public MiniGameObjectEraser GetEraser(int _no)
	{
		return mEraser[_no];
	}

	//プレーヤー人数設定
	public void SetPlayerNum(int _num)
	{
		mPlayerNum = _num;
	}
	public int GetPlayerNum()
	{
		return mPlayerNum;
	}

	//ゲームオーバーフラグ取得
	public bool GetGameOverFlg()
	{
		return mGameOverFlg;
	}

	//ゲームクリアフラグ取得
	public bool GetGameClearFlg()
	{
		return mGameClearFlg;
	}

	//ゲームスタートフラグ設定
	public void SetGameStartFlg(bool _flg)
	{
		mGameStartFlg = _flg;
	}
	//ゲームスタートフラグ取得
	public bool GetGameStartFlg()
	{
		return mGameStartFlg;
	}

	//通常時はGUIDE_LINE_CHECK_LENGTH=6だが、ブレイブモードなどでガイドラインを伸ばしたい時はこれで伸ばしておく
	public void GuideLineLengthen(float _mag)
	{
		GUIDE_LINE_CHECK_LENGTH *= _mag;
	}

	// ターンをセット
	public void SetNowTurn(PLAYER_TYPE _player)
	{
		// NONE casts to -1.
		mNowTurn = (int)_player;
	}
	// ターン取得
	public int GetNowTurn()
	{
		return mNowTurn;
	}

	// 勝ったらplayer取得
	public PLAYER_TYPE GetWinPlayer()
	{
		return mWinPlayer;
	}

	// ゲーム終了判定
	public bool GetGameEndFlg()
	{
		return mGameEndFlg;
	}

	//先行判定のため移動フラグ関数追加
	public void SetEraserMoveFlg(int _eraserNo, bool _flg)
	{
		mMoveFlg[_eraserNo] = _flg;
	}
	public bool GetEraserMoveFlg(int _eraserNo)
	{
		return mMoveFlg[_eraserNo];
	}

	//消しゴムのステートをアイドル状態にする
	public void SetEraserStandBy(int _eraserNo)
	{
		mEraser[_eraserNo].STATE_STANDBY();
	}
	// アイドル状態かを判定
	public bool IsEraserStandBy(int _eraserNo)
	{
		return mEraser[_eraserNo].IsStandby();
	}

	/// <summary>
	/// Returns the AI's mass correction for the configured mAiType.
	/// </summary>
	public float GetMassCorrection()
	{
		return mArtificialIntelligence.GetMassCorrection(mAiType);
	}

	/// <summary>
	/// Positions the drag arrow on the current eraser in main-camera space and stretches it with
	/// drag length. Example: speed 100 with a drag of 50 adds 50/100 × 1.8 / 1.5 = 0.6; any drag of
	/// 180 or more adds the maximum of 2.16.
	/// </summary>
	public void ShowPuckArrow(float _speed)
	{
		if (!mPuckArrow.gameObject.activeSelf) return;

		if (mEraserNowPos != mEraser[mNowTurn].transform.position)
		{
			mEraserNowPos = mEraser[mNowTurn].transform.position;
			// The eraser's world position is projected by m3DCamera and then unprojected through
			// the main camera, so the arrow sits over the eraser on screen.
			mEraserScreenPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser[mNowTurn].transform.position));
			mPuckArrow.transform.position = new Vector3(mEraserScreenPos.x, mEraserScreenPos.y, mEraserScreenPos.z);

		}
		mPuckArrow.ScaleY = mPuckArrowDefScale.y + ((SingletonCustom<TouchManager>.Instance.MoveLength() > _speed * ARROW_SCALE ? _speed * ARROW_SCALE : SingletonCustom<TouchManager>.Instance.MoveLength()) / _speed * ARROW_SCALE) / 1.5f;
		// Mathf.Rad2Deg converts radians to degrees. The +90 turns the sprite so it points along the
		// drag.
		mPuckArrow.transform.SetLocalEulerAnglesZ(Mathf.Rad2Deg * Mathf.Atan2(mNowTouchPos.y - mFirstTouchPos.y, mNowTouchPos.x - mFirstTouchPos.x) + 90);

		return;
	}

	//--------------------------------------------
	// 仮想の移動先にいてくれるように動かす
	// ハードにいくほど狙いにくるようになる
	// 適当な誤差も混ぜる
	//--------------------------------------------
	IEnumerator _MoveTargetEraser(float _waitTime = 0.0f)
	{
		yield return new WaitForSeconds(_waitTime);

		mEnemyMoveFlg = false;
		mMoveFlg[ENEMY_NO] = true;

		for (int i = 0; i < mPlayerNum; ++i)
		{
			mEraser[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}

		// 目標は80％の確率でプレイヤー
		CalcManager.mCalcInt = (int)(Random.value * 100);
		if (CalcManager.mCalcInt < 80)
		{
			CalcManager.mCalcVector3 = mEraser[PLAYER_NO].transform.position;
			CalcManager.mCalcFloat = (PuckStatusManager.GetPuckStatus(mStageManager.GetEnemyEraserNo()).mEnemySpeed / 14);
		}

		else
		{
			CalcManager.mCalcVector3 = transform.position;
			CalcManager.mCalcFloat = (PuckStatusManager.GetPuckStatus(mStageManager.GetEnemyEraserNo()).mEnemySpeed / 20);
		}

		CalcManager.mCalcVector3
			= Vector3.Normalize(CalcManager.mCalcVector3 - mEraser[ENEMY_NO].transform.position)
			* CalcManager.mCalcFloat;

		// 上下左右箇所をふって移動する
		Vector3 shotVelocity = CalcManager.mCalcVector3;
		// Rotates the aim vector around Y within ±18 degrees in the X/Z plane. An angle of 0
		// leaves it unchanged.
		CalcManager.mCalcFloat = Random.Range(-TARGET_DIR_TILT, TARGET_DIR_TILT);
		shotVelocity.x = CalcManager.mCalcVector3.x * Mathf.Cos(CalcManager.mCalcFloat) - CalcManager.mCalcVector3.z * Mathf.Sin(CalcManager.mCalcFloat);
		shotVelocity.z = CalcManager.mCalcVector3.x * Mathf.Sin(CalcManager.mCalcFloat) + CalcManager.mCalcVector3.z * Mathf.Cos(CalcManager.mCalcFloat);

		// 仮想消しゴムが直撃してなければ直撃させに行く、していれば予測位置に移動
		if (mStageManager.GetEnemyEraserNo() != 17 && mStageManager.GetEnemyEraserNo() != 130)	// 追跡弾 も除外
		{
			shotVelocity.y = 0;
			mEraser[ENEMY_NO].GetComponent<Rigidbody>().velocity = shotVelocity;

			// Spin around Y is the shot speed times -4 here and times -5 below. Example: a speed
			// of 0.5 gives -2.
			CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, shotVelocity);
			CalcManager.mCalcVector3.x = 0;
			CalcManager.mCalcVector3.z = 0;
			mEraser[ENEMY_NO].GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
			mEraser[ENEMY_NO].GetComponent<Rigidbody>().angularVelocity = CalcManager.mCalcVector3 * -4;

		}
		else if (CalcManager.Length(mEraser[PLAYER_NO].transform.position, mEraser[ENEMY_NO].transform.position) <= 2.0f)
		{
			shotVelocity.y = 0;
			mEraser[ENEMY_NO].GetComponent<Rigidbody>().velocity = shotVelocity;

			CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, shotVelocity);
			CalcManager.mCalcVector3.x = 0;
			CalcManager.mCalcVector3.z = 0;
			mEraser[ENEMY_NO].GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
			mEraser[ENEMY_NO].GetComponent<Rigidbody>().angularVelocity = CalcManager.mCalcVector3 * -5;
		}
		else
		{
			SingletonCustom<MiniGameScreenManager>.Instance.ShowWord(ENEMY_NO, MiniGameScreenManager.WORD_TYPE.WORD_61);
		}

		// Runs even when no velocity was applied, so the turn can still settle.
		mEraser[ENEMY_NO].STATE_STOP_CHECK();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP);

		mTurnTime = TURN_TIME_LIMIT;
	}

	/// <summary>
	/// Places the enemy arrow on the current eraser and computes its aim angle from a point
	/// GUIDE_LINE_CHECK_LENGTH along the AI move direction. It then starts the arrow up to 45
	/// degrees off, so EnemyArrowRotUpdate can swing it in.
	/// </summary>
	public void EnemyArrowRot()
	{
		mEnemyArrowDefScale = mEnemyArrowDefScaleBuf / (m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE);
		mEraserScreenPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser[mNowTurn].transform.position));

		mEnemyArrow.transform.position = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser[mNowTurn].transform.position));

		CalcManager.mCalcVector3 = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser[mNowTurn].transform.position + mArtificialIntelligence.GetMoveDir() * GUIDE_LINE_CHECK_LENGTH));
		mEnemyArrowRot = Mathf.Rad2Deg * Mathf.Atan2(mEraserScreenPos.y - CalcManager.mCalcVector3.y, mEraserScreenPos.x - CalcManager.mCalcVector3.x) + 90;
		mEnemyArrow.transform.rotation = Quaternion.Euler(0, 0, mEnemyArrowRot + Random.Range(-ENEMY_ARROW_FLUCTUATIOS, ENEMY_ARROW_FLUCTUATIOS));

		mFluctuatiosTime = 0;
		mFluctuatiosSpeed = Random.Range(FLUCTUATIOS_MAX_SPEED * 0.5f, FLUCTUATIOS_MAX_SPEED);
	}

	/// <summary>
	/// LerpAngle clamps its factor to [0,1]. Example: speed 0.4 with mPullNeedTime 0.5 gives a
	/// factor of 0.8 after one second.
	/// </summary>
	public void EnemyArrowRotUpdate()
	{
		mFluctuatiosTime += Time.deltaTime * mFluctuatiosSpeed;

		mEnemyArrow.transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(mEnemyArrow.transform.rotation.eulerAngles.z, mEnemyArrowRot, mFluctuatiosTime * (PULL_NEED_TIME_MAX / mPullNeedTime)));

	}

	/// <summary>
	/// Adds a decaying sway. The offset is scaled by remaining over total waver time, so it fades
	/// to zero as mPullWaverTime reaches 0. A new signed target is drawn every 20 to 40 percent of
	/// the total.
	/// </summary>
	public void EnemyArrowPullWaver()
	{
		mPullWaverTime -= Time.deltaTime;
		
		if (mPullWaverTime < 0)
		{
			mPullWaverTime = 0;
		}

		mPullWaverRotTime -= Time.deltaTime;
		if (mPullWaverRotTime <= 0)
		{
			mPullWaverRotTime = Random.Range(mPullWaverTimeBk * 0.2f, mPullWaverTimeBk * 0.4f);
			mPullWaverRot = Random.Range(PULL_WAVER_ROT_MIN, PULL_WAVER_ROT_MAX) * (Random.Range(0, 2) == 0 ? -1 : 1);

		}
		mEnemyArrow.transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(mEnemyArrow.transform.rotation.eulerAngles.z, mEnemyArrowRot + ((mPullWaverRotNow = Mathf.Lerp(mPullWaverRotNow, mPullWaverRot, 0.01f))) * (mPullWaverTime / mPullWaverTimeBk), 0.05f));
	}
	//--------------------------------------------
	// 仮想の移動先にいてくれるように動かす
	// ハードにいくほど狙いにくるようになる
	// 適当な誤差も混ぜる
	//--------------------------------------------
	IEnumerator _OnlineMoveTargetEraser(float _waitTime = 0.0f)
	{
		yield return new WaitForSeconds(_waitTime);

		// 中間ドロップしている間は動かない
		mMidstDropTime = 0;
		// This reuses mMidstDropTime, which Update also accumulates, and zeroes it before and
		// after.
		while (mEraser[mNowTurn].IsMidstDrop() && mMidstDropTime <= MIDST_DROP_TIME_LIMIT)
		{
			mMidstDropTime += Time.deltaTime;

			// Yielding a plain value makes Unity resume the coroutine on the next frame.
			yield return true;
		}
		mMidstDropTime = 0;

		for (int i = 0; i < mPlayerNum; ++i)
		{
			mEraser[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}

		mArtificialIntelligence.EnemyAction
			(mEraser[mNowTurn].gameObject, mEraser[PLAYER_NO].gameObject,
			PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(mNowTurn)).mEnemySpeed, PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(mNowTurn)).mRot, false, (OnlineEnemyArtificialIntelligence.AI_TYPE)mAiType);

		StartCoroutine(_EnemyEraserPullDirection(Random.Range(mPullNeedTime * 0.5f, mPullNeedTime)));

		do
		{
			yield return true;
		} while (!mEnemyArrowPullFinishFlg && !mGameEndFlg);

		mEnemyArrow.gameObject.SetActive(false);
		mArtificialIntelligence.EraserShot();
		
		mEnemyMoveFlg = false;
		mMoveFlg[mNowTurn] = true;
		mEraser[mNowTurn].STATE_STOP_CHECK();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP);

	}

	/// <summary>
	/// Arrow animation in phases: delay, pull with an optional fake-out, settle onto the aim angle,
	/// optional waver, then a short pause before setting mEnemyArrowPullFinishFlg.
	/// </summary>
	IEnumerator _EnemyEraserPullDirection(float _waitTime = 0.0f)
	{
		mEnemyArrowPullFinishFlg = false;

		yield return new WaitForSeconds(_waitTime);

		mEnemyArrowTime = 0;
		mEnemyArrowPullTime = Random.Range(mPullNeedTime * 0.5f, mPullNeedTime);
		EnemyArrowRot();

		// Integer Random.Range(0, 20) hits 0 one time in 20. Fake pulls happen only when
		// mPullNeedTime is at least 0.5 s.
		mEnemyPullCancelFlg = Random.Range(0, 20) == 0 && mPullNeedTime >= 0.5f;
		mPullCancelFlg = false;

		// With mPullWaverPer 7, draws 0 to 7 succeed: 8 of 100. A fake pull never wavers.
		mPullWaverFlg = Random.Range(0, 100) <= mPullWaverPer && !mEnemyPullCancelFlg;

		do
		{
			yield return true;
			EnemyArrowRotUpdate();

			if (mEnemyPullCancelFlg)
			{
				// A fake pull grows at half speed until half the pull time, then shrinks at half
				// speed back to 0. After that the flag drops and a normal pull starts from zero.
				if (mEnemyArrowTime >= mEnemyArrowPullTime * 0.5f)
				{
					mPullCancelFlg = true;
				}

				if (!mPullCancelFlg)
				{
					mEnemyArrowTime += Time.deltaTime * 0.5f;

				}
				else
				{
					mEnemyArrowTime -= Time.deltaTime * 0.5f;
				}

				if (mEnemyArrowTime <= 0.0f)
				{
					mEnemyArrowTime = 0;
					mEnemyPullCancelFlg = false;
				}
			}
			else
			{
				mEnemyArrowTime += Time.deltaTime;

			}
			
			// Example: with a pull time of 0.5 s, the arrow appears after 0.1 s of progress.
			mEnemyArrow.gameObject.SetActive(mEnemyArrowTime >= mEnemyArrowPullTime * 0.2f);

			if (mEnemyArrow.gameObject.activeSelf)
			{
				CalcManager.mCalcFloat = mArtificialIntelligence.GetMovePowerRatio() * (mEnemyArrowTime / mEnemyArrowPullTime);
				// Growth is progress times the AI power ratio, capped at 1, times ARROW_SCALE.
				mEnemyArrow.ScaleY = mPuckArrowDefScale.y + ((CalcManager.mCalcFloat >= 1.0f ? 1.0f : CalcManager.mCalcFloat) * ARROW_SCALE);
			}

		} while (mEnemyArrowTime <= mEnemyArrowPullTime && !mGameEndFlg);

		do
		{
			yield return true;
			EnemyArrowRotUpdate();

		}
		// Both bounds handle wrap-around. Example: an arrow at 359.98 degrees with a target of 0
		// differs by 359.98, which is at least 359.95, so it counts as settled.
		while
		(Mathf.Abs(mEnemyArrow.transform.rotation.eulerAngles.z - mEnemyArrowRot) > FLUCTUATIOS_STOP_VALUE 
		&& Mathf.Abs(mEnemyArrow.transform.rotation.eulerAngles.z - mEnemyArrowRot) < 360.0f - FLUCTUATIOS_STOP_VALUE && !mGameEndFlg);

		if (mPullWaverFlg)
		{
			// A waver lasts a random 0.2 to 1.0 s plus mPullNeedTime.
			mPullWaverTime = Random.Range(PULL_NEED_TIME_MIN, PULL_NEED_TIME_MAX) + mPullNeedTime;
			mPullWaverTimeBk = mPullWaverTime;

			mPullWaverRot = Random.Range(PULL_WAVER_ROT_MIN, PULL_WAVER_ROT_MAX) * (Random.Range(0, 2) == 0 ? -1 : 1);
			mPullWaverRotTime = Random.Range(mPullWaverTimeBk * 0.2f, mPullWaverTimeBk * 0.4f);
			do
			{
				yield return true;
				EnemyArrowPullWaver();
			} while (mPullWaverTime > 0 && !mGameEndFlg);

		}

		// Final hold of 25 to 50 percent of mPullNeedTime before the shot is released.
		mEnemyArrowPullTime = Random.Range(mPullNeedTime * 0.25f, mPullNeedTime * 0.5f);
		yield return new WaitForSeconds(mEnemyArrowPullTime);

		mEnemyArrowPullFinishFlg = true;

	}
	//--------------------------------------------- 
	// ■ 残機関係初期設定 ■
	//---------------------------------------------
	public void InitStockEraser()
	{
		SingletonCustom<MiniGameScreenManager>.Instance.ShowPlayerIcon(mPlayerNum);
	}

	///////////////////////////////////////////////////////
	//
	// 消しゴムプレイに関する
	//
	///////////////////////////////////////////////////////
	//--------------------------------------------- 
	// ■ ドラッグ状態を監視 ■
	//---------------------------------------------
	void TouchEraser(int _playerNo)
	{
		// ドラッグの開始地点を格納
		if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN))
		{ 
			mTouchFlg = true;
			mFirstTouchPos = SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX);
			mPuckArrowDefScale = mPuckArrowDefScaleBuf / (m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE);

		}
		mNowTouchPos = SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX);
	}

	//================================
	//
	// 消しゴム失格時のエフェクトデストロイ
	//
	//================================
	public IEnumerator DestroyEraserEffect(float _waitTime = 0.0f)
	{
		yield return new WaitForSeconds(_waitTime);
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			for (int i = 0; i < 2; ++i)
			{
				if (mEraser[i] != null)
				{
					mEraser[i].DestroyEffect();
				}
			}
		}
	}

	//////////////////////////////////////////////////////
	//					計算系関数
	/////////////////////////////////////////////////////

	// 回転処理
	private float GetEraserRot()
	{
		Vector3 dragDir = (mFirstTouchPos - mNowTouchPos).normalized;
		Vector3 toEraserDir = (SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser[mNowTurn].gameObject.transform.position)) - mNowTouchPos).normalized;

		return CalcManager.Vec2Cross(dragDir, toEraserDir);

	}

	// シーン間（100列シリーズ）のプレイ情報を、次のシーンで引き継がせる処理だが、
	// 現在ステージ間では、プレイ情報は維持しながらシーン遷移する処理になっている
	public void SaveGameInfo()
	{
		// 使用者数分ループ
		for (int i = 0; i < mPlayerNum; ++i)
		{
			PlayerPrefs.SetInt("SAVE_ERASER_MOVEFLG" + i, Convert.ToInt32(mMoveFlg[i]));
			PlayerPrefs.SetInt("SAVE_ERASER_DROPFLG" + i, Convert.ToInt32(mDropFlg[i]));


			if (mMoveFlg[i])
			{
				 PlayerPrefs.SetFloat("SAVE_TURN_TIMECOUNT", mTurnTime);
			}
		}

		PlayerPrefs.SetInt("SAVE_PLAYER_TURN", mNowTurn);
		PlayerPrefs.SetInt("SAVE_ENEMY_MOVEFLG", Convert.ToInt32(mEnemyMoveFlg));
		PlayerPrefs.SetInt("SAVE_START_FLG", Convert.ToInt32(mGameStartFlg));
		PlayerPrefs.SetInt("SAVE_ALLERASER_STOPFLG", Convert.ToInt32(mAllEraserStopFlg));
		PlayerPrefs.SetInt("SAVE_ALLERASER_DROPFLG", Convert.ToInt32(mAllEraserDropFlg));

		PlayerPrefs.SetFloat("SAVE_STATUS_SPEED", mPuckSpeed);
		PlayerPrefs.SetFloat("SAVE_STATUS_ROT", mEraserRot);
	}

	//////////////////////////////////////////////////////
	//					デバッグ専用系
	/////////////////////////////////////////////////////
	public void AddEraserStock(PLAYER_TYPE _player, int _increment)
	{
	}
	//エフェクトなどのゲーム終了することを検知するために必要
	public void DebugNextAreaButton()
	{   // 1滑りでクリアになる
		// Ends the game at once with player 1 as winner. The next Update then sets mGameClearFlg.
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mGameEndFlg = true;
			mWinPlayer = PLAYER_TYPE.PLAYER_1;
			StartCoroutine(DestroyEraserEffect(2.5f));
		}
	}
	public void DebugAdd5AreaButton()
	{   // 5エリアを加算
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mGameEndFlg = true;
			mWinPlayer = PLAYER_TYPE.PLAYER_1;
			StartCoroutine(DestroyEraserEffect(2.5f));

			// エンドレスの場合
			if (!GameSaveData.IsRound1Mode())
			{
				if (GameSaveData.LoadEndlessNowData() == 0)
				{
					GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 18);

				}
				else
				{
					GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 19);

				}
				return;
			}
			else
			{
				if (GameSaveData.GetRound1NowScore() == 0)
				{
					GameSaveData.SetRound1NowScore(GameSaveData.GetRound1NowScore() + 18);
				}
				else
				{
					GameSaveData.SetRound1NowScore(GameSaveData.GetRound1NowScore() + 19); 
				}
			}

		}
	}

	/// <summary>
	/// Same as DebugAdd5AreaButton, with larger increments.
	/// </summary>
	public void DebugAdd10AreaButton()
	{   // 10エリアを加算
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mGameEndFlg = true;
			mWinPlayer = PLAYER_TYPE.PLAYER_1;
			StartCoroutine(DestroyEraserEffect(2.5f));
			// エンドレスの場合
			if (!GameSaveData.IsRound1Mode())
			{
				if (GameSaveData.LoadEndlessNowData() == 0)
				{
					GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 98);

				}
				else
				{
					GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 99);

				}
				return;
			}
			else
			{
				if (GameSaveData.GetRound1NowScore() == 0)
				{
					GameSaveData.SetRound1NowScore(GameSaveData.GetRound1NowScore() + 98);
				}
				else
				{
					GameSaveData.SetRound1NowScore(GameSaveData.GetRound1NowScore() + 99);
				}
			}
		}
	}

	/// <summary>
	/// Needed before any drag, arrow or enemy-arrow code runs, since they project through this
	/// camera.
	/// </summary>
	public void Set3DCamera(Camera _camera)
	{
		m3DCamera = _camera;
	}

	public MiniGameStageManager GetStageManager()
	{
		return mStageManager;
	}

	/// <summary>
	/// Overwrites the stored online record only when this game's shot count is higher.
	/// </summary>
	private void SaveOnePlayMoveCount()
	{
		// オンラインバトルなら、もし記録を更新していたら記録
		if (Scene_MiniGame.IsOnlineBattle() && onePlayMoveCount > OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.SNAP_NUM))
		{
			OnlineUserData.SetAchieveInt(OnlineUserData.ACHIEVE_TYPE.SNAP_NUM, onePlayMoveCount);
		}
	}
}
