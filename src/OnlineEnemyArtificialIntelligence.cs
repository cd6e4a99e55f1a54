/*
 * Plans one shot for an enemy eraser. EnemyAction takes the enemy and player objects, a base speed
 * and a rotation cap, and produces a velocity (mMoveVector) and an angular velocity (mRotPower).
 * It finds the edges of the floor by stepping along lines and casting short rays downward. It
 * records holes around both erasers, searches for bridges across gaps, and runs a fixed series of
 * checks, each of which may overwrite mActionType, mMoveDir and mMovePower. The action type left
 * at the end selects the method that writes the result, which the game reads through the getters
 * or applies with EraserShot. The helpers share instance fields and CalcManager's static scratch
 * values, so their order matters.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineEnemyArtificialIntelligence : MonoBehaviour
{
	/// <summary>
	/// The shot chosen for the current turn. EnemyAction starts every turn at NORMAL_ATTTACK, the
	/// checks may replace it, and the switch at the end maps each value to exactly one method that
	/// writes mMoveVector and mRotPower.
	/// </summary>
	private enum ACTION_TYPE
	{
		NORMAL_ATTTACK,
		ROT_ATTTACK,
		HOLE_AVOID,
		CENTER_AVOID,
		OBSTACLE_AVOID,
		NORMAL_ACTION,
	}

	/// <summary>
	/// Shape of a recorded debug marker kept in GIZMO_DATA.
	/// </summary>
	public enum GIZMO_TYPE
	{
		WIRE_SPHERE,
		WIRE_CUBE,
		LINE,
	}

	/// <summary>
	/// Behaviour profile. Its integer value indexes mAiParameter, so the order here must match the
	/// seven table rows. MAX has no row and is a count, not a usable profile.
	/// </summary>
	public enum AI_TYPE
	{
		NORMAL,     //普通
		ATTACk,     //攻撃特化
		ROTATION,   //回転攻撃特化
		FLEE,       //逃避特化
		DEFENCE,    //防衛特化
		OBJECT_USE, //オブジェクト利用特化
		WAIT_SEE,   //待機見
		MAX
	}

	/// <summary>
	/// Axis of a bridge search. BridgeDetection scans sideways along z for HORIZONTAL (movement
	/// mostly along x) and along x for VERTICAL.
	/// </summary>
	private enum DIR_TYPE
	{
		VERTICAL,
		HORIZONTAL
	}

	private enum NEGLECT_OBSTACLE_TYPE
	{
		ALL,
		PENCIL
	}

	/// <summary>
	/// Bit set filled by CheckEnemyNearbyHole: one bit for each of the four probes around the enemy
	/// that found no floor. SAFETY (zero) means every probe found floor, and several bits can be
	/// set at once.
	/// </summary>
	[System.FlagsAttribute]
	private enum ENEMY_NEARBY_HOLE
	{
		SAFETY		= 0,
		BACK_HOLE	= 1,
		RIGHT_HOLE	= 2,
		FRONT_HOLE	= 4,
		LEFT_HOLE	= 8,
	}
	/// <summary>
	/// Bit set filled by CheckPlayerNearbyHole for probes around the player. BACK_HOLE is the probe
	/// along the enemy-to-player direction, so it lies beyond the player as seen from the enemy.
	/// </summary>
	[System.FlagsAttribute]
	private enum PLAYER_NEARBY_HOLE
	{
		SAFETY		= 0,
		BACK_HOLE	= 1,
		RIGHT_HOLE	= 2,
		FRONT_HOLE	= 4,
		LEFT_HOLE	= 8,
	}
	/// <summary>
	/// Written by CalcPosOnDesk as one of LEFT/RIGHT combined with one of TOP/BOTTOM, relative to
	/// the direction it was given. ObstacleAvoid reads the LEFT/RIGHT part to choose its turning
	/// direction and flips it between passes.
	/// </summary>
	[System.FlagsAttribute]
	private enum ENEMY_POSITION_TYPE
	{
		TOP		= 1,
		BOTTOM	= 2,
		LEFT	= 4,
		RIGHT	= 8,
	}
	[System.FlagsAttribute]
	private enum PLAYER_POSITION_TYPE
	{
		TOP		= 1,
		BOTTOM	= 2,
		LEFT	= 4,
		RIGHT	= 8,
	}

	/// <summary>
	/// One row of tuning values per AI_TYPE. The integer fields are percentages tested by
	/// CheckProbability, so 0 never passes and 100 always passes. mPowerCorrection scales the shot
	/// speed in EnemyAction, and mMassCorrection is only handed out through GetMassCorrection.
	/// </summary>
	public struct AI_PARAMETER
	{
		public float	mPowerCorrection;			// パワーの補正値
		public float	mMassCorrection;			// マスの補正値

		public int		mFrailAtkPer;				// 弱攻撃の確率
		public int		mPowerfulAtkPer;			// 強攻撃の確率
		public int		mNotRotAtkPer;				// 回転ナシ攻撃の確率
		public int		mPowerfulRotPer;			// 強回転をする確率
		public int		mFullPowerRotPer;			// フルパワーの回転をする確率
		public int		mNearRotAtkPer;				// 文字板に近づく回転をかける確率
		public int		mAvoidPer;					// プレイヤーから離れるの確率
		public int		mApproachPer;				// プレイヤーに近づく確率
		public int		mWaitPer;					// プレイヤーの近くで待機してから攻撃をする確率
		public int		mNeglectLightObjPer;		// 軽いオブジェクトを無視して方向を決める確率（破棄つき）
		public int		mNeglectObjPer;				// オブジェクトを無視して方向を決める確率（破棄つき）
		public int		mApproachObjPer;			// オブジェクトに衝突してぶつからないくらいにつく確率
		public int		mRecedeObjPer;				// オブジェクトを後ろに下がりながら攻撃
		public int		mHoleAvoidCancel;			// 橋の上にいる時にHoleAvoidから中央に行く事を辞める確率

		/// <summary>
		/// Arguments are positional and follow the field order, and the table rows depend on that
		/// order. Swapping two parameters silently changes every profile.
		/// </summary>
		public AI_PARAMETER( float _powerCorrection, float _massCorrection, int _frailAtkPer, int _powerfulAtkPer, int _notRotAtkPer, int _powerfulRotPer, int _fullPowerRotPer, int _nearRotAtkPer, int _avoidPer, int _approachPer, int _waitPer, int _neglectLightObjPer, int _neglectObjPer, int _approachObjPer, int _recedeObjPer, int _holeAvoidCancel )
		{
			mPowerCorrection	= _powerCorrection;
			mMassCorrection		= _massCorrection;

			mFrailAtkPer		= _frailAtkPer;
			mPowerfulAtkPer		= _powerfulAtkPer;
			mNotRotAtkPer		= _notRotAtkPer;
			mPowerfulRotPer		= _powerfulRotPer;
			mFullPowerRotPer	= _fullPowerRotPer;
			mNearRotAtkPer		= _nearRotAtkPer;
			mAvoidPer			= _avoidPer;
			mApproachPer		= _approachPer;
			mWaitPer			= _waitPer;
			mNeglectLightObjPer	= _neglectLightObjPer;
			mNeglectObjPer		= _neglectObjPer;
			mApproachObjPer		= _approachObjPer;
			mRecedeObjPer		= _recedeObjPer;
			mHoleAvoidCancel	= _holeAvoidCancel;
		}
	}

	/// <summary>
	/// A debug marker. The first constructor places a shape at one point, with both points equal.
	/// The second builds a white line between two points.
	/// </summary>
	private struct GIZMO_DATA
	{
		public Vector3		pos;
		public Vector3		pos2;
		public Color		color;
		public GIZMO_TYPE	type;
		
		public GIZMO_DATA( Vector3 _pos, Color _color, GIZMO_TYPE _type )
		{
			pos			= _pos;
			pos2		= _pos;
			color		= _color;
			type		= _type;
		}
		
		public GIZMO_DATA( Vector3 _pos, Vector3 _pos2 )
		{
			pos			= _pos;
			pos2		= _pos2;
			color		= Color.white;
			type		= GIZMO_TYPE.LINE;
		}
	}

	/// <summary>
	/// Distances from one eraser to the floor's edge in the four world directions, as measured by
	/// DeskSideLength in CalcPosOnDesk. mDeskLength.x holds left plus right, and mDeskLength.z
	/// holds top plus bottom.
	/// </summary>
	private struct ERASER_TO_DESK_POS
	{
		public float	mDeskSideLengthLeft;
		public float	mDeskSideLengthRight;
		public float	mDeskSideLengthTop;
		public float	mDeskSideLengthBottom;
		public Vector3	mDeskLength;
	}

	// パワーの重み付け
	static private readonly float[] POWER_CORRECTION_VALUE = new float[]
	{
		0.8f,
		0.9f,
		1.0f,
		1.25f,
		1.5f,
	};

	// マスの重み付け
	static private readonly float[] MASS_CORRECTION_VALUE = new float[]
	{
		0.75f,
		0.8f,
		1.0f,
		1.25f,
		1.4f,
	};

	// AIパラメータ
	private AI_PARAMETER[]	mAiParameter = new AI_PARAMETER[]
	{
		new AI_PARAMETER(				// 普通
			POWER_CORRECTION_VALUE[3],
			MASS_CORRECTION_VALUE[2],
			0,
			20,
			5,
			10,
			10,
			80,
			20,
			0,
			20,
			100,
			10,
			10,
			10,
			10
		),
		new AI_PARAMETER(				// 攻撃特化
			POWER_CORRECTION_VALUE[4],
			MASS_CORRECTION_VALUE[1],
			0,
			80,
			5,
			80,
			50,
			80,
			10,
			0,
			20,
			100,
			30,
			10,
			10,
			10
		),
		new AI_PARAMETER(				// 回転攻撃特化
			POWER_CORRECTION_VALUE[3],
			MASS_CORRECTION_VALUE[2],
			70,
			0,
			0,
			100,
			80,
			100,
			20,
			0,
			50,
			100,
			10,
			50,
			10,
			30
		),
		new AI_PARAMETER(				// 逃避特化
			POWER_CORRECTION_VALUE[2],
			MASS_CORRECTION_VALUE[3],
			0,
			20,
			5,
			10,
			10,
			80,
			80,
			0,
			40,
			100,
			10,
			10,
			10,
			10
		),
		new AI_PARAMETER(				// 防衛特化
			POWER_CORRECTION_VALUE[1],
			MASS_CORRECTION_VALUE[4],
			20,
			0,
			5,
			10,
			10,
			80,
			30,
			10,
			100,
			100,
			10,
			30,
			10,
			10
		),
		new AI_PARAMETER(				// オブジェクト利用特化
			POWER_CORRECTION_VALUE[4],
			MASS_CORRECTION_VALUE[1],
			0,
			80,
			5,
			70,
			70,
			90,
			10,
			20,
			30,
			30,
			30,
			80,
			5,
			0
		),
		new AI_PARAMETER(				// 待機見
			POWER_CORRECTION_VALUE[1],
			MASS_CORRECTION_VALUE[4],
			0,
			10,
			5,
			10,
			10,
			100,
			20,
			70,
			70,
			70,
			30,
			70,
			0,
			50
		),
	};
	/// <summary>
	/// EraserRotation multiplies the spin by this when the mPowerfulRotPer roll passes. The result
	/// is still capped at ROT_POWER, so doubling only matters while the spin is below half the cap.
	/// </summary>
	private float						AI_ROT_MAG_UP							= 2.0f;			// 強回転をかける時の倍率
	/// <summary>
	/// Used by NormalAttack through SetMovePowerMag when the mFrailAtkPer roll passes. It can take
	/// the power below MIN_SPEED, because that helper only caps from above.
	/// </summary>
	private float						AI_SHOT_MAG_DOWN						= 0.75f;		// 弱攻撃をする時の倍率
	/// <summary>
	/// Used when the mPowerfulAtkPer roll passes. The result is still clamped to MAX_SPEED, so a
	/// shot already at MAX_SPEED does not grow.
	/// </summary>
	private float						AI_SHOT_MAG_UP							= 1.5f;			// 強攻撃時の倍率
	/// <summary>
	/// For an approach the player distance is scaled before SetMovePower. A player 10 away gives an
	/// input of 3, so the power is MIN_SPEED + 9, clamped to MAX_SPEED.
	/// </summary>
	private readonly float				APPROACH_DISTANCE_RATIO					= 0.3f;			// 近づく時の距離の比率
	/// <summary>
	/// CheckCenterAvoid compares Random.Range(0, 100) with &lt;= against this, so 31 of the 100
	/// possible values pass. CheckProbability uses a strict &lt;, so this check works differently.
	/// </summary>
	private readonly int				CENTER_AVOID_PER						= 30;			// 後ろに何もない時に中央によける確率
	/// <summary>
	/// The 2.5 degrees are stored in radians (about 0.0436). NormalAttack spreads its aim randomly
	/// by up to this much either way, and both attacks use fractions of it when the player has a
	/// hole beside it.
	/// </summary>
	private float						TARGET_DIR_TILT							= 2.5f * Mathf.Deg2Rad;	// 回避させるベクトルへの角度

	private AI_TYPE						mAiType;					// 行動タイプ
	private GameObject					mEnemy;						// AIしてる当人
	private GameObject					mPlayer;					// プレイヤー
	/// <summary>
	/// Starts as the player's position, but AvoidAction may replace it with a retreat point. Every
	/// check after that measures from the new point rather than from the player.
	/// </summary>
	private Vector3						mTargetPos;					// ターゲットの座標
	/// <summary>
	/// Distance from the enemy to the player at the start of the turn. It bounds how far
	/// HoleDetection walks.
	/// </summary>
	private	float						mPlayerLength;				// プレイヤーと敵の距離
	/// <summary>
	/// One RaycastHit shared by every cast in the class. It always reflects the latest cast, so
	/// reading it after another helper has cast returns that helper's hit.
	/// </summary>
	private	RaycastHit					mAiCheckHit;				// RayCastのHit
	/// <summary>
	/// Two scratch points that many helpers overwrite. For example, every DeskSideLength call
	/// writes index 1, so a caller cannot keep a value here across such a call.
	/// </summary>
	private Vector3[]					mAiCheckPos						= new Vector3[2];	// AIが利用する座標
	private ACTION_TYPE					mActionType;				// 行動の種類
	/// <summary>
	/// CheckNearPlayer switches to ROT_ATTTACK only when the enemy is within this distance of the
	/// target.
	/// </summary>
	private readonly float				CHECK_SHORT_DISTANCE			= 0.5f;			// 短距離判定
	private readonly float				OBSTACLE_AVOID_DISTANCE			= 0.5f;			// オブジェクトの避ける距離
	/// <summary>
	/// NormalAction holds back when the floor edge ahead is within this range (and reverses within
	/// half of it). ObstacleAvoid ignores nearby "TargetPack" hits within it, and
	/// CheckEffectiveRange and CheckEffectiveRangeOut compare against it.
	/// </summary>
	private readonly float				EFFECTIVE_RANGE					= 2.0f;			// 効果範囲
	private readonly float				AVOID_LENGTH_MAG				= 0.5f;			// プレイヤーから離れる時と近づく時の距離比率
	/// <summary>
	/// NormalAttack only considers waiting when the player is at least this far away.
	/// </summary>
	private readonly float				WAIT_ACTION_DISTANVE			= 3.0f;			// 待機する時のプレイヤーとの距離
	/// <summary>
	/// Minimum player distance for an approach in NormalAttack. AvoidAction also requires at least
	/// this much floor behind the enemy.
	/// </summary>
	private readonly float				APPROACH_ACTION_DISTANVE		= 4.0f;			// 近づく時のプレイヤーとの距離
	/// <summary>
	/// A hit rigidbody with a mass at or below this counts as light in
	/// CheckTravelingDirectionObject.
	/// </summary>
	private readonly float				BOADER_LIGHT_OBJ_MASS			= 0.1f;			// 軽いオブジェクトと判断するマス
	private readonly float				BOADER_CORRECTION_MASS			= 0.1f;			// プレイヤーのマスと加算するマス
	private readonly float				MASS_CORRECTION_TOPLINE			= 0.85f;		// 方向決めに置いて、マスを比較するオブジェクトのmass*MASS_CORRECTION_TOPLINEの確率（0.1f~1.0f）
	/// <summary>
	/// Unit direction of the planned move. HoleDetection, AvoidAction, CenterAvoid and
	/// CheckTravelingDirectionObject may redirect it.
	/// </summary>
	private Vector3						mMoveDir;					// 移動方向
	/// <summary>
	/// Power the checks settle on. EnemyAction passes it by value to the chosen action method,
	/// which may change its own copy.
	/// </summary>
	private float						mMovePower;					// 移動パワー
	/// <summary>
	/// Final velocity for the shot, equal to direction times power. EraserShot applies it, and the
	/// getters derive direction and power from it.
	/// </summary>
	private Vector3						mMoveVector;				// 移動パワー*方向
	/// <summary>
	/// Angular velocity for the shot. When EraserRotation sets it, only y is non-zero.
	/// </summary>
	private Vector3						mRotPower;					// 回転方法
	/// <summary>
	/// Sideways distance left to scan in BridgeDetection. Only one of x and z is non-zero, and the
	/// loop ends when it runs out.
	/// </summary>
	private Vector3						mLoadCheckRange;			// 橋チェック
	private DIR_TYPE					mBridgeType;				// 橋の向き
	/// <summary>
	/// The first point on the enemy-to-player line where HoleDetection found no floor.
	/// </summary>
	private Vector3						mHolePos;					// 床がない事を確認したポジション
	/// <summary>
	/// The bridge point returned by BridgeReDetection. HoleDetection aims the move at it.
	/// </summary>
	private Vector3						mBridgePos;					// 床がなくなるポジション
	private bool						mBridgeDetectionFlg;		// 橋チェックできた？
	/// <summary>
	/// Step length of every floor walk, so one unit of distance takes 40 probes. ObstacleAvoid also
	/// uses it as an angle in radians, about 1.43 degrees per retry.
	/// </summary>
	private readonly float				CHECK_PRECISION					= 0.025f;		// 床判定をするときの誤差
	/// <summary>
	/// Retry flag shared by HoleDetection and ObstacleAvoid. Each of them resets it before use.
	/// </summary>
	private bool						mRetryCheckFlg;				// リトライするか
	private int							mLoopCnt;					// ループした回数
	/// <summary>
	/// SetMovePower turns a distance d into MIN_SPEED + 3 * d before clamping. A distance of 2 adds
	/// 6 to the minimum speed.
	/// </summary>
	private readonly float				SPEED_ADJUST					= 3.0f;			// プレイヤーの移動パワーと計算
	private readonly float				ROT_ADJUST						= 1.0f;			// プレイヤーの回転パワーと計算
	/// <summary>
	/// Reset in Start and recomputed on every EnemyAction from the caller's speed.
	/// </summary>
	private float						MAX_SPEED						= 8.823529f;	// 最速
	private float						MIN_SPEED						= 3.0f;			// 最低速度
	/// <summary>
	/// Base speed divided by 17 without the profile's power correction. GetMovePowerRatio divides
	/// by it.
	/// </summary>
	private float						MAX_SPEED_DEF					= 8.823529f;	// 最速オリジナル
	/// <summary>
	/// Rotation cap passed in by the caller on each EnemyAction. EraserRotation never lets the spin
	/// exceed it.
	/// </summary>
	private float						ROT_POWER;									// パワーの回転力
	private	PLAYER_NEARBY_HOLE			mPlayerNearbyHole;			// プレイヤー近くの溝
	private	ENEMY_NEARBY_HOLE			mEnemyNearbyHole;			// 敵近くの溝
	private readonly float				DESK_SIDE_RANGE					= 2.0f;			// 文字板の側面を計算するための距離
	private readonly float				DESK_SIDE_RATIO					= 0.2f;			// 消せまカスを重なりにくくするために軸を弾く比率
	/// <summary>
	/// Filled by CalcPosOnDesk. Only read after that method has been run for the current turn.
	/// </summary>
	private ERASER_TO_DESK_POS			mEnemyGetOnDeskData;						// 文字版から消しゴムに辿る側面の距離
	/// <summary>
	/// Player-side counterpart, read by EraserRotation to compare the player's room to each side.
	/// </summary>
	private ERASER_TO_DESK_POS			mPlayerGetOnDeskData;						// 文字版から消しゴムに辿る側面の距離

	/// <summary>
	/// Set by CheckTravelingDirectionObject when it picks OBSTACLE_AVOID. ObstacleAvoid
	/// dereferences it, so that action needs it set first.
	/// </summary>
	private GameObject		mObstacleObj;				// 避けるブラントのオブジェクト（欠片）
	private Vector3			mObstacleCrashPos;			// ぶつかったポジション
	private PLAYER_POSITION_TYPE	mPlayerPositionType;	// プレイヤーの位置

	private ENEMY_POSITION_TYPE		mEnemyPositionType;		// 敵の位置
	private readonly float			BRIDGE_CHECK_RANGE		= 5.0f;			// 橋のチェック範囲
	private readonly float			OBSTACLE_NEED_LENGTH	= 1.0f;			// 避けない方向決め時に文字板の端との距離
	private readonly float			DOWN_CHECK				= 1.5f;			// 床判定の距離
	/// <summary>
	/// Used both as a layer index (assigned to mPlayer.layer in ObstacleAvoid) and as the layerMask
	/// argument of the casts. As a mask, 23 is the bit pattern 16+4+2+1, which selects layers 0, 1,
	/// 2 and 4.
	/// </summary>
	public int						ENEMY_LAYER				= 23;			// Enemyのレイヤー

	/// <summary>
	/// Enemy layer saved in CheckTravelingDirObj before the cast.
	/// </summary>
	private int		mBackUpLayerEnemy;										// 自分のレイヤーのバックアップ
	/// <summary>
	/// Player layer saved at the start of EnemyAction. ObstacleAvoid puts it back after each cast
	/// that borrowed ENEMY_LAYER.
	/// </summary>
	private int		mBackUpLayerPlayer;										// プレイヤーのレイヤーのバックアップ

	/// <summary>
	/// Cleared at the start of every EnemyAction and set by EraserShot. IsShotFlg therefore reports
	/// whether the latest plan was fired.
	/// </summary>
	bool mShotFlg;                                                          // 射出したかどうか

	/// <summary>
	/// One iteration counter per search loop. Each loop logs an error and stops after 100000
	/// passes, and indices 0 to 15 are used by separate loops.
	/// </summary>
	private int[]							mDebaguLoopCnt				= new int[20];			// ループ数チェック

	/// <summary>
	/// Debug markers for the current turn, cleared at the start of every EnemyAction.
	/// </summary>
	private List<GIZMO_DATA>				mGizmoPos					= new List<GIZMO_DATA>();					// Gimzo用データ

	/* Start */
	void Start ()
	{
		// Restores the default speeds so the getters return sensible values before the first
		// EnemyAction.
		MAX_SPEED			= 8.823529f;
		MIN_SPEED			= 3.0f;
		MAX_SPEED_DEF		= 8.823529f;
	}

	/* 基本動作 */
	/* 全動作の計算はここから始めてここで移動パワーや回転力を計算する */
	public void EnemyAction( GameObject _enemy, GameObject _player, float _speed, float _rot, bool _useSkill = false, AI_TYPE _aiType = AI_TYPE.NORMAL )
	{
		// Reset so that IsShotFlg stays false until EraserShot is called for this plan.
		mShotFlg = false;         // 射出したかどうか

		mGizmoPos.Clear();

		mEnemy				= _enemy;
		// The enemy stays inactive while the plan is computed, so the casts do not hit its own
		// colliders. It is reactivated at the end of the method.
		mEnemy.SetActive( false );
		ROT_POWER			= _rot;
		mAiType				= _aiType;

		mPlayer				= _player;
		// ObstacleAvoid temporarily moves the player to ENEMY_LAYER and uses this copy to put it
		// back.
		mBackUpLayerPlayer	= mPlayer.layer;
		mTargetPos			= mPlayer.transform.position;

		// Every turn starts as a plain attack, and each check below may replace it.
		mActionType			= ACTION_TYPE.NORMAL_ATTTACK;
		mPlayerNearbyHole	= PLAYER_NEARBY_HOLE.SAFETY;
		mEnemyNearbyHole	= ENEMY_NEARBY_HOLE.SAFETY;

		// Example: with a speed of 170 and NORMAL (power correction 1.25), MAX_SPEED_DEF = 10. The
		// speed becomes 212.5, so MAX_SPEED = 12.5 and MIN_SPEED = 4.25.
		MAX_SPEED_DEF = _speed / 17;
		_speed				*= mAiParameter[(int)mAiType].mPowerCorrection;
		MAX_SPEED			= _speed / 17;
		MIN_SPEED			= _speed / 50;
		// Starts at full power, and the checks that follow lower or recompute it.
		mMovePower			= MAX_SPEED;
		mMoveDir			= (mTargetPos - mEnemy.transform.position).normalized;
		// Fixes the length HoleDetection walks before AvoidAction can move mTargetPos.
		mPlayerLength		= CalcManager.Length( mEnemy.transform.position, mTargetPos );

		// 消しゴムの位置
		CheckPlayerNearbyHole();
		// Both hole masks were reset to SAFETY above, and these scans only OR bits in, so no hole
		// from the previous turn carries over. CheckPlayerNearbyHole only works while the action
		// is NORMAL_ATTTACK, which is why it runs before any check can change it.
		CheckEnemyNearbyHole();

		//床がない所を見つける
		HoleDetection();

		//橋の上にいる時にHoleAvoidから中央に行く事を確率で削除。削除結果がEmptyAttackのままなら負けてたらでHoleAvoid
		DontCrossBridge();

		//回避！！！
		AvoidAction();

		//プレイヤーに近い場合攻撃時に回転をかける
		CheckNearPlayer();

		//せまい所にいる場合Playerのいる後ろの角に行って攻撃
		CheckBackDeskWhen( _useSkill );

		//プレイヤーまでの方向に物があった時
		CheckTravelingDirectionObject();

		//中央に行くか
		CheckCenterAvoid();

		//せまい所にいる場合Playerのいる後ろの角に行く
		CheckBackDeskWhen();

		//アクションタイプからポジションと回転を求める
		switch ( mActionType )
		{
		// The later a check runs, the higher its priority, because each one overwrites
		// mActionType. Each method gets the current mMoveDir and mMovePower and writes mMoveVector
		// and mRotPower.
		case ACTION_TYPE.NORMAL_ATTTACK:		NormalAttack		( mMoveDir, mMovePower );		break;
		case ACTION_TYPE.ROT_ATTTACK:			RotAttack			( mMoveDir, mMovePower );		break;
		case ACTION_TYPE.HOLE_AVOID:			GoBridge			( mMoveDir, mMovePower );		break;
		case ACTION_TYPE.CENTER_AVOID:			CenterAvoid			( mMoveDir, mMovePower );		break;
		case ACTION_TYPE.OBSTACLE_AVOID:		ObstacleAvoid		( mMoveDir, mMovePower );		break;
		case ACTION_TYPE.NORMAL_ACTION:			NormalAction		( mMoveDir, mMovePower );		break;
		}

		// Reactivated only after the chosen action method has finished, since those methods still
		// cast rays.
		mEnemy.SetActive( true );
	}

	/* ゲーム側からアクセス */
	/* 移動方向のベクトルを出す */
	public Vector3 GetMoveDir()
	{
		// A zero move vector normalises to the zero vector, so no direction is reported when there
		// is no move.
		return mMoveVector.normalized;
	}

	/* ゲーム側からアクセス */
	/* 移動パワーの比率を出す */
	public float GetMovePowerRatio()
	{
		// Divides by the uncorrected speed, so profiles with a power correction above 1 can exceed
		// 1. For example, 12.5 / 10 = 1.25.
		return mMoveVector.magnitude / MAX_SPEED_DEF;
	}
	public float GetMovePower() { return mMoveVector.magnitude; }

	/* ゲーム側からアクセス */
	/* 最速速度を出す */
	public float GetMaxSpeed()
	{
		return MAX_SPEED;
	}
	public float GetMaxSpeedDef()
	{
		return MAX_SPEED_DEF;
	}




	/* ゲーム側からのアクセス計算したポジションと回転を射出した後いじれるようにする */
	public void EraserShot()
	{
		// Applies the last plan to the enemy given to EnemyAction. The maximum angular velocity is
		// raised before the spin is set, because Unity clamps the angular velocity to it.
		if ( mEnemy != null )
		{
			mEnemy.GetComponent<Rigidbody>().velocity				= mMoveVector;
			mShotFlg = true;
			mEnemy.GetComponent<Rigidbody>().maxAngularVelocity		= Define.MAX_ANGULAR_VELOCITY;
			mEnemy.GetComponent<Rigidbody>().angularVelocity		= mRotPower;
		}
	}

	private void NormalAttack( Vector3 _dir, float _power )
	{
		// Any hole around the enemy other than in front forces full power. For example, a hole
		// only behind the enemy gives MAX_SPEED.
		if ( mEnemyNearbyHole != ENEMY_NEARBY_HOLE.SAFETY && CheckEnemyNearbyHole( mEnemyNearbyHole, ENEMY_NEARBY_HOLE.FRONT_HOLE, false ) == false )
		{
			_power = MAX_SPEED;
		}
		else if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.BACK_HOLE, false ) == true )
		{
			// With a hole beyond the player, power follows the distance. At 2 units with MIN_SPEED
			// 4.25 this gives 4.25 + 6 = 10.25.
			SetMovePower( ref _power, CalcManager.Length( mTargetPos, mEnemy.transform.position ) );
		}
		else if ( CalcManager.Length( mTargetPos, mEnemy.transform.position ) >= WAIT_ACTION_DISTANVE && CheckProbability( mAiParameter[(int)mAiType].mWaitPer ) && mPlayerNearbyHole == PLAYER_NEARBY_HOLE.SAFETY )
		{
			// Waiting still moves: SetMovePower with 0 gives MIN_SPEED, not zero.
			SetMovePower( ref _power, 0.0f );
		}
		else if ( CalcManager.Length( mTargetPos, mEnemy.transform.position ) >= APPROACH_ACTION_DISTANVE && CheckProbability( mAiParameter[(int)mAiType].mApproachPer ) )
		{
			// Only the first branch whose rolls pass applies. The later chances are therefore only
			// tried after the earlier ones fail.
			SetMovePower( ref _power, CalcManager.Length( mTargetPos, mEnemy.transform.position ) * APPROACH_DISTANCE_RATIO );
		}
		else if ( CheckProbability( mAiParameter[(int)mAiType].mFrailAtkPer ) )
		{
			SetMovePowerMag( ref _power, AI_SHOT_MAG_DOWN );
		}
		else if ( CheckProbability( mAiParameter[(int)mAiType].mPowerfulAtkPer ) )
		{
			SetMovePowerMag( ref _power, AI_SHOT_MAG_UP );
		}


		// 方向計算
		Vector3 shotDir	= _dir	= _dir * _power;
		// Standard 2D rotation in the x-z plane. A hole to the player's right tilts the aim by a
		// quarter of TARGET_DIR_TILT (about 0.625 degrees), and a hole to the left tilts it the
		// other way. If BACK_HOLE is also set, the random spread below is used instead.
		if ( ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.RIGHT_HOLE ) != 0 && ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.BACK_HOLE ) == 0 )
		{
			CalcManager.mCalcFloat = -TARGET_DIR_TILT * 0.25f;
			shotDir.x = _dir.x * Mathf.Cos( CalcManager.mCalcFloat ) - _dir.z * Mathf.Sin( CalcManager.mCalcFloat );
			shotDir.z = _dir.x * Mathf.Sin( CalcManager.mCalcFloat ) + _dir.z * Mathf.Cos( CalcManager.mCalcFloat );
		}
		else if ( ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.LEFT_HOLE ) != 0 && ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.BACK_HOLE ) == 0 )
		{
			CalcManager.mCalcFloat = +TARGET_DIR_TILT * 0.25f;
			shotDir.x = _dir.x * Mathf.Cos( CalcManager.mCalcFloat ) - _dir.z * Mathf.Sin( CalcManager.mCalcFloat );
			shotDir.z = _dir.x * Mathf.Sin( CalcManager.mCalcFloat ) + _dir.z * Mathf.Cos( CalcManager.mCalcFloat );
		}
		else
		{
			// With no side hole, the aim is spread randomly by up to 2.5 degrees either way.
			CalcManager.mCalcFloat = Random.Range( -TARGET_DIR_TILT, TARGET_DIR_TILT );
			shotDir.x = _dir.x * Mathf.Cos( CalcManager.mCalcFloat ) - _dir.z * Mathf.Sin( CalcManager.mCalcFloat );
			shotDir.z = _dir.x * Mathf.Sin( CalcManager.mCalcFloat ) + _dir.z * Mathf.Cos( CalcManager.mCalcFloat );
		}
		// The tilt and the scaled direction can leave a vertical component, and it is removed
		// here.
		shotDir.y = 0.0f;

		// 方向修正終了
		mMoveVector = shotDir;

		// 回転計算
		if ( mEnemyNearbyHole == ENEMY_NEARBY_HOLE.SAFETY && CheckProbability( mAiParameter[(int)mAiType].mNotRotAtkPer ) )
		{
			// The shot is flat only when the enemy has no nearby hole and the mNotRotAtkPer roll
			// passes. Otherwise the shot velocity sets the spin.
			mRotPower = CalcManager.mVector3Zero;
		}
		else
		{
			AddGizmoPos( mTargetPos, Color.red, GIZMO_TYPE.WIRE_CUBE );
			EraserRotation( shotDir );
		}
	}
	
	/// <summary>
	/// Always starts from the distance to the target, so the speed grows with distance up to
	/// MAX_SPEED.
	/// </summary>
	private void RotAttack( Vector3 _dir, float _power )
	{
		SetMovePower( ref _power, CalcManager.Length( mTargetPos, mEnemy.transform.position ) );
		Vector3 shotDir	= _dir	= _dir * _power;
		
		// 方向計算
		if ( ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.RIGHT_HOLE ) != 0 && ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.BACK_HOLE ) == 0 )
		{
			// A side hole tilts the aim by a fifth of TARGET_DIR_TILT (0.5 degrees). Unlike
			// NormalAttack, there is no random spread here.
			CalcManager.mCalcFloat = -TARGET_DIR_TILT  * 0.2f;
			shotDir.x = _dir.x * Mathf.Cos( CalcManager.mCalcFloat ) - _dir.z * Mathf.Sin( CalcManager.mCalcFloat );
			shotDir.z = _dir.x * Mathf.Sin( CalcManager.mCalcFloat ) + _dir.z * Mathf.Cos( CalcManager.mCalcFloat );
		}
		else if ( ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.LEFT_HOLE ) != 0 && ( mPlayerNearbyHole & PLAYER_NEARBY_HOLE.BACK_HOLE ) == 0 )
		{
			CalcManager.mCalcFloat = +TARGET_DIR_TILT  * 0.2f;
			shotDir.x = _dir.x * Mathf.Cos( CalcManager.mCalcFloat ) - _dir.z * Mathf.Sin( CalcManager.mCalcFloat );
			shotDir.z = _dir.x * Mathf.Sin( CalcManager.mCalcFloat ) + _dir.z * Mathf.Cos( CalcManager.mCalcFloat );
		}
		// Keeps the shot flat before it is stored and handed to EraserRotation.
		shotDir.y = 0.0f;
		
		// 方向修正終了
		mMoveVector = shotDir;
		
		// 回転計算
		EraserRotation( shotDir * MAX_SPEED * ROT_ADJUST );
	}

	/// <summary>
	/// HoleDetection has already pointed mMoveDir at the bridge and capped the power at half of
	/// MAX_SPEED. This action only scales the direction and adds no spin.
	/// </summary>
	private void GoBridge( Vector3 _dir, float _power )
	{
		_dir *= _power;
		mMoveVector = _dir;
		mRotPower = CalcManager.mVector3Zero;
	}

	private void CenterAvoid( Vector3 _dir, float _power )
	{
		// Looks for the object under the enemy with the ENEMY_LAYER mask, and its centre becomes
		// the retreat point.
		if ( Physics.Raycast( mEnemy.transform.position, Vector3.down, out mAiCheckHit, DOWN_CHECK, ENEMY_LAYER ) )
		{
			if ( mEnemy.gameObject == mAiCheckHit.transform.gameObject )
			{
				// If the ray hits the enemy itself, or hits nothing, the point falls back to the
				// position of the GameObject this component is attached to.
				CalcManager.mCalcVector3.x	= transform.position.x;
				CalcManager.mCalcVector3.z	= transform.position.z;
			}
			else
			{
				CalcManager.mCalcVector3.x	= mAiCheckHit.transform.position.x;
				CalcManager.mCalcVector3.z	= mAiCheckHit.transform.position.z;
			}
		}
		else
		{
			CalcManager.mCalcVector3.x	= transform.position.x;
			CalcManager.mCalcVector3.z	= transform.position.z;
		}
		// Keeps the retreat point at the enemy's height, so the direction below stays horizontal.
		CalcManager.mCalcVector3.y = mEnemy.transform.position.y;

		AddGizmoPos( CalcManager.mCalcVector3, Color.green, GIZMO_TYPE.WIRE_CUBE );

		mMoveDir = ( CalcManager.mCalcVector3 - mEnemy.transform.position ).normalized;

		// Something in the way: power comes from the full distance to the floor edge along the new
		// direction. Otherwise a quarter of it is used. With an edge 4 away this is MIN_SPEED + 12
		// (clamped) against MIN_SPEED + 3.
		if ( CheckTravelingDirObj( mEnemy.transform, CalcManager.mCalcVector3 ) == true
		  || Physics.Raycast( mEnemy.transform.position, mMoveDir, out mAiCheckHit, CalcManager.Length( CalcManager.mCalcVector3, mEnemy.transform.position ), ENEMY_LAYER ) == true )
		{
			SetMovePower( ref _power, DeskSideLength( mEnemy.transform.position, mMoveDir ) );
			AddGizmoPos( mAiCheckHit.point, Color.red, GIZMO_TYPE.WIRE_SPHERE );
		}
		else
		{
			SetMovePower( ref _power, DeskSideLength( mEnemy.transform.position, mMoveDir ) * 0.25f );
		}

		mMoveVector = mMoveDir * _power;
		// A retreat is always a flat shot with no spin.
		mRotPower = CalcManager.mVector3Zero;
	}

	private void ObstacleAvoid( Vector3 _dir, float _power )
	{
		mRotPower = CalcManager.mVector3Zero;
		// 文字板の向いてる方向を確認
		CalcPosOnDesk( _dir );
		// shotDir is the direction being tested, and noHitDir keeps the direction before the
		// latest rotation.
		Vector3 shotDir = _dir;
		Vector3 noHitDir = _dir;

		// パワーをぶつかってるオブジェクトの位置によって変更する
		SetMovePower( ref _power, CalcManager.Length( mObstacleObj.transform.position, mEnemy.transform.position ) );
		// The outer loop runs at most twice. A retry is only requested when the point beside the
		// obstacle has no floor under it.
		mLoopCnt = 0;
		mDebaguLoopCnt[14] = 0;
		do
		{
			mDebaguLoopCnt[14]++; if ( mDebaguLoopCnt[14] >= 100000 ) { Debug.LogError( "Break" ); break; }
			mRetryCheckFlg = false;

			// プレイヤーをよけた方向に進ませる
			shotDir	= noHitDir = _dir;

			// 外に出たら終わり
			mDebaguLoopCnt[15] = 0;
			// Each continue rotates the test ray by CHECK_PRECISION radians and casts again, so
			// the ray sweeps sideways until it stops hitting the obstacle. Every other path leaves
			// through break.
			while ( true )
			{
				mDebaguLoopCnt[15]++; if ( mDebaguLoopCnt[15] >= 100000 ) { Debug.LogError( "Break" ); break; }
				noHitDir = shotDir;
				// The player is put on ENEMY_LAYER for this cast and restored on both paths after
				// it.
				mPlayer.layer = ENEMY_LAYER;
				// 避けるブランドに近くないか
				if ( Physics.Raycast( mEnemy.transform.position, shotDir, out mAiCheckHit, CalcManager.Length( mObstacleObj.transform.position, mEnemy.transform.position ) + OBSTACLE_AVOID_DISTANCE, ENEMY_LAYER ) )
				{
					mPlayer.layer = mBackUpLayerPlayer;
					mObstacleCrashPos = mAiCheckHit.point;
					// ヒット位置を回転するが、床のない側はいじれないようにする
					if ( CheckEnemyPosition( mEnemyPositionType, ENEMY_POSITION_TYPE.RIGHT ) == true )
					{
						// The sweep turns toward the side CalcPosOnDesk marked. Between passes the
						// marking is flipped, so the second pass sweeps the other way.
						CalcManager.mCalcFloat = CHECK_PRECISION;
						shotDir.x	= noHitDir.x * Mathf.Cos( CalcManager.mCalcFloat ) - noHitDir.z * Mathf.Sin( CalcManager.mCalcFloat );
						shotDir.z	= noHitDir.x * Mathf.Sin( CalcManager.mCalcFloat ) + noHitDir.z * Mathf.Cos( CalcManager.mCalcFloat );
					}
					else
					{
						CalcManager.mCalcFloat = -CHECK_PRECISION;
						shotDir.x	= noHitDir.x * Mathf.Cos( CalcManager.mCalcFloat ) - noHitDir.z * Mathf.Sin( CalcManager.mCalcFloat );
						shotDir.z	= noHitDir.x * Mathf.Sin( CalcManager.mCalcFloat ) + noHitDir.z * Mathf.Cos( CalcManager.mCalcFloat );
					}

					AddGizmoPos( mEnemy.transform.position, mEnemy.transform.position + shotDir * ( CalcManager.Length( mObstacleObj.transform.position, mEnemy.transform.position ) + OBSTACLE_AVOID_DISTANCE ) );
					AddGizmoPos( mObstacleCrashPos, Color.red, GIZMO_TYPE.WIRE_SPHERE );


					// 壊れたブロックに当たった
					if ( mAiCheckHit.transform.name.IndexOf("Eraser") < 0 )
						{
						// Hitting the obstacle itself, or a "TargetPack" object within
						// EFFECTIVE_RANGE, keeps the sweep going. Hits whose name contains
						// "Eraser" are treated as a clear path.
						if ( mAiCheckHit.transform.gameObject == mObstacleObj )
						{
							continue;
						}
						if ( CalcManager.Length( mAiCheckHit.transform.position, mEnemy.transform.position ) <= EFFECTIVE_RANGE && mAiCheckHit.transform.tag.IndexOf("TargetPack") == 0 )
						{
						 	continue;
						}
					}
				}
				// Restores the player's layer when the cast hit nothing.
				mPlayer.layer = mBackUpLayerPlayer;

				AddGizmoPos( mObstacleCrashPos, Color.green, GIZMO_TYPE.WIRE_CUBE );

				// 文字板がZ方向の時は切り替え
				if ( Mathf.Abs( shotDir.x ) > Mathf.Abs( shotDir.z ) )
				{
					// The avoid point lies half a unit from the last hit point, at right angles to
					// the ray. The dominant axis of the ray, its sign, and which side of the
					// obstacle's centre the hit point is on decide between a 90 and a 270 degree
					// turn.
					if ( shotDir.x > 0.0f )
					{
						if ( mObstacleCrashPos.z > mObstacleObj.transform.position.z )
						{
							// 消しゴムが上にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
						else
						{
							// 消しゴムが下にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
					}
					else
					{
						if ( mObstacleCrashPos.z > mObstacleObj.transform.position.z )
						{
							// 消しゴムが上にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
						else
						{
							// 消しゴムが下にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
					}
				}
				else
				{
					if ( shotDir.z > 0.0f )
					{
						if ( mObstacleCrashPos.x > mObstacleObj.transform.position.x )
						{
							// 消しゴムが右にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
						else
						{
							// 消しゴムが左にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
					}
					else
					{
						if ( mObstacleCrashPos.x > mObstacleObj.transform.position.x )
						{
							// 消しゴムが右にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
						else
						{
							// 消しゴムが左にいる時
							CalcManager.mCalcVector3 = mObstacleCrashPos + CalcManager.PosRotation2D( shotDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * OBSTACLE_AVOID_DISTANCE;
						}
					}
				}

				// 回避位置の下に床があるかをチェック
				if ( !Physics.Raycast( CalcManager.mCalcVector3 + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
				{
					// No floor beside the obstacle. With the mNeglectObjPer chance the enemy aims
					// there anyway. Otherwise a retry is flagged and the point kept.
					AddGizmoPos( CalcManager.mCalcVector3, Color.red, GIZMO_TYPE.WIRE_CUBE );
					// プレイヤーを無視させるか見つかる前に
					if ( CheckProbability( mAiParameter[(int)mAiType].mNeglectObjPer ) )
					{
						shotDir = ( CalcManager.mCalcVector3 - mEnemy.transform.position ).normalized;
						SetMovePower( ref _power, CalcManager.Length( CalcManager.mCalcVector3, mEnemy.transform.position ) );
						break;
					}
					mRetryCheckFlg = true;
					mAiCheckPos[1]	= CalcManager.mCalcVector3;
					break;
				}
				else
				{
					// Floor found: aim at the point with power from half the distance. A point 2
					// away gives MIN_SPEED + 3.
					mAiCheckPos[1]	= CalcManager.mCalcVector3;
					shotDir = ( mAiCheckPos[1] - mEnemy.transform.position ).normalized;
					SetMovePower( ref _power, CalcManager.Length( mAiCheckPos[1], mEnemy.transform.position ) * 0.5f );
				}

				AddGizmoPos( mAiCheckPos[1], Color.yellow, GIZMO_TYPE.WIRE_SPHERE );
				// Ends the sweep after one chosen point. The loop only repeats through the
				// continue statements above.
				break;
			}
			//ポジションチェックを反対にする
			if ( CheckEnemyPosition( mEnemyPositionType, ENEMY_POSITION_TYPE.LEFT ) == true ) { mEnemyPositionType &= ~ENEMY_POSITION_TYPE.LEFT; mEnemyPositionType |= ENEMY_POSITION_TYPE.RIGHT; }
			else { mEnemyPositionType &= ~ENEMY_POSITION_TYPE.RIGHT; mEnemyPositionType |= ENEMY_POSITION_TYPE.LEFT; }

			// Flips the LEFT/RIGHT marking so that a second pass sweeps the other way. After the
			// second failed pass the enemy shoots directly away from the player, with power from
			// the floor distance behind it.
			mLoopCnt++;
			if ( mLoopCnt >= 2 && mRetryCheckFlg == true )
			{
				// プレイヤーの方角に戻って攻撃
				shotDir	= -_dir;
				AddGizmoPos( mEnemy.transform.position, mEnemy.transform.position + shotDir * DeskSideLength( mEnemy.transform.position, shotDir ) * 0.2f );
				SetMovePower( ref _power, DeskSideLength( mEnemy.transform.position, shotDir ) );
				mActionType = ACTION_TYPE.NORMAL_ACTION;
				break;
			}
		} while ( mLoopCnt <= 1 && mRetryCheckFlg );

		// The power chosen above scales the unit direction into the final velocity.
		shotDir *= _power;
		mMoveVector = shotDir;
	}

	// 消しゴム回転
	private void EraserRotation( Vector3 _shot )
	{
		// With the mFullPowerRotPer chance the spin is the full cap. Otherwise it grows with the
		// shot's speed.
		if ( CheckProbability( mAiParameter[(int)mAiType].mFullPowerRotPer ) )
		{
			_shot.y = ROT_POWER;
		}
		else
		{
			// Example with ROT_POWER 10: a shot of length 0.2 gives 2 + 5 = 7, and doubling gives
			// 14, which the cap cuts to 10. Any shot of length 0.5 or more reaches the cap even
			// without doubling.
			_shot.y = _shot.magnitude * ROT_POWER + ROT_POWER * 0.5f;
			if ( CheckProbability( mAiParameter[(int)mAiType].mPowerfulRotPer ) )
			{
				_shot.y *= AI_ROT_MAG_UP;
			}
		}
		// Only spin about the vertical axis is kept.
		_shot.x = 0.0f;
		_shot.z = 0.0f;


		if ( _shot.y > ROT_POWER ) { _shot.y = ROT_POWER; }

		CalcPosOnDesk( mTargetPos - mEnemy.transform.position );

		// Picks the spin's sign from the player's quadrant relative to the enemy, along the
		// dominant axis. For example, with the player up and to the right and mostly along x, the
		// spin is positive if the player has a right hole, a RIGHT marking, or no more room to the
		// right than to the top.
		if ( Mathf.Abs( mTargetPos.x - mEnemy.transform.position.x ) > Mathf.Abs( mTargetPos.z - mEnemy.transform.position.z ) )
		{
			if ( mTargetPos.z > mEnemy.transform.position.z )
			{																
				if ( mTargetPos.x > mEnemy.transform.position.x )
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.RIGHT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.RIGHT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthRight <= mPlayerGetOnDeskData.mDeskSideLengthTop )
					{
						mRotPower= _shot * ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
				}
				else
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.LEFT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.LEFT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthLeft <= mPlayerGetOnDeskData.mDeskSideLengthTop )
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * ROT_ADJUST;
					}
				}
			}
			else
			{
				if ( mTargetPos.x > mEnemy.transform.position.x )
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.LEFT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.LEFT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthRight <= mPlayerGetOnDeskData.mDeskSideLengthBottom )
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * ROT_ADJUST;
					}
				}
				else
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.RIGHT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.RIGHT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthLeft <= mPlayerGetOnDeskData.mDeskSideLengthBottom )
					{
						mRotPower= _shot * ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
				}
			}
		}
		else
		{
			if ( mTargetPos.z > mEnemy.transform.position.z )
			{
				if ( mTargetPos.x > mEnemy.transform.position.x )
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.LEFT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.LEFT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthTop <= mPlayerGetOnDeskData.mDeskSideLengthRight )
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * ROT_ADJUST;
					}
				}
				else
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.RIGHT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.RIGHT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthTop <= mPlayerGetOnDeskData.mDeskSideLengthLeft )
					{
						mRotPower= _shot * +ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
				}
			}
			else
			{
				if ( mTargetPos.x > mEnemy.transform.position.x )
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.RIGHT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.RIGHT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthLeft <= mPlayerGetOnDeskData.mDeskSideLengthRight )
					{
						mRotPower= _shot * ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
				}
				else
				{
					if ( CheckPlayerNearbyHole( mPlayerNearbyHole, PLAYER_NEARBY_HOLE.LEFT_HOLE, false ) == true || CheckPlayerPosition( mPlayerPositionType, PLAYER_POSITION_TYPE.LEFT, false ) == true || mPlayerGetOnDeskData.mDeskSideLengthBottom <= mPlayerGetOnDeskData.mDeskSideLengthLeft )
					{
						mRotPower= _shot * -ROT_ADJUST;
					}
					else
					{
						mRotPower= _shot * ROT_ADJUST;
					}
				}
			}
		}
	}

	private void NormalAction( Vector3 _dir, float _power )
	{
		// Edge within 1 unit ahead: the shot is reversed at minimum power. Edge within 2 units: it
		// keeps its direction at minimum power. Beyond that the incoming power is kept, and there
		// is never any spin.
		if ( DeskSideLength( mEnemy.transform.position, mMoveDir ) <= EFFECTIVE_RANGE * 0.5f )
		{
			SetMovePower( ref _power, 0.0f );
			_dir *= -1.0f;
		}
		else if ( DeskSideLength( mEnemy.transform.position, mMoveDir ) <= EFFECTIVE_RANGE )
		{
			SetMovePower( ref _power, 0.0f );
		}

		Vector3 shotDir	= _dir * _power;
		mMoveVector = shotDir;

		mRotPower = CalcManager.mVector3Zero;
	}


	private void HoleDetection()
	{
		mDebaguLoopCnt[0] = 0;
		// Walks from the enemy toward the player in CHECK_PRECISION steps until the player
		// distance is reached. A player 3 away takes up to 120 probes, and if every probe finds
		// floor the action stays unchanged.
		mAiCheckPos[0] = mEnemy.transform.position;
		while ( CalcManager.Length( mEnemy.transform.position, mAiCheckPos[0] ) < mPlayerLength )
		{
			mDebaguLoopCnt[0]++; if ( mDebaguLoopCnt[0] >= 100000 ) { Debug.LogError( "Break" ); break; }
			// The ray starts 1 unit above the point and reaches 1.5 down. Any collider within 0.5
			// below the point's height counts as floor.
			if ( !Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
			{
				mHolePos = mAiCheckPos[0];
				// 敵とプレイヤーの向きが縦か横かを判断
				if ( Mathf.Abs( mMoveDir.x ) > Mathf.Abs( mMoveDir.z ) )
				{
					// The bridge is searched across the dominant axis of the enemy-to-player
					// direction.
					mBridgeType = DIR_TYPE.HORIZONTAL;
				}
				else
				{
					mBridgeType = DIR_TYPE.VERTICAL;
				}

				// Resets the retry state, because ObstacleAvoid shares these fields.
				mLoopCnt = 0;
				mBridgeDetectionFlg = false;
				mRetryCheckFlg = false;
				mDebaguLoopCnt[1] = 0;
				// Tries both orientations, retrying at most twice before giving up.
				while ( true )
				{
					mDebaguLoopCnt[1]++; if ( mDebaguLoopCnt[1] >= 100000 ) { Debug.LogError( "Break" ); break; }
					// 橋チェック
					if ( mBridgeType == DIR_TYPE.HORIZONTAL )
					{
						mBridgeDetectionFlg = BridgeDetection( mHolePos, DIR_TYPE.HORIZONTAL );
					}
					else
					{
						mBridgeDetectionFlg = BridgeDetection( mHolePos, DIR_TYPE.VERTICAL );
					}

					// 橋が見つからない時判定の方向を逆にしてチェック
					if ( mBridgeDetectionFlg == false
					  && mRetryCheckFlg == false )
					{
						// If the first orientation finds nothing, the other one is tried at once
						// and kept as mBridgeType.
						if ( mBridgeType == DIR_TYPE.HORIZONTAL )
						{
							mBridgeDetectionFlg = BridgeDetection( mHolePos, DIR_TYPE.VERTICAL );
							mBridgeType = DIR_TYPE.VERTICAL;
						}
						else
						{
							mBridgeDetectionFlg = BridgeDetection( mHolePos, DIR_TYPE.HORIZONTAL );
							mBridgeType = DIR_TYPE.HORIZONTAL;
						}
					}

					// エリア終了位置を中央部近くに調整する
					if ( mBridgeDetectionFlg )
					{
						// From here on the move aims at the bridge instead of the player.
						mMoveDir = ( mBridgePos - mEnemy.transform.position ).normalized;

						// Walks from the bridge point onward until the floor ends, then steps back
						// once. mAiCheckPos[1] ends on the last point with floor.
						mAiCheckPos[1] = mBridgePos;
						mDebaguLoopCnt[2] = 0;
						do
						{
							mDebaguLoopCnt[2]++; if ( mDebaguLoopCnt[2] >= 100000 ) { Debug.LogError( "Break" ); break; }
							mAiCheckPos[1] += mMoveDir * CHECK_PRECISION;
						} while ( Physics.Raycast( mAiCheckPos[1] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );
						mAiCheckPos[1] += -mMoveDir * CHECK_PRECISION;

						//橋の入り口側を少し入り口側から動かしてやる
						mAiCheckPos[0] = mEnemy.transform.position;
						mDebaguLoopCnt[3] = 0;
						do
						{
							mDebaguLoopCnt[3]++; if ( mDebaguLoopCnt[3] >= 100000 ) { Debug.LogError( "Break" ); break; }
							// Walks from the enemy toward the bridge. At the first gap it steps
							// across, and a gap of 0.1 or more (four steps) flags a retry.
							if ( !Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
							{
								CalcManager.mCalcVector3 = mAiCheckPos[0];

								mDebaguLoopCnt[4] = 0;
								do
								{
									mDebaguLoopCnt[4]++; if ( mDebaguLoopCnt[4] >= 100000 ) { Debug.LogError( "Break" ); break; }
									mAiCheckPos[0] += mMoveDir * CHECK_PRECISION;

									// 最低値の距離以上超えたらリトライ
									if ( CalcManager.Length( CalcManager.mCalcVector3, mAiCheckPos[0] ) >= 0.1f ) { mRetryCheckFlg = true; break; }
								} while ( !Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );

								break;
							}
							else
							{
								mAiCheckPos[0] += mMoveDir * CHECK_PRECISION;
							}
						} while ( CalcManager.Length( mAiCheckPos[0], mEnemy.transform.position ) < CalcManager.Length( mBridgePos, mEnemy.transform.position ) );

						// 橋の最初と最後の距離が近ければリトライ
						if ( CalcManager.Length( mEnemy.transform.position, mAiCheckPos[1] ) < 0.5 ) { mRetryCheckFlg = true; }
					}
					else
					{
						// No bridge in either orientation, so this pass counts as a failed try.
						mRetryCheckFlg = true;
					}

					// リトライ時最初と逆方向から判断する
					if ( mRetryCheckFlg )
					{
						// A retry restores the player direction and swaps the orientation. After
						// two retries the search stops with no usable bridge, so the action
						// becomes CENTER_AVOID.
						mMoveDir = ( mTargetPos - mEnemy.transform.position ).normalized;
						mLoopCnt++;
						if ( mBridgeType == DIR_TYPE.VERTICAL ) { mBridgeType = DIR_TYPE.HORIZONTAL; }
						else { mBridgeType = DIR_TYPE.VERTICAL; }
						mRetryCheckFlg = false;
						//2週したらbreak;
						if ( mLoopCnt >= 2 ) { mBridgeDetectionFlg = false; break; }
					}
					else
					{
						// A bridge was found without any reason to retry.
						break;
					}
				}
				// Power comes from the distance to the far end of the bridge, or to the target if
				// that is nearer, then is capped at half of MAX_SPEED. A far end 1.5 away gives
				// 4.25 + 4.5 = 8.75, which the cap cuts to 6.25 when MAX_SPEED is 12.5.
				if ( mBridgeDetectionFlg )
				{
					//28 フレーム対策
					if ( CalcManager.Length( mEnemy.transform.position, mAiCheckPos[1] ) <= CalcManager.Length( mEnemy.transform.position, mTargetPos ) )
					{
						SetMovePower( CalcManager.Length( mEnemy.transform.position, mAiCheckPos[1] ) );
					}
					else
					{
						SetMovePower( CalcManager.Length( mEnemy.transform.position, mTargetPos ) );
					}
					//28 フレーム対策
					if ( mMovePower >= MAX_SPEED * 0.5f )
					{
						mMovePower = MAX_SPEED * 0.5f;
					}
					mActionType = ACTION_TYPE.HOLE_AVOID;
				}
				else
				{
					// No usable bridge: head for the centre of the floor below instead.
					mActionType = ACTION_TYPE.CENTER_AVOID;
				}
				// Only the first hole on the line is handled.
				break;
			}
			else
			{
				mAiCheckPos[0] += mMoveDir * CHECK_PRECISION;
			}
		}
	}
	/// <summary>
	/// Looks sideways from a hole for floor up to BRIDGE_CHECK_RANGE away on both sides. If it
	/// finds floor, it stores the bridge's centre in mBridgePos and returns true.
	/// </summary>
	private bool BridgeDetection( Vector3 _holePos, DIR_TYPE _bridgeType )
	{
		mLoadCheckRange							= CalcManager.mVector3Zero;
		AddGizmoPos( _holePos, Color.red, GIZMO_TYPE.WIRE_CUBE );
		// HORIZONTAL scans along z and VERTICAL along x, so the scan runs across the direction of
		// travel.
		if ( _bridgeType == DIR_TYPE.HORIZONTAL )
		{
			mLoadCheckRange.z					= BRIDGE_CHECK_RANGE;
		}
		else
		{
			mLoadCheckRange.x					= BRIDGE_CHECK_RANGE;
		}
		//橋のチェック位置
		mAiCheckPos[0] = _holePos;
		// Both probes start three steps (0.075) past the hole along the move direction.
		mAiCheckPos[0] += mMoveDir * CHECK_PRECISION * 3;

		mAiCheckPos[1] = _holePos;
		mAiCheckPos[1] += mMoveDir * CHECK_PRECISION * 3;

		mDebaguLoopCnt[13] = 0;
		// Each pass moves the two probes one step apart in opposite directions. That gives at most
		// 5 / 0.025 = 200 passes, covering 5 units on each side.
		while ( mLoadCheckRange.x + mLoadCheckRange.z > 0.0f )
		{
			mDebaguLoopCnt[13]++; if ( mDebaguLoopCnt[13] >= 100000 ) { Debug.LogError( "Break" ); break; }
			AddGizmoPos( mAiCheckPos[0], Color.white, GIZMO_TYPE.WIRE_SPHERE );
			AddGizmoPos( mAiCheckPos[1], Color.white, GIZMO_TYPE.WIRE_SPHERE );
			//プレイヤーと反対側で床を見つけたか
			if ( Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
			{
				AddGizmoPos( mAiCheckPos[0], Color.green, GIZMO_TYPE.WIRE_SPHERE );
				// 橋の中央部を探し出す敵の移動方向に垂直になるように移動方法を変える
				mDebaguLoopCnt[5] = 0;
				// From the first floor found, walks further while there is floor, to reach the
				// strip's far edge. It stops early if it crosses the enemy's coordinate while the
				// hole lies on the lower side.
				do
				{
					mDebaguLoopCnt[5]++; if ( mDebaguLoopCnt[5] >= 100000 ) { Debug.LogError( "Break" ); break; }
					if ( _bridgeType == DIR_TYPE.HORIZONTAL )
					{
						//+方向がプレイヤー方向か
						mAiCheckPos[0].z += CHECK_PRECISION;
						
						if ( _holePos.z <= mEnemy.transform.position.z )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[0].z >= mEnemy.transform.position.z )
							{
								break;
							}
						}
					}
					else
					{
						//+方向がプレイヤー方向か
						mAiCheckPos[0].x += CHECK_PRECISION;
						if ( _holePos.x <= mEnemy.transform.position.x )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[0].x >= mEnemy.transform.position.x )
							{
								break;
							}
						}
					}
				} while ( Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );
				//求まったポジションを記録
				AddGizmoPos( mAiCheckPos[0], Color.green, GIZMO_TYPE.WIRE_CUBE );
				// Walks back from the far edge, counting the strip's width in mCalcFloat. Half
				// that width is then subtracted to reach the middle of the strip.
				CalcManager.mCalcFloat				= 0.0f;
				CalcManager.mCalcVector3			= mAiCheckPos[0];
				// 逆から計算
				mDebaguLoopCnt[6] = 0;
				do
				{
					mDebaguLoopCnt[6]++; if ( mDebaguLoopCnt[6] >= 100000 ) { Debug.LogError( "Break" ); break; }
					CalcManager.mCalcFloat		+= CHECK_PRECISION;
					if ( _bridgeType == DIR_TYPE.HORIZONTAL )
					{
						mAiCheckPos[0].z		-= CHECK_PRECISION;
						if ( _holePos.z >= mEnemy.transform.position.z )
						{
							if ( mAiCheckPos[0].z <= mEnemy.transform.position.z )
							{
								break;
							}
						}
					}
					else
					{
						//+方向がプレイヤー方向か
						mAiCheckPos[0].x		-= CHECK_PRECISION;
						if ( _holePos.x >= mEnemy.transform.position.x )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[0].x <= mEnemy.transform.position.x )
							{
								break;
							}
						}
					}
				} while ( Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );
				//求まったポジションを記録
				AddGizmoPos( mAiCheckPos[0], Color.green + Color.gray, GIZMO_TYPE.WIRE_CUBE );
				if ( _bridgeType == DIR_TYPE.HORIZONTAL )
				{
					CalcManager.mCalcVector3.z	-= CalcManager.mCalcFloat / 2.0f;
				}
				else
				{
					CalcManager.mCalcVector3.x	-= CalcManager.mCalcFloat / 2.0f;
				}
				AddGizmoPos( CalcManager.mCalcVector3, Color.magenta, GIZMO_TYPE.WIRE_CUBE );
				// The middle found on this axis is refined along the other axis before it is used.
				mBridgePos = BridgeReDetection( CalcManager.mCalcVector3, _bridgeType );
				return true;
			}

			//プレイヤー側で床を見つけたか
			if ( Physics.Raycast( mAiCheckPos[1] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
			{
				// Mirror image of the branch above, for floor found on the negative side.
				AddGizmoPos( mAiCheckPos[1], Color.green, GIZMO_TYPE.WIRE_SPHERE );
				// 橋の中央部を探し出す
				mDebaguLoopCnt[7] = 0;
				do
				{
					mDebaguLoopCnt[7]++; if ( mDebaguLoopCnt[7] >= 100000 ) { Debug.LogError( "Break" ); break; }
					if ( _bridgeType == DIR_TYPE.HORIZONTAL )
					{
						//-方向がプレイヤー方向か
						mAiCheckPos[1].z -= CHECK_PRECISION;
						if ( _holePos.z >= mEnemy.transform.position.z )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[1].z <= mEnemy.transform.position.z )
							{
								break;
							}
						}
					}
					else
					{
						//-方向がプレイヤー方向か
						mAiCheckPos[1].x -= CHECK_PRECISION;
						if ( _holePos.x >= mEnemy.transform.position.x )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[1].x <= mEnemy.transform.position.x )
							{
								break;
							}
						}
					}
				} while ( Physics.Raycast( mAiCheckPos[1] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );
				AddGizmoPos( mAiCheckPos[1], Color.green, GIZMO_TYPE.WIRE_CUBE );
				CalcManager.mCalcFloat				= 0.0f;
				CalcManager.mCalcVector3			= mAiCheckPos[1];
				// 逆から計算
				mDebaguLoopCnt[8] = 0;
				do
				{
					mDebaguLoopCnt[8]++; if ( mDebaguLoopCnt[8] >= 100000 ) { Debug.LogError( "Break" ); break; }
					CalcManager.mCalcFloat		+= CHECK_PRECISION;
					if ( _bridgeType == DIR_TYPE.HORIZONTAL )
					{
						mAiCheckPos[1].z		+= CHECK_PRECISION;
						if ( _holePos.z <= mEnemy.transform.position.z )
						{
							if ( mAiCheckPos[1].z >= mEnemy.transform.position.z )
							{
								break;
							}
						}
					}
					else
					{
						//-方向がプレイヤー方向か
						mAiCheckPos[1].x		+= CHECK_PRECISION;
						if ( _holePos.x <= mEnemy.transform.position.x )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[1].x >= mEnemy.transform.position.x )
							{
								break;
							}
						}
					}
				} while ( Physics.Raycast( mAiCheckPos[1] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );
				AddGizmoPos( mAiCheckPos[1], Color.green + Color.gray, GIZMO_TYPE.WIRE_CUBE );
				if ( _bridgeType == DIR_TYPE.HORIZONTAL )
				{
					CalcManager.mCalcVector3.z	+= CalcManager.mCalcFloat / 2.0f;
				}
				else
				{
					CalcManager.mCalcVector3.x	+= CalcManager.mCalcFloat / 2.0f;
				}
				AddGizmoPos( CalcManager.mCalcVector3, Color.magenta, GIZMO_TYPE.WIRE_CUBE );
				mBridgePos = BridgeReDetection( CalcManager.mCalcVector3, _bridgeType );
				return true;
			}
			
			// Neither probe found floor, so both move one step further out.
			if ( _bridgeType == DIR_TYPE.HORIZONTAL )
			{
				mLoadCheckRange.z		-= CHECK_PRECISION;
				mAiCheckPos[0].z		+= CHECK_PRECISION;
				mAiCheckPos[1].z		-= CHECK_PRECISION;
			}
			else
			{
				mLoadCheckRange.x		-= CHECK_PRECISION;
				mAiCheckPos[0].x		+= CHECK_PRECISION;
				mAiCheckPos[1].x		-= CHECK_PRECISION;
			}
		}
		// No floor within the scan range on either side.
		return false;
	}

	// 橋の真ん中を真の橋が始まる部分とする
	private Vector3 BridgeReDetection( Vector3 _bridgePos, DIR_TYPE _bridgeType )
	{
		// Walks along the other axis (x for HORIZONTAL) in the negative direction until the floor
		// ends or the enemy's x or z coordinate is crossed. It then walks back while measuring the
		// width and returns the midpoint, so the bridge point is centred on both axes.
		mAiCheckPos[0] = _bridgePos;
		mDebaguLoopCnt[9] = 0;
		while ( true )
		{
			mDebaguLoopCnt[9]++; if ( mDebaguLoopCnt[9] >= 100000 ) { Debug.LogError( "Break" ); break; }
			if ( !Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) || ( ( _bridgePos.x >= mEnemy.transform.position.x && mAiCheckPos[0].x <= mEnemy.transform.position.x ) || ( _bridgePos.z >= mEnemy.transform.position.z && mAiCheckPos[0].z <= mEnemy.transform.position.z ) ) )
			{
				CalcManager.mCalcFloat					= 0.0f;
				CalcManager.mCalcVector3				= mAiCheckPos[0];
				AddGizmoPos( mAiCheckPos[0], Color.green, GIZMO_TYPE.WIRE_CUBE );
				mDebaguLoopCnt[10] = 0;
				// 逆から計算
				do
				{
					mDebaguLoopCnt[10]++; if ( mDebaguLoopCnt[10] >= 100000 ) { Debug.LogError( "Break" ); break; }
					CalcManager.mCalcFloat			+= CHECK_PRECISION;
					if ( _bridgeType == DIR_TYPE.HORIZONTAL )
					{
						//+方向がプレイヤー方向か
						mAiCheckPos[0].x			+= CHECK_PRECISION;
						if ( _bridgePos.x <= mEnemy.transform.position.x )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[0].x >= mEnemy.transform.position.x )
							{
								break;
							}
						}
					}
					else
					{
						//+方向がプレイヤー方向か
						mAiCheckPos[0].z			+= CHECK_PRECISION;
						if ( _bridgePos.z <= mEnemy.transform.position.z )
						{
							//プレイヤーより超えたか
							if ( mAiCheckPos[0].z >= mEnemy.transform.position.z )
							{
								break;
							}
						}
					}
				} while ( Physics.Raycast( mAiCheckPos[0] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );
				//求まったポジションを記録
				AddGizmoPos( mAiCheckPos[0], Color.green + Color.gray, GIZMO_TYPE.WIRE_CUBE );
				if ( _bridgeType == DIR_TYPE.HORIZONTAL )
				{
					CalcManager.mCalcVector3.x		+= CalcManager.mCalcFloat / 2.0f;
				}
				else
				{
					CalcManager.mCalcVector3.z		+= CalcManager.mCalcFloat / 2.0f;
				}
				AddGizmoPos( CalcManager.mCalcVector3, Color.cyan, GIZMO_TYPE.WIRE_CUBE );
				return CalcManager.mCalcVector3;
			}
			else
			{
				if ( _bridgeType == DIR_TYPE.HORIZONTAL )
				{
					mAiCheckPos[0].x			-= CHECK_PRECISION;
				}
				else
				{
					mAiCheckPos[0].z			-= CHECK_PRECISION;
				}
			}
		}
		// Reached only when the loop guard stops the search, so the input point is returned
		// unchanged.
		return _bridgePos;
	}

	/// <summary>
	/// Steps by the given components until the ray finds no floor, and returns the distance to that
	/// first floorless point. The do-while always takes at least one step, so the result is never
	/// below one step length.
	/// </summary>
	private float DeskSideLength( Vector3 _startPos, float x, float y, float z, bool _showGizmo = false )
	{
		mAiCheckPos[1] = _startPos;
		mDebaguLoopCnt[11] = 0;
		do
		{
			mDebaguLoopCnt[11]++; if ( mDebaguLoopCnt[11] >= 100000 ) { Debug.LogError( "Break" ); break; }
			mAiCheckPos[1] += new Vector3( x * CHECK_PRECISION, y * CHECK_PRECISION, z * CHECK_PRECISION );
		} while ( Physics.Raycast( mAiCheckPos[1] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );

		if ( _showGizmo ) { AddGizmoPos( mAiCheckPos[1], Color.cyan, GIZMO_TYPE.WIRE_SPHERE ); }
		return CalcManager.Length( mAiCheckPos[1], _startPos );
	}

	/// <summary>
	/// A zero direction returns 0 at once. Otherwise, for example, a unit direction with the edge
	/// 1.0 away returns about 1.0 to 1.025. The method overwrites mAiCheckPos[1].
	/// </summary>
	private float DeskSideLength( Vector3 _startPos, Vector3 _dir, bool _showGizmo = false )
	{
		if ( _dir.magnitude <= 0.0f ) { return 0.0f; }
		mAiCheckPos[1] = _startPos;
		mDebaguLoopCnt[12] = 0;
		do
		{
			mDebaguLoopCnt[12]++; if ( mDebaguLoopCnt[12] >= 100000 ) { Debug.LogError( "Break" ); break; }
			mAiCheckPos[1] += _dir * CHECK_PRECISION;
		} while ( Physics.Raycast( mAiCheckPos[1] + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) );

		if ( _showGizmo ) { AddGizmoPos( mAiCheckPos[1], Color.cyan, GIZMO_TYPE.WIRE_SPHERE ); }
		return CalcManager.Length( mAiCheckPos[1], _startPos );
	}

	//橋の上にいる時にHoleAvoidから中央に行く事を確率で削除。
	private void DontCrossBridge()
	{
		// Only turns a found bridge crossing into a centre retreat, with the mHoleAvoidCancel
		// chance.
		if ( mActionType == ACTION_TYPE.HOLE_AVOID && CheckProbability( mAiParameter[(int)mAiType].mHoleAvoidCancel ) )
		{
			mActionType = ACTION_TYPE.CENTER_AVOID;
		}
	}
	//回避。
	private void AvoidAction()
	{
		// Needs at least as much floor behind the enemy as beyond the player, at least 4 units of
		// it, the mAvoidPer roll, and no holes around the player. It ignores the current action
		// type, so it can override HOLE_AVOID or CENTER_AVOID.
		if ( DeskSideLength( mEnemy.transform.position, -mMoveDir ) >= DeskSideLength( mTargetPos, mMoveDir ) && DeskSideLength( mEnemy.transform.position, -mMoveDir ) >= APPROACH_ACTION_DISTANVE && CheckProbability( mAiParameter[(int) mAiType].mAvoidPer ) && mPlayerNearbyHole == PLAYER_NEARBY_HOLE.SAFETY )
		{
			// The new target is halfway to the edge behind. With 6 units behind, the target is 3
			// back and the power is SetMovePower(1.5), which is MIN_SPEED + 4.5.
			mTargetPos = mEnemy.transform.position - mMoveDir * DeskSideLength( mEnemy.transform.position, -mMoveDir ) * AVOID_LENGTH_MAG;
			mMoveDir = -mMoveDir;
			AddGizmoPos( mTargetPos, Color.green, GIZMO_TYPE.WIRE_CUBE );
			SetMovePower( CalcManager.Length( mTargetPos, mEnemy.transform.position ) * AVOID_LENGTH_MAG );
			mActionType = ACTION_TYPE.NORMAL_ACTION;
		}
	}
	//プレイヤーに近い時
	private void CheckNearPlayer()
	{
		// Only upgrades a plain attack, so any earlier decision stays in place.
		if ( mActionType == ACTION_TYPE.NORMAL_ATTTACK && CalcManager.Length( mEnemy.transform.position, mTargetPos ) <= CHECK_SHORT_DISTANCE && CheckProbability( mAiParameter[(int) mAiType].mNearRotAtkPer ) )
		{
			mActionType = ACTION_TYPE.ROT_ATTTACK;
		}
	}

	// 後ろにしか文字板のブロックがない時プレイヤーの端から攻撃する
	private void CheckBackDeskWhen( bool _useSkill )
	{
		// Fires when there is no floor half a unit behind the enemy, no skill is ready, and the
		// profile is not ATTACk. The probe vector below starts at world +z, not along mMoveDir.
		if ( mActionType == ACTION_TYPE.NORMAL_ATTTACK && !Physics.Raycast( mEnemy.transform.position + -mMoveDir * 0.5f + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) && !_useSkill && mAiType != AI_TYPE.ATTACk )
		{ //スキルが貯まってたら回避
			// The centre retreat set here survives only if all four probes one unit around the
			// target find floor. Any probe without floor restores the plain attack.
			if ( CheckProbability( mAiParameter[(int) mAiType].mAvoidPer ) )
			{
				mActionType = ACTION_TYPE.CENTER_AVOID;
			}
			CalcManager.mCalcVector3.x = 0.0f;
			CalcManager.mCalcVector3.y = 0.0f;
			CalcManager.mCalcVector3.z = 1.0f;
			for ( int i = 0; i < 4; i++ )
			{
				if ( !Physics.Raycast( mTargetPos + CalcManager.mCalcVector3 + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
				{
					mActionType = ACTION_TYPE.NORMAL_ATTTACK;
					break;
				}
				CalcManager.mCalcVector3 = CalcManager.PosRotation2D( CalcManager.mCalcVector3, Vector3.zero, 90.0f, CalcManager.AXIS.Y );
			}
		}
	}

	private bool CapsuleCastTravelingDirectionObject( Transform _enemy, Transform _player, Vector3 _moveDir, RaycastHit _aiCheckHit )
	{
		// Only records markers along both sides of the path, one per step.
		for ( int i = 0; i <= CalcManager.Length( _player.transform.position, _enemy.transform.position ) / CHECK_PRECISION; i++ )
		{
			AddGizmoPos( _enemy.transform.position + _moveDir * CHECK_PRECISION * i + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * 0.5f, Color.white, GIZMO_TYPE.WIRE_SPHERE );
			AddGizmoPos( _enemy.transform.position + _moveDir * CHECK_PRECISION * i + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * 0.5f, Color.white, GIZMO_TYPE.WIRE_SPHERE );
		}

		// A capsule across the path, 1 unit wide and of radius 0.05, starting 1 unit ahead, is
		// swept toward the target for the full distance with the ENEMY_LAYER mask. The RaycastHit
		// parameter is a struct copy and is not written, and the hit goes to the field
		// mAiCheckHit.
		if ( Physics.CapsuleCast( _enemy.transform.position  + _moveDir + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * 0.5f
								, _enemy.transform.position  + _moveDir + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * 0.5f
								, 0.05f
								, _moveDir
								, out mAiCheckHit
								, CalcManager.Length( _player.transform.position, _enemy.transform.position )
								, ENEMY_LAYER ) )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same sweep from plain positions, so callers can shift the start point.
	/// </summary>
	private bool CapsuleCastTravelingDirectionObject( Vector3 _enemyPos, Vector3 _targetPos, Vector3 _moveDir, RaycastHit _aiCheckHit )
	{
		for ( int i = 0; i <= CalcManager.Length( _targetPos, _enemyPos ) / CHECK_PRECISION; i++ )
		{
			AddGizmoPos( _enemyPos + _moveDir * CHECK_PRECISION * i + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * 0.5f, Color.white, GIZMO_TYPE.WIRE_SPHERE );
			AddGizmoPos( _enemyPos + _moveDir * CHECK_PRECISION * i + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * 0.5f, Color.white, GIZMO_TYPE.WIRE_SPHERE );
		}

		if ( Physics.CapsuleCast( _enemyPos + _moveDir + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 90.0f, CalcManager.AXIS.Y ) * 0.5f
								, _enemyPos + _moveDir + CalcManager.PosRotation2D( _moveDir, CalcManager.mVector3Zero, 270.0f, CalcManager.AXIS.Y ) * 0.5f
								, 0.05f
								, _moveDir
								, out mAiCheckHit
								, CalcManager.Length( _targetPos, _enemyPos )
								, ENEMY_LAYER ) )
		{
			return true;
		}
		return false;
	}
	// ?????????????????????????????????????????????????????????????????????????????????????????????????何もいない時のみ使用
	private void CheckTravelingDirectionObject()
	{
		// Only runs while the attack is still plain and both erasers are within 0.05 in height.
		// The start is moved half a unit back, so the capsule begins half a unit ahead of the
		// enemy.
		if ( Mathf.Abs(mTargetPos.y - mEnemy.transform.position.y) <= 0.05f && mActionType == ACTION_TYPE.NORMAL_ATTTACK && CapsuleCastTravelingDirectionObject( mEnemy.transform.position - mMoveDir * 0.5f, mTargetPos, mMoveDir, mAiCheckHit ) && mAiCheckHit.transform != null )
		{
			// Hits on objects whose name contains "Eraser" are ignored. For any other hit, the
			// first branch whose conditions pass decides.
			if ( mAiCheckHit.transform.name.IndexOf("Eraser" ) < 0 )
			{
				AddGizmoPos( mAiCheckHit.point, Color.red, GIZMO_TYPE.WIRE_CUBE );
				if ( CheckProbability( mAiParameter[(int) mAiType].mNeglectObjPer ) && mAiCheckHit.rigidbody != null && !mAiCheckHit.rigidbody.isKinematic )
				{
					//動くオブジェクト発見で無視
				}
				else if ( mAiCheckHit.rigidbody != null && mAiCheckHit.rigidbody.mass <= BOADER_LIGHT_OBJ_MASS && CheckProbability( mAiParameter[(int) mAiType].mNeglectLightObjPer ) )
				{
					//軽いオブジェクトは無視
					SetMovePower( CalcManager.Length( mAiCheckHit.transform.position, mEnemy.transform.position ) );
					mActionType = ACTION_TYPE.NORMAL_ACTION;
				}
				else if ( CheckProbability( mAiParameter[(int) mAiType].mRecedeObjPer ) && CalcManager.Length( mAiCheckHit.transform.position, mEnemy.transform.position ) <= OBSTACLE_NEED_LENGTH )
				{
					//近いオブジェクトから遠ざかりながら攻撃
					mMoveDir = -( mAiCheckHit.transform.position - mEnemy.transform.position ).normalized;
					SetMovePower( DeskSideLength( mEnemy.transform.position, mMoveDir ) );
					mActionType = ACTION_TYPE.NORMAL_ACTION;
				}
				else if ( CheckProbability( mAiParameter[(int) mAiType].mApproachObjPer ) )
				{
					//近いオブジェクトに近づいて攻撃
					SetMovePower( CalcManager.Length( mEnemy.transform.position, mAiCheckHit.transform.position ) );
					AddGizmoPos( mAiCheckHit.transform.position, Color.red, GIZMO_TYPE.WIRE_CUBE );
					mActionType = ACTION_TYPE.NORMAL_ACTION;
				}
				else if ( mAiCheckHit.transform.gameObject != null )
				{
					// The fallback stores the object and hit point that ObstacleAvoid needs.
					mObstacleObj = mAiCheckHit.transform.gameObject;
					mObstacleCrashPos = mAiCheckHit.point;
					mActionType = ACTION_TYPE.OBSTACLE_AVOID;
				}else
				if ( mAiCheckHit.transform.parent.gameObject != null   )
				{
					mObstacleObj = mAiCheckHit.transform.parent.gameObject;
					mObstacleCrashPos = mAiCheckHit.point;
					mActionType = ACTION_TYPE.OBSTACLE_AVOID;
				}
			}
		}
	}

	//橋を飛ばして攻撃してしまうのを回避
	private void CheckCenterAvoid()
	{
		if ( mActionType == ACTION_TYPE.NORMAL_ATTTACK )
		{
			// Triggers when the room behind the enemy is under 1 unit and less than the room
			// beyond the player, with no holes around the player, or whenever the enemy has any
			// nearby hole. It then applies the 31 percent roll.
			if ( ( DeskSideLength( mEnemy.transform.position, -mMoveDir ) < DeskSideLength( mTargetPos, mMoveDir ) && DeskSideLength( mEnemy.transform.position, -mMoveDir ) < OBSTACLE_NEED_LENGTH && mPlayerNearbyHole == PLAYER_NEARBY_HOLE.SAFETY ) || mEnemyNearbyHole != ENEMY_NEARBY_HOLE.SAFETY  )
			{
				if ( Random.Range( 0, 100 ) <= CENTER_AVOID_PER )
				{
					mActionType = ACTION_TYPE.CENTER_AVOID;
				}
			}
		}
	}

	// 敵の後ろ側の文字板がないときにプレイヤーの後ろ側に行く
	private void CheckBackDeskWhen()
	{
		// Runs last, for every action except HOLE_AVOID, and only changes mMovePower and
		// mRotPower, never the action.
		if ( mActionType != ACTION_TYPE.HOLE_AVOID )
		{
			CalcManager.mCalcVector3.x = mMoveDir.x;
			CalcManager.mCalcVector3.y = mMoveDir.y;
			CalcManager.mCalcVector3.z = mMoveDir.z;
			// 270度回転して左から判定する
			CalcManager.mCalcVector3 = CalcManager.PosRotation2D( CalcManager.mCalcVector3, Vector3.zero, 270.0f, CalcManager.AXIS.Y );
			// Probes one unit to each side of the target, across mMoveDir. When both sides lack
			// floor, the power is set from the distance to the floor edge ahead.
			for ( int i = 0; i < 2; i++ )
			{
				// プレイヤーの周りを確認し文字板の端を見つけたら設定する 見つからない場合はスルー
				if ( Physics.Raycast( mTargetPos + CalcManager.mCalcVector3 + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
				{
					break;
				}
				else
				{
					CalcManager.mCalcVector3 = CalcManager.PosRotation2D( CalcManager.mCalcVector3, Vector3.zero, 180.0f, CalcManager.AXIS.Y );

					if ( i == 1 )
					{
						mRotPower = CalcManager.mVector3Zero;
						SetMovePower( DeskSideLength( mEnemy.transform.position, mMoveDir ) );
					}
				}
			}
		}
	}

	private void CheckPlayerNearbyHole()
	{
		// Always true here, because EnemyAction sets NORMAL_ATTTACK just before this call.
		if ( mActionType == ACTION_TYPE.NORMAL_ATTTACK )
		{
			CalcManager.mCalcVector3.x = mMoveDir.x;
			CalcManager.mCalcVector3.y = mMoveDir.y;
			CalcManager.mCalcVector3.z = mMoveDir.z;

			// 前後左右を確認して穴があるかどうかを確認
			for ( int i = 0; i < 4; i++ )
			{
				// The first probe lies 1 unit beyond the target along mMoveDir. The next three lie
				// at 0.5 after each 90 degree turn, and are named RIGHT, FRONT and LEFT in that
				// order.
				if ( !Physics.Raycast( mTargetPos + CalcManager.mCalcVector3 * ( i == 0 ? 1.0f : 0.5f ) + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
				{
					switch ( i )
					{
						case 0: mPlayerNearbyHole |= PLAYER_NEARBY_HOLE.BACK_HOLE;		AddGizmoPos( mTargetPos + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
						case 1: mPlayerNearbyHole |= PLAYER_NEARBY_HOLE.RIGHT_HOLE;		AddGizmoPos( mTargetPos + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
						case 2: mPlayerNearbyHole |= PLAYER_NEARBY_HOLE.FRONT_HOLE;		AddGizmoPos( mTargetPos + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
						case 3: mPlayerNearbyHole |= PLAYER_NEARBY_HOLE.LEFT_HOLE;		AddGizmoPos( mTargetPos + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
					}
				}
				CalcManager.mCalcVector3 = CalcManager.PosRotation2D( CalcManager.mCalcVector3, Vector3.zero, 90.0f, CalcManager.AXIS.Y );
			}
		}
	}
	private void CheckEnemyNearbyHole()
	{
		// Probes 1 unit around the enemy, starting away from the player. The order is BACK, LEFT,
		// FRONT, RIGHT, so index 2 (FRONT) points toward the player, and the side names follow a
		// different order than the player scan.
		CalcManager.mCalcVector3.x = -mMoveDir.x;
		CalcManager.mCalcVector3.y = -mMoveDir.y;
		CalcManager.mCalcVector3.z = -mMoveDir.z;

		// 前後左右を確認して穴があるかどうかを確認
		for ( int i = 0; i < 4; i++ )
		{
			if ( !Physics.Raycast( mEnemy.transform.position + CalcManager.mCalcVector3 + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
			{
				switch ( i )
				{
					case 0: mEnemyNearbyHole |= ENEMY_NEARBY_HOLE.BACK_HOLE;		AddGizmoPos( mEnemy.transform.position + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
					case 1: mEnemyNearbyHole |= ENEMY_NEARBY_HOLE.LEFT_HOLE;		AddGizmoPos( mEnemy.transform.position + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
					case 2: mEnemyNearbyHole |= ENEMY_NEARBY_HOLE.FRONT_HOLE;		AddGizmoPos( mEnemy.transform.position + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
					case 3: mEnemyNearbyHole |= ENEMY_NEARBY_HOLE.RIGHT_HOLE;		AddGizmoPos( mEnemy.transform.position + CalcManager.mCalcVector3, Color.yellow, GIZMO_TYPE.WIRE_SPHERE ); break;
				}
			}
			CalcManager.mCalcVector3 = CalcManager.PosRotation2D( CalcManager.mCalcVector3, Vector3.zero, 90.0f, CalcManager.AXIS.Y );
		}
	}

	private void CalcPosOnDesk( Vector3 _dir )
	{
		// 移動先の移動方法と垂直に移動した長さを取得
		mEnemyGetOnDeskData.mDeskLength.x	= mEnemyGetOnDeskData.mDeskSideLengthLeft		= DeskSideLength( mEnemy.transform.position, Vector3.left	);
							// The chained assignment stores the left distance in two places, and
							// adding the right distance afterwards makes mDeskLength.x the full
							// width. The z line below does the same for depth.
							mEnemyGetOnDeskData.mDeskSideLengthRight					= DeskSideLength( mEnemy.transform.position, Vector3.right	);
		mEnemyGetOnDeskData.mDeskLength.x					+= mEnemyGetOnDeskData.mDeskSideLengthRight;
		mEnemyGetOnDeskData.mDeskLength.z	= mEnemyGetOnDeskData.mDeskSideLengthTop		= DeskSideLength( mEnemy.transform.position, Vector3.forward	);
							mEnemyGetOnDeskData.mDeskSideLengthBottom					= DeskSideLength( mEnemy.transform.position, Vector3.back	);
		mEnemyGetOnDeskData.mDeskLength.z					+= mEnemyGetOnDeskData.mDeskSideLengthBottom;
		// The dominant axis and sign of the direction pick the labels. For example, direction (1,
		// 0, 0.2) with more room at the bottom than the top and more on the right than the left
		// gives LEFT | BOTTOM.
		if ( Mathf.Abs( _dir.x ) > Mathf.Abs( _dir.z ) )
		{
			//消しゴム文字板Z軸
			if ( _dir.x >= 0.0f )
			{
				// 消しゴム文字板+X方向
				if ( mEnemyGetOnDeskData.mDeskSideLengthBottom > mEnemyGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+Z方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.LEFT;
				}
				else
				{
					// 消しゴム文字板-Z方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.RIGHT;
				}

				if ( mEnemyGetOnDeskData.mDeskSideLengthRight > mEnemyGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.BOTTOM;
				}
				else
				{
					// 消しゴム文字板-X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.TOP;
				}
			}
			else
			{
				// 消しゴム文字板-X方向
				if ( mEnemyGetOnDeskData.mDeskSideLengthBottom > mEnemyGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+Z方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.RIGHT;
				}
				else
				{
					// 消しゴム文字板-Z方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.LEFT;
				}

				if ( mEnemyGetOnDeskData.mDeskSideLengthRight > mEnemyGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.TOP;
				}
				else
				{
					// 消しゴム文字板-X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.BOTTOM;
				}
			}
		}
		else
		{
			// 消しゴム文字板Z軸
			if ( _dir.z >= 0.0f )
			{
				// 消しゴム文字板+Z方向
				if ( mEnemyGetOnDeskData.mDeskSideLengthBottom > mEnemyGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+X方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.TOP;
				}
				else
				{
					// 消しゴム文字板-X方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.BOTTOM;
				}

				if ( mEnemyGetOnDeskData.mDeskSideLengthRight > mEnemyGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.LEFT;
				}
				else
				{
					// 消しゴム文字板-X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.RIGHT;
				}
			}
			else
			{
				// 消しゴム文字板-Z方向
				if ( mEnemyGetOnDeskData.mDeskSideLengthBottom > mEnemyGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+Z方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.BOTTOM;
				}
				else
				{
					// 消しゴム文字板-Z方向
					mEnemyPositionType = ENEMY_POSITION_TYPE.TOP;
				}

				if ( mEnemyGetOnDeskData.mDeskSideLengthRight > mEnemyGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.RIGHT;
				}
				else
				{
					// 消しゴム文字板-X方向
					mEnemyPositionType |= ENEMY_POSITION_TYPE.LEFT;
				}
			}
		}

		// 移動先の移動方法と垂直に移動した長さを取得
		mPlayerGetOnDeskData.mDeskLength.x	= mPlayerGetOnDeskData.mDeskSideLengthLeft		= DeskSideLength( mTargetPos, Vector3.left		);
							// The same eight-way measurement and labelling, repeated for the
							// target point.
							mPlayerGetOnDeskData.mDeskSideLengthRight					= DeskSideLength( mTargetPos, Vector3.right		);
		mPlayerGetOnDeskData.mDeskLength.x					+= mPlayerGetOnDeskData.mDeskSideLengthRight;
		mPlayerGetOnDeskData.mDeskLength.z	= mPlayerGetOnDeskData.mDeskSideLengthTop		= DeskSideLength( mTargetPos, Vector3.forward		);
							mPlayerGetOnDeskData.mDeskSideLengthBottom					= DeskSideLength( mTargetPos, Vector3.back		);
		mPlayerGetOnDeskData.mDeskLength.z					+= mPlayerGetOnDeskData.mDeskSideLengthBottom;
		if ( Mathf.Abs( _dir.x ) > Mathf.Abs( _dir.z ) )
		{
			// 消しゴム文字板Z軸
			if ( _dir.x >= 0.0f )
			{
				// 消しゴム文字板+X方向
				if ( mPlayerGetOnDeskData.mDeskSideLengthBottom > mPlayerGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+Z方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.LEFT;
				}
				else
				{
					// 消しゴム文字板-Z方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.RIGHT;
				}

				if ( mPlayerGetOnDeskData.mDeskSideLengthRight > mPlayerGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.BOTTOM;
				}
				else
				{
					// 消しゴム文字板-X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.TOP;
				}
			}
			else
			{
				// 消しゴム文字板-X方向
				if ( mPlayerGetOnDeskData.mDeskSideLengthBottom > mPlayerGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+Z方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.RIGHT;
				}
				else
				{
					// 消しゴム文字板-Z方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.LEFT;
				}

				if ( mPlayerGetOnDeskData.mDeskSideLengthRight > mPlayerGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.TOP;
				}
				else
				{
					// 消しゴム文字板-X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.BOTTOM;
				}
			}
		}
		else
		{
			// 消しゴム文字板Z軸
			if ( _dir.z >= 0.0f )
			{
				// 消しゴム文字板+Z方向
				if ( mPlayerGetOnDeskData.mDeskSideLengthBottom > mPlayerGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+X方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.TOP;
				}
				else
				{
					// 消しゴム文字板-X方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.BOTTOM;
				}

				if ( mPlayerGetOnDeskData.mDeskSideLengthRight > mPlayerGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.LEFT;
				}
				else
				{
					// 消しゴム文字板-X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.RIGHT;
				}
			}
			else
			{
				// 消しゴム文字板-Z方向
				if ( mPlayerGetOnDeskData.mDeskSideLengthBottom > mPlayerGetOnDeskData.mDeskSideLengthTop )
				{
					// 消しゴム文字板+Z方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.BOTTOM;
				}
				else
				{
					// 消しゴム文字板-Z方向
					mPlayerPositionType = PLAYER_POSITION_TYPE.TOP;
				}

				if ( mPlayerGetOnDeskData.mDeskSideLengthRight > mPlayerGetOnDeskData.mDeskSideLengthLeft )
				{
					// 消しゴム文字板+X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.RIGHT;
				}
				else
				{
					// 消しゴム文字板-X方向
					mPlayerPositionType |= PLAYER_POSITION_TYPE.LEFT;
				}
			}
		}
	}

	/// <summary>
	/// With _andCheck every bit of _flg must be set, otherwise any bit is enough. Every call in
	/// this class passes a single flag, so both modes agree.
	/// </summary>
	private bool CheckEnemyPosition( ENEMY_POSITION_TYPE _check, ENEMY_POSITION_TYPE _flg, bool _andCheck = false )
	{
		if ( _andCheck )	{ return ( _check & _flg ) == _flg;		}
		else				{ return ( _check & _flg ) != 0;		}
	}
	private bool CheckPlayerPosition( PLAYER_POSITION_TYPE _check, PLAYER_POSITION_TYPE _flg, bool _andCheck = false )
	{
		if ( _andCheck )	{ return ( _check & _flg ) == _flg;		}
		else				{ return ( _check & _flg ) != 0;		}
	}

	private bool CheckEnemyNearbyHole( ENEMY_NEARBY_HOLE _check, ENEMY_NEARBY_HOLE _flg, bool _andCheck = false )
	{
		if ( _andCheck )	{ return ( _check & _flg ) == _flg;		}
		else				{ return ( _check & _flg ) != 0;		}
	}
	private bool CheckPlayerNearbyHole( PLAYER_NEARBY_HOLE _check, PLAYER_NEARBY_HOLE _flg, bool _andCheck = false )
	{
		if ( _andCheck )	{ return ( _check & _flg ) == _flg;		}
		else				{ return ( _check & _flg ) != 0;		}
	}

	/// <summary>
	/// Random.Range with ints excludes the maximum, so values run from 0 to 99. 0 never passes, 100
	/// always passes, and 30 passes 30 times in 100.
	/// </summary>
	private bool CheckProbability( int _percent )
	{
		return Random.Range( 0, 100 ) < _percent;
	}

	public Vector3 GetMoveVector()
	{
		return mMoveVector;
	}
	public Vector3 GetRotVector()
	{
		return mRotPower;
	}

	/* 外部アクセス 消しゴムが溝にいるかチェック*/
	public bool CheckEraserNearbyHole( Transform _eraser )
	{
		// Probes 1.5 units away in the four world directions and returns on the first one without
		// floor.
		CalcManager.mCalcVector3.x = 0.0f;
		CalcManager.mCalcVector3.y = 0.0f;
		CalcManager.mCalcVector3.z = 1.5f;
		// 前後左右を確認して穴があるかどうかを確認
		for ( int i = 0; i < 4; i++ )
		{
			if ( !Physics.Raycast( _eraser.transform.position + CalcManager.mCalcVector3 + Vector3.up, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
			{
				return true;
			}
			CalcManager.mCalcVector3	= CalcManager.PosRotation2D( CalcManager.mCalcVector3, Vector3.zero, 90.0f, CalcManager.AXIS.Y );
		}

		return false;
	}

	public bool CheckTravelingDirObj( Transform _enemy, Transform _target )
	{
		// The eraser is deactivated so that the cast ignores it, and reactivated on both paths.
		mBackUpLayerEnemy = _enemy.gameObject.layer;
		_enemy.gameObject.SetActive( false );
		// Only a hit whose name lacks "Eraser" counts as something in the way.
		if ( CapsuleCastTravelingDirectionObject( _enemy, _target, ( _target.position - _enemy.position ).normalized, mAiCheckHit ) )
		{
			if ( mAiCheckHit.transform.name.IndexOf( "Eraser" ) < 0 )
			{
				_enemy.gameObject.layer = mBackUpLayerEnemy;
				_enemy.gameObject.SetActive( true );
				return true;
			}
		}
		_enemy.gameObject.SetActive( true );
		return false;
	}

	public bool CheckTravelingDirObj( Transform _enemy, Vector3 _targetPos )
	{
		mBackUpLayerEnemy = _enemy.gameObject.layer;
		_enemy.gameObject.SetActive( false );
		// Same test toward a point instead of a transform.
		if ( CapsuleCastTravelingDirectionObject( _enemy.transform.position, _targetPos, ( _targetPos - _enemy.position ).normalized, mAiCheckHit ) )
		{
			if ( mAiCheckHit.transform.name.IndexOf( "Eraser" ) < 0 )
			{
				_enemy.gameObject.layer = mBackUpLayerEnemy;
				_enemy.gameObject.SetActive( true );
				return true;
			}
		}
		_enemy.gameObject.SetActive( true );
		return false;
	}

	public bool CheckEffectiveRange( Transform _enemy, Transform _player )
	{
		// Within 2 units counts as in range.
		return Vector3.Distance( _enemy.position, _player.position ) <= EFFECTIVE_RANGE;
	}

	public bool CheckEffectiveRangeOut( Transform _enemy, Transform _player )
	{
		// Out of range starts at 3 units, so between 2 and 3 both range checks return false.
		return Vector3.Distance( _enemy.position, _player.position ) >= EFFECTIVE_RANGE * 1.5f;
	}

	public bool CheckEraserAir( Transform _enemy )
	{
		//下に文字板があるか
		if ( Physics.Raycast( _enemy.transform.position, Vector3.down, out mAiCheckHit, DOWN_CHECK ) )
		{
			//消しゴムが他のオブジェクトに乗ってる
			return false;
		}
		return true;
	}



	private void SetMovePower( float _power )
	{
		// Example with MIN_SPEED 4.25 and MAX_SPEED 12.5: an input of 2 gives 10.25, and an input
		// of 3 gives 13.25, which is clamped to 12.5.
		mMovePower = MIN_SPEED + _power * SPEED_ADJUST;
		if ( mMovePower > MAX_SPEED )
		{
			mMovePower = MAX_SPEED;
		}
	}

	private void SetMovePower( ref float _originPower, float _power )
	{
		// Same formula, but the result goes to the caller's variable instead of mMovePower.
		_originPower = MIN_SPEED + _power * SPEED_ADJUST;
		if ( _originPower > MAX_SPEED )
		{
			_originPower = MAX_SPEED;
		}
	}

	private void SetMovePowerMag( float _mag )
	{
		// Caps only from above, so a factor below 1 can drop the power under MIN_SPEED. For
		// example, 12.5 * 0.75 = 9.375.
		mMovePower *= _mag;
		if ( mMovePower > MAX_SPEED )
		{
			mMovePower = MAX_SPEED;
		}
	}

	private void SetMovePowerMag( ref float _originPower, float _mag )
	{
		_originPower = _originPower * _mag;
		if ( _originPower > MAX_SPEED )
		{
			_originPower = MAX_SPEED;
		}
	}

	public bool IsShotFlg()
	{
		return mShotFlg;
	}

	public float GetMassCorrection( int _aiType )
	{
		// The index must be 0 to 6. AI_TYPE.MAX or any larger value is outside the table and
		// throws IndexOutOfRangeException.
		return mAiParameter[ _aiType ].mMassCorrection;
	}

	public float GetCheckPercision()
	{
		return CHECK_PRECISION;
	}

	private void AddGizmoPos( Vector3 _pos, Color _color, GIZMO_TYPE _type )
	{
	}
	
	private void AddGizmoPos( Vector3 _pos, Vector3 _pos2 )
	{
	}
	
	private void OnDrawGizmos()
	{
	}

}
