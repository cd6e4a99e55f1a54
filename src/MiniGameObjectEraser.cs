/*
 * Runs one player's eraser piece as a state machine built on the base class's SetState. The piece
 * appears, waits for its turn, is watched until its rigidbody stops, and can drop or die, with
 * particles and sounds for hits, goals and movement. Init must run first: it captures the start
 * pose and creates the death and trail effects that later states and collisions use. The
 * PlayerPrefs flags CONTINUE_FLG and SINGLE_MODE_FLG decide whether a saved pose and state are
 * restored or the eraser is reset to its start point. Turn and move state are shared with the
 * MiniGamePlayerManager singleton.
 */
using Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameObjectEraser : StateBaseClass
{

    /// <summary>
    /// StateStopCheck treats the eraser as stopped at or below this speed, and StateStop goes back
    /// to checking above it. It has no initializer and nothing here assigns it, so it holds the
    /// float default 0.
    /// </summary>
    float STOP_SPEED;
	float STOP_POS_Y = 3.0f;

	/// <summary>
	/// STATE_DROP and Death copy this into the base class's mIntervalTime.
	/// </summary>
	float DROP_INTERVAL = 2.0f;
    /// <summary>
    /// StateApper compares mStateTime against this many seconds before leaving the appear step;
    /// being static, one value is shared by every eraser.
    /// </summary>
    public static float APPER_TIME = 0.3f;
    float STANDBY_DERAY = 1.0f;

	/// <summary>
	/// IsMidstDrop compares the absolute vertical speed against this threshold.
	/// </summary>
	float MIDST_DROP_NUM = 1.0f;

	/// <summary>
	/// Start pose captured in Init; ResetPuck restores it offline, while online it uses
	/// mEraserCreateAnchor instead.
	/// </summary>
	private Vector3 mDefPos;
	private Quaternion mDefRot;

	/// <summary>
	/// Played at the first contact point of non-Field collisions; Init reparents it under the
	/// player manager, so it stays where it was placed instead of following the eraser.
	/// </summary>
	public ParticleSystem mCrashWaveEffect;
	/// <summary>
	/// Created from Resources in Init and played at the eraser on a goal trigger or on Death.
	/// </summary>
	private ParticleSystem mDeathEffect;
	public ParticleSystem mApperEffect;
	/// <summary>
	/// Trail effect that stays a child of the eraser; StateStopCheck scales its emission with speed
	/// and stops it once the eraser stops.
	/// </summary>
	private ParticleSystem mAfterEffect;
	/// <summary>
	/// Shown while waiting for a turn and tinted with the player color when the eraser appears.
	/// </summary>
	public ParticleSystem mTurnEffect;
    /// <summary>
    /// Optional: STATE_APPER checks it for null before recoloring, playing or stopping it.
    /// </summary>
    public ParticleSystem mBossEffect;

    [SerializeField]
    private GameObject selectOnlineRewardEffect;

    /// <summary>
    /// Spawn pose for online resets, set through SetEraserCreateAnchor; it must be assigned before
    /// an online ResetPuck or StateApper reset reaches it.
    /// </summary>
    private Transform mEraserCreateAnchor;
        
    private Vector3 mDefScale;

    /// <summary>
    /// The three change-color material arrays are indexed by the player number, by the turn number
    /// given to ChangeEraserColor(int), or by the NORMAL color type. Each needs more entries than
    /// the largest index used, or assignment throws IndexOutOfRangeException.
    /// </summary>
    [Label("１マテリアル")] public Material[] mChangeColorMaterial1;

    [Label("１マテリアル")] public Material[] mChangeColorMaterial2;

    [Label("１マテリアル")] public Material[] mChangeColorMaterial3;

    /// <summary>
    /// Each object array takes its materials from the same-numbered material array; the empty
    /// defaults make the matching loops do nothing.
    /// </summary>
    [Label("１オブジェ")]
    public GameObject[] mChangeColorObject1 = new GameObject[0] { };

    [Label("２オブジェ")]
    public GameObject[] mChangeColorObject2 = new GameObject[0] { };

    [Label("３オブジェ")]
    public GameObject[] mChangeColorObject3 = new GameObject[0] { };

    /// <summary>
    /// Set by SetPlayerNo; it picks materials and effect colors and is appended to the PlayerPrefs
    /// keys of saved state.
    /// </summary>
    private int mPlayerNo;

    /// <summary>
    /// While false, the next ResetPuck only plays the appear effect and sets the flag; once true,
    /// ResetPuck moves the eraser back to its spawn pose.
    /// </summary>
    private bool mEraserResetFlg; 
    private bool mDeathFlg;
	private bool mStopFlg;
	private bool mChangeTurnFlg;

    //----- 色違いマテリアル -----
    [Label("１色違いマテリアル")] public Material[] mDifferentColorMaterial1;

    /// <summary>
    /// The six different-color material arrays are indexed by ERASER_COLOR_TYPE, so each must hold
    /// an entry for every color type that can be passed in.
    /// </summary>
    [Label("２色違いマテリアル")] public Material[] mDifferentColorMaterial2;

    [Label("３色違いマテリアル")] public Material[] mDifferentColorMaterial3;

    [Label("４色違いマテリアル")] public Material[] mDifferentColorMaterial4;

    [Label("５色違いマテリアル")] public Material[] mDifferentColorMaterial5;

    [Label("６色違いマテリアル")] public Material[] mDifferentColorMaterial6;

    //----- 色違いオブジェ -----
    [Label("１色違いオブジェ")]
    public GameObject[] mDifferentColorObj1 = new GameObject[0] { };

    [Label("２色違いオブジェ２")]
    public GameObject[] mDifferentColorObj2 = new GameObject[0] { };

    [Label("３色違いオブジェ３")]
    public GameObject[] mDifferentColorObj3 = new GameObject[0] { };

    [Label("４色違いオブジェ")]
    public GameObject[] mDifferentColorObj4 = new GameObject[0] { };

    [Label("５色違いオブジェ")]
    public GameObject[] mDifferentColorObj5 = new GameObject[0] { };

    [Label("６色違いオブジェ")]
    public GameObject[] mDifferentColorObj6 = new GameObject[0] { };


    /// <summary>
    /// One color per player, filled in Init and used to tint the turn and death effects.
    /// </summary>
    private Color[] mPlayerColor = new Color[(int)Define.PLAYER.NUM];

    /// <summary>
    /// Five colors that the boss effect cycles through by endless round score in STATE_APPER.
    /// </summary>
    Color[] BOSS_EFFECT_COLOR = new Color[] {   new Color(0.88f,0.18f,1f,1f),
                                                new Color(0.00f,1f,1f,1f),
                                                new Color(0.00f,1f,0.21f,1f),
                                                new Color(1f,0.92f,0.00f,1f),
                                                new Color(1f,0.38f,0.16f,1f)};

    /// <summary>
    /// Returns before touching anything when the player manager is missing, which leaves the death
    /// and trail effects unset for the states and collisions that use them.
    /// </summary>
    public override void Init()
    {
        if(SingletonCustom<MiniGamePlayerManager>.Instance == null) return;

        mDefPos = transform.position;
        mDefRot = transform.rotation;
        mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;

        //----- 前回途中終了か否か -----
        if(PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
        {
            // Any run that is not a single-mode continue starts with the flag off. If both flags
            // are nonzero but not both 1, neither branch assigns and the flag keeps its previous
            // value.
            mEraserResetFlg = false;
        }
        else
        {
            if(PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
            {
                // Continuing a saved single-mode game starts with the flag already set.
                mEraserResetFlg = true;
            }
        }

        // Reparenting keeps the world position, so the effect stops following the eraser;
        // DestroyEffect removes it explicitly.
        mCrashWaveEffect.transform.parent = SingletonCustom<MiniGamePlayerManager>.Instance.transform;

		// Parenting to the eraser and zeroing the local position puts the new effect on the
		// eraser. The reparent that follows keeps that world position while detaching it from the
		// eraser.
		mDeathEffect = (Instantiate(Resources.Load("DeathEffect")) as GameObject).GetComponent<ParticleSystem>();

		mDeathEffect.transform.parent = transform;
		mDeathEffect.transform.localPosition = Vector3.zero;

		mDeathEffect.transform.parent = SingletonCustom<MiniGamePlayerManager>.Instance.transform;
        mApperEffect.transform.parent = SingletonCustom<MiniGamePlayerManager>.Instance.transform;

        //----- 通常時の色違い用 -----
        mDefScale = this.gameObject.transform.localScale;
        
       // Clears any leftover rigidbody speed so the eraser starts at rest.
       gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

		// ONE is green, TWO red, THREE blue and FOUR yellow. The array holds Define.PLAYER.NUM
		// entries, so any further slots keep the default Color.
		mPlayerColor[(int)Define.PLAYER.ONE] = new Color(0, 255f / 255f, 0);
		mPlayerColor[(int)Define.PLAYER.TWO] = new Color(255f / 255f, 0, 0);
		mPlayerColor[(int)Define.PLAYER.THREE] = new Color(0, 33f / 255f, 255f / 255f);
		mPlayerColor[(int)Define.PLAYER.FOUR] = new Color(255f / 255f, 227f / 255f, 0);

        // Unlike the death effect, the trail stays parented to the eraser so it moves with it.
        mAfterEffect = (Instantiate(Resources.Load("AfterEffect")) as GameObject).GetComponent<ParticleSystem>();
        mAfterEffect.transform.parent = transform;
        mAfterEffect.transform.localPosition = Vector3.zero;
    }

    //----- 自分の色違い用 -----
    public void ChangeEraserColor(bool _differentColor, GameSaveData.ERASER_COLOR_TYPE _colorType = GameSaveData.ERASER_COLOR_TYPE.NORMAL, int _hardPlayerNo = 1)
    {
        //----- 色違いオブジェ -----
        if(!_differentColor)
        {
            // In the plain scheme every different-color object gets its NORMAL material and the
            // change-color objects take the entry for mPlayerNo; for example, player 2 gets index
            // 2 of each change-color array.
            for(int cnt = 0; cnt < mDifferentColorObj1.Length; cnt++)
            {
                mDifferentColorObj1[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial1[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mDifferentColorObj2.Length; cnt++)
            {
                mDifferentColorObj2[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial2[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mDifferentColorObj3.Length; cnt++)
            {
                mDifferentColorObj3[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial3[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }
            
            for(int cnt = 0; cnt < mDifferentColorObj4.Length; cnt++)
            {
                mDifferentColorObj4[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial4[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mDifferentColorObj5.Length; cnt++)
            {
                mDifferentColorObj5[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial5[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mDifferentColorObj6.Length; cnt++)
            {
                mDifferentColorObj6[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial6[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mChangeColorObject1.Length; cnt++)
            {
                mChangeColorObject1[cnt].GetComponent<Renderer>().material = mChangeColorMaterial1[mPlayerNo];
            }

            for(int cnt = 0; cnt < mChangeColorObject2.Length; cnt++)
            {
                mChangeColorObject2[cnt].GetComponent<Renderer>().material = mChangeColorMaterial2[mPlayerNo];
            }

            for(int cnt = 0; cnt < mChangeColorObject3.Length; cnt++)
            {
                mChangeColorObject3[cnt].GetComponent<Renderer>().material = mChangeColorMaterial3[mPlayerNo];
            }
        }
        else
        {
            // In the different-color scheme the roles swap: change-color objects fall back to
            // their NORMAL entry and different-color objects take the entry at the index of
            // _colorType.
            for(int cnt = 0; cnt < mChangeColorObject1.Length; cnt++)
            {
                mChangeColorObject1[cnt].GetComponent<Renderer>().material = mChangeColorMaterial1[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mChangeColorObject2.Length; cnt++)
            {
                mChangeColorObject2[cnt].GetComponent<Renderer>().material = mChangeColorMaterial2[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mChangeColorObject3.Length; cnt++)
            {
                mChangeColorObject3[cnt].GetComponent<Renderer>().material = mChangeColorMaterial3[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
            }

            for(int cnt = 0; cnt < mDifferentColorObj1.Length; cnt++)
            {
                mDifferentColorObj1[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial1[(int)_colorType];
            }

            for(int cnt = 0; cnt < mDifferentColorObj2.Length; cnt++)
            {
                mDifferentColorObj2[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial2[(int)_colorType];
            }

            for(int cnt = 0; cnt < mDifferentColorObj3.Length; cnt++)
            {
                mDifferentColorObj3[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial3[(int)_colorType];
            }

            for(int cnt = 0; cnt < mDifferentColorObj4.Length; cnt++)
            {
                mDifferentColorObj4[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial4[(int)_colorType];
            }

            for(int cnt = 0; cnt < mDifferentColorObj5.Length; cnt++)
            {
                mDifferentColorObj5[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial5[(int)_colorType];
            }

            for(int cnt = 0; cnt < mDifferentColorObj6.Length; cnt++)
            {
                mDifferentColorObj6[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial6[(int)_colorType];
            }
        }
    }

    /// <summary>
    /// Matches the plain scheme of the other overload, but the change-color index is the given turn
    /// number instead of mPlayerNo.
    /// </summary>
    public void ChangeEraserColor(int _multiSelectTurnNo)
    {
        for(int cnt = 0; cnt < mDifferentColorObj1.Length; cnt++)
        {
            mDifferentColorObj1[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial1[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
        }

        for(int cnt = 0; cnt < mDifferentColorObj2.Length; cnt++)
        {
            mDifferentColorObj2[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial2[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
        }

        for(int cnt = 0; cnt < mDifferentColorObj3.Length; cnt++)
        {
            mDifferentColorObj3[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial3[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
        }
        
        for(int cnt = 0; cnt < mDifferentColorObj4.Length; cnt++)
        {
            mDifferentColorObj4[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial4[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
        }

        for(int cnt = 0; cnt < mDifferentColorObj5.Length; cnt++)
        {
            mDifferentColorObj5[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial5[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
        }

        for(int cnt = 0; cnt < mDifferentColorObj6.Length; cnt++)
        {
            mDifferentColorObj6[cnt].GetComponent<Renderer>().material = mDifferentColorMaterial6[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
        }

        for(int cnt = 0; cnt < mChangeColorObject1.Length; cnt++)
        {
            mChangeColorObject1[cnt].GetComponent<Renderer>().material = mChangeColorMaterial1[_multiSelectTurnNo];
        }

        for(int cnt = 0; cnt < mChangeColorObject2.Length; cnt++)
        {
            mChangeColorObject2[cnt].GetComponent<Renderer>().material = mChangeColorMaterial2[_multiSelectTurnNo];
        }

        for(int cnt = 0; cnt < mChangeColorObject3.Length; cnt++)
        {
            mChangeColorObject3[cnt].GetComponent<Renderer>().material = mChangeColorMaterial3[_multiSelectTurnNo];
        }
    }

    /// <summary>
    /// Picks this eraser's materials and boss effect, then enters the appearing state. When
    /// continuing a saved single-mode game, it also restores the saved pose and motion. Later
    /// material calls overwrite earlier ones, so the last matching rule wins.
    /// </summary>
    public void STATE_APPER(float _waitTime = 0.0f)
	{
        //----- 通常マテリアルに戻す -----
        ChangeEraserColor(true);
        // After both calls every object has the plain player-number scheme, because this second
        // call rewrites every renderer the first one set.
        ChangeEraserColor(false);

        //----- 使用する色変更 -----
        if(mPlayerNo == 0 && PuckStatusManager.GetUseEraserColor() >= 1.0f)
        {
            // Player 0 switches to the COLOR1 scheme when the stored eraser color value is at
            // least 1.
            ChangeEraserColor(true, GameSaveData.ERASER_COLOR_TYPE.COLOR1);
        }

        //----- 使用する色違い変更，ボスエフェクト -----
        if(PlayerPrefs.GetInt("DEFINE_BATTLE", (int)Define.BATTLE.CPU) == (int)Define.BATTLE.PLAYER)
        {
            // In player-versus-player battles, players ONE and TWO take their colors from
            // GetOnlineUseEraserColor, overriding the choice above; other player numbers keep it.
            if(mPlayerNo == (int)Define.PLAYER.ONE)
                ChangeEraserColor(true, (GameSaveData.ERASER_COLOR_TYPE)PuckStatusManager.GetOnlineUseEraserColor(true));
            else if(mPlayerNo == (int)Define.PLAYER.TWO)
                ChangeEraserColor(true, (GameSaveData.ERASER_COLOR_TYPE)PuckStatusManager.GetOnlineUseEraserColor(false));
        }

        if(mBossEffect != null)
        {
            // The boss effect runs only in offline endless mode; in every other mode it is
            // stopped.
            if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == (int)Define.SINGLE_MODE.ENDLESS && !Scene_MiniGame.IsOnlineBattle()) {
                int _roundScore = 0;

                // The score source depends on round-1 mode; both branches repeat the endless check
                // that is already true here, so one of them always runs.
                if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == (int)Define.SINGLE_MODE.ENDLESS && !GameSaveData.IsRound1Mode()) {
                    _roundScore = GameSaveData.LoadEndlessNowData();
                }
                else if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == (int)Define.SINGLE_MODE.ENDLESS && GameSaveData.IsRound1Mode()) {
                    _roundScore = GameSaveData.GetRound1NowScore();
                }

                // The color advances every 55 points and wraps after five. Score 120 gives 120 /
                // 55 = 2 and 2 % 5 = 2, the third color; score 300 gives 5 % 5 = 0, back to the
                // first.
                int _colorNo = _roundScore / 55 % BOSS_EFFECT_COLOR.Length;
                mBossEffect.transform.Find("Aura_1").gameObject.GetComponent<ParticleSystem>().startColor = BOSS_EFFECT_COLOR[_colorNo];
                mBossEffect.transform.Find("par1").gameObject.GetComponent<ParticleSystem>().startColor = BOSS_EFFECT_COLOR[_colorNo];

                // Player TWO shows the effect when score + 1 is a multiple of 5, e.g. scores 4, 9
                // and 14. On other scores player TWO's effect is left as it was, while every other
                // player's is stopped.
                if (mPlayerNo == (int)Define.PLAYER.TWO && (_roundScore + 1) % 5 == 0) {
                    if (!mBossEffect.isPlaying) mBossEffect.Play();
                } else if(mPlayerNo != (int)Define.PLAYER.TWO) {
                    if (mBossEffect.isPlaying) mBossEffect.Stop();
                }
            }
            else
            {
                if(mBossEffect.isPlaying) mBossEffect.Stop();
            }

            //----- オンライン対戦ならボスエフェクトなし -----
            if(Scene_MiniGame.IsOnlineBattle()) { if(mBossEffect.isPlaying) mBossEffect.Stop(); }
        }

        // _waitTime is stored in the base class's mIntervalTime. The flags are cleared so IsDeath
        // and IsChangeTurn report false again for the new appearance.
        SetState(StateApperInit, StateApper);
		mIntervalTime = _waitTime;
		mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;

        //----- 前回途中終了ならリスタート位置に戻す -----
        if(PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // Saved keys end with the player number, e.g. SAVE_ERASER_POSITION1 for player 1, so
            // each eraser restores its own data.
            transform.localPosition = PlayerPrefsCustom.GetVector3("SAVE_ERASER_POSITION" + mPlayerNo);
            transform.localEulerAngles = PlayerPrefsCustom.GetVector3("SAVE_ERASER_ROTATION" + mPlayerNo);
            GetComponent<Rigidbody>().velocity = PlayerPrefsCustom.GetVector3("SAVE_ERASER_VELOCITY" + mPlayerNo); 
            // The cap is raised before the angular velocity is assigned, because a Rigidbody
            // clamps angular velocity to maxAngularVelocity and would cut a saved spin faster than
            // the default.
            GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
            GetComponent<Rigidbody>().angularVelocity = PlayerPrefsCustom.GetVector3("SAVE_ERASER_ANGULARVELOCITY" + mPlayerNo);
        }
    }
	
	private void StateApperInit()
	{
        // Freezing X and Z position and Y rotation lets the eraser only move vertically and tip
        // while it appears; the next line adds to these constraints with |= rather than replacing
        // them.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationY;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_APPER);

		// Needs the death effect created in Init and a player number below Define.PLAYER.NUM.
		mTurnEffect.startColor = mPlayerColor[mPlayerNo];
		mDeathEffect.startColor = mPlayerColor[mPlayerNo];
	}

	private void StateApper()
	{
        // On a fresh start, the eraser hands over after APPER_TIME, or at once online when it was
        // already placed. It goes to standby on its own turn and to stop check otherwise.
        if(PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
        {
            if(mStateTime > APPER_TIME || (Scene_MiniGame.IsOnlineBattle() && mEraserResetFlg))
            {
                if(SingletonCustom<MiniGamePlayerManager>.Instance.GetNowTurn() == mPlayerNo)
                {
                    SetState(StateStandbyInit, StateStandby);
                }
                else
                {
                    SetState(StateStopCheck, true);
                }

                // ResetPuck runs right after the state change, each time this hand-over fires.
                ResetPuck();
            }
        }
        else if(PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // When continuing, the saved string names the state to resume and matches the state
            // method names; the appear wait is skipped. A missing or unknown name sets no state,
            // so the eraser stays in StateApper and player 0 logs it.
            switch(PlayerPrefs.GetString("SAVE_ERASER_STATE" + mPlayerNo))
            {
                case "StateStandby":
                    SetState(StateStandbyInit, StateStandby);
                    if(mPlayerNo == 0) {Debug.Log("Continue : StateStandby");}
                break;
                case "StateStopCheck":
                    SetState(StateStopCheck, true);
                    if(mPlayerNo == 0) {Debug.Log("Continue : StateStopCheck");}
                break;
                case "StateStop":
                    SetState(StateStopInit, StateStop);
                    if(mPlayerNo == 0) {Debug.Log("Continue : StateStop");}
                break;
                case "StateDeath":
                    SetState(StateDeathInit, StateDeath);
                    if(mPlayerNo == 0) {Debug.Log("Continue : StateDeath");}
                break;
                case "StateChangeTurn":
                    SetState(StateChangeTurnInit, StateChangeTurn);
                    if(mPlayerNo == 0) {Debug.Log("Continue : StateChangeTurn");}
                break;
                case "StateDrop":
                    SetState(StateDropInit, StateDrop);
                    if(mPlayerNo == 0) {Debug.Log("Continue : StateDrop");}
                break;
                default:
                    if(mPlayerNo == 0) {Debug.Log("Continue : stateがないよ！！");}
                break;
            }
        }
	}

	public bool IsApper()
	{
		return IsState(StateApper);
	}

	/// <summary>
	/// Enters standby directly, skipping the appear step and its material and position handling.
	/// </summary>
	public void STATE_STANDBY(float _waitTime = 0.0f)
	{
        SetState(StateStandbyInit, StateStandby);
		mIntervalTime = _waitTime;
		mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;
    }

	/// <summary>
	/// Shows this player's turn icon on entering standby.
	/// </summary>
	private void StateStandbyInit()
	{
        SingletonCustom<MiniGameScreenManager>.Instance.ShowTurnIcon(mPlayerNo);
    }

	private void StateStandby()
	{
		// Once the game has ended, the turn effect is no longer started.
		if(SingletonCustom<MiniGamePlayerManager>.Instance.GetGameEndFlg()) return;

        // In endless mode only player 0 gets the turn effect; in other modes every eraser in
        // standby does. SetActive comes first because StateStopCheck deactivates the object for
        // player ONE.
        if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == (int)Define.SINGLE_MODE.ENDLESS)
        {
            if(mPlayerNo == 0)
            {
                if(!mTurnEffect.isPlaying)
                {
                    mTurnEffect.gameObject.SetActive(true);
                    mTurnEffect.Play();
                }
            }
        }
        else
        {
            if(!mTurnEffect.isPlaying)
            {
                mTurnEffect.gameObject.SetActive(true);
                mTurnEffect.Play();
            }
        }
    }

	public bool IsStandby()
	{
		return IsState(StateStandby);
	}

	public void STATE_STOP_CHECK()
	{
		SetState(StateStopCheck, true);
	}

	private void StateStopCheck()
	{
        // Speed is the distance from the zero vector to the velocity. At or below STOP_SPEED the
        // trail stops, and the eraser moves to StateStop unless it is already in StateDrop.
        if(CalcManager.Length(CalcManager.mVector3Zero, gameObject.GetComponent<Rigidbody>().velocity) <= STOP_SPEED)
        {
            mAfterEffect.Stop();

            if(!IsDrop())
            {
                SetState(StateStopInit, StateStop);
            }
        }
        else
        {
            if(!mAfterEffect.isPlaying)
            {
                mAfterEffect.Play();
                mAfterEffect.loop = true;
            }

            // Emission follows speed at two particles per unit; a speed of 5 gives a rate of 10.
            mAfterEffect.emissionRate = CalcManager.Length(CalcManager.mVector3Zero, gameObject.GetComponent<Rigidbody>().velocity) * 2.0f;
        }

        // Player ONE's turn effect is hidden while its eraser is moving or settling.
        if(mPlayerNo == (int)Define.PLAYER.ONE)
        {
            mTurnEffect.gameObject.SetActive(false);
        }

        // This runs after the speed check, so any SetState here is the later of the two calls. On
        // this player's turn, if the manager's move flag says the eraser has not moved, it returns
        // to standby, with a turn cut-in in NORMAL mode. On other players' turns, this eraser's
        // move flag is cleared.
        if(SingletonCustom<MiniGamePlayerManager>.Instance.GetNowTurn() == mPlayerNo)
        {
			if(!SingletonCustom<MiniGamePlayerManager>.Instance.GetEraserMoveFlg(mPlayerNo))
			{
				SetState(StateStandbyInit, StateStandby);

                if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == (int)Define.SINGLE_MODE.NORMAL)
                {
                    SingletonCustom<MiniGameScreenManager>.Instance.ShowTurnCutIn(SingletonCustom<MiniGamePlayerManager>.Instance.GetNowTurn());
                }
            }
        }
        else
        {
            SingletonCustom<MiniGamePlayerManager>.Instance.SetEraserMoveFlg(mPlayerNo, false);
        }
    }

	public bool IsStopCheck()
	{
		return IsState(StateStopCheck);
	}

	private void StateStopInit()
	{
		// mStopFlg stays set until STATE_APPER or STATE_STANDBY clears it; the manager's move flag
		// for this player is cleared on stopping.
		mStopFlg = true;
		SingletonCustom<MiniGamePlayerManager>.Instance.SetEraserMoveFlg(mPlayerNo, false);
    }

	private void StateStop()
	{
		// Speed above STOP_SPEED sends a stopped eraser back to stop check.
		if(CalcManager.Length(CalcManager.mVector3Zero, gameObject.GetComponent<Rigidbody>().velocity) > STOP_SPEED)
		{
			SetState(StateStopCheck, true);
		}
	}

	public bool IsStop()
	{
		return IsState(StateStop);
	}

	private void StateDeathInit()
	{
		// IsDeath reads this flag rather than the current state, so it stays true until
		// STATE_APPER or STATE_STANDBY clears it.
		mDeathFlg = true;
	}

	private void StateDeath()
	{
        Debug.Log("My Death");
	}

	public bool IsDeath()
	{
		return mDeathFlg;
	}

	private void StateChangeTurnInit()
	{
    }

    private void StateChangeTurn()
	{
    }

	public bool IsChangeTurn()
	{
		// Reports mChangeTurnFlg rather than whether the current state is StateChangeTurn.
		return mChangeTurnFlg;
	}

	public void STATE_CHANGE_TURN()
	{
		SetState(StateChangeTurnInit, StateChangeTurn);
	}

	private void StateDropInit()
	{
		// Entering the drop state clears the manager's move flag for this player, as stopping
		// does.
		SingletonCustom<MiniGamePlayerManager>.Instance.SetEraserMoveFlg(mPlayerNo, false);
    }

	private void StateDrop()
	{
    }

	public bool IsDrop()
	{
		return IsState(StateDrop);
	}

	public void STATE_DROP()
	{
		// mIntervalTime is set to DROP_INTERVAL, 2 seconds, before switching to StateDrop.
		mIntervalTime = DROP_INTERVAL;
		SetState(StateDropInit, StateDrop);
    }

	private void ResetPuck()
	{
        // Only a fresh start resets; while continuing a saved single-mode game, the eraser is not
        // moved.
        if(PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
        {
            // Later resets put the eraser at the online anchor or at the start pose captured in
            // Init.
            if(mEraserResetFlg)
            {
                if(Scene_MiniGame.IsOnlineBattle())
                {
                    transform.position = mEraserCreateAnchor.position;
                }
                else
                {
                    transform.position = mDefPos;
                }

                //----- 二人プレイならステージ中央にしない -----
                if(SingletonCustom<MiniGamePlayerManager>.Instance.GetPlayerNum() == 2 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
                {
                    // Picks a random local X from -1 to 1; for example, 0.4 shifts the eraser 0.4
                    // units along X while keeping its Y and Z.
                    transform.localPosition = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), transform.localPosition.y, transform.localPosition.z);

                    // Player TWO in endless mode goes back to the default world position instead.
                    if (mPlayerNo == (int)Define.PLAYER.TWO && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == (int)Define.SINGLE_MODE.ENDLESS)
                    {
                        transform.position = mDefPos;
                    }
                }

                if(Scene_MiniGame.IsOnlineBattle())
                {
                    transform.rotation = mEraserCreateAnchor.rotation;
                }
                else
                {
                    transform.rotation = mDefRot;
                }

                // The velocities are zeroed after the cap is restored, so the eraser starts its
                // turn at rest.
                gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
                gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

                // The appear effect plays 0.35 seconds later, at wherever the eraser is then.
                StartCoroutine(PlayApperEffect(0.35f));
            }
            else
            {
                // The first reset only sets the flag and plays the effect almost at once, leaving
                // the eraser where it is.
                mEraserResetFlg = true;
                StartCoroutine(PlayApperEffect(0.02f));
            }
        }
    }
	
    /// <summary>
    /// The effect is placed after the wait, so it follows any movement during the delay; since it
    /// is not a child of the eraser, it must be placed each time.
    /// </summary>
    public IEnumerator PlayApperEffect(float _waitTime = 0.0f)
    {
        yield return new WaitForSeconds(_waitTime);

        mApperEffect.transform.position = this.transform.position;
        mApperEffect.Play();
    }
    
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "GoalCheck")
        {
			// Goal hits count only in stop check, stop or standby, so an eraser that is already
			// dropping, appearing or dead does not replay the effect or sound.
			if(IsStopCheck() || IsStop() || IsStandby())
			{
				mAfterEffect.Stop();

				// The state is set directly rather than through STATE_DROP, so mIntervalTime is
				// left unchanged here.
				SetState(StateDropInit, StateDrop);

				mDeathEffect.transform.position = transform.position;
				// The effect sits 3 units below the eraser, and the -90 degree X rotation turns
				// its local +Z toward world up.
				mDeathEffect.transform.SetPositionY(mDeathEffect.transform.position.y - 3.0f);
				mDeathEffect.transform.rotation = Quaternion.Euler(new Vector3(-90.0f, 0, 0));
				mDeathEffect.Play();

                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
            }
		}
	}

	void OnCollisionEnter(Collision col)
	{
        // Contacts with Field objects play nothing.
        if(col.gameObject.tag == "Field")
        {
            return;
        }

        // While a crash wave is still playing, further hits give neither effect nor sound;
        // otherwise the new wave is placed at the first contact point.
        if(!mCrashWaveEffect.isPlaying)
        {
			mCrashWaveEffect.transform.position = col.contacts[0].point;
			mCrashWaveEffect.Play();

			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_HIT);
        }
	}

    void OnCollisionExit(Collision col)
    {
        if(col.gameObject.tag == "Field")
        {
            return;
        }
    }

	public void Death()
	{
		//----- 予定地に移動 -----
		mDeathEffect.transform.position = transform.position;
		// Unlike the goal trigger, the effect plays at the eraser's own position and keeps
		// whatever rotation it last had. Death changes no state; it plays the effect and sound,
		// stops the trail and sets mIntervalTime.
		mDeathEffect.Play();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
        mAfterEffect.Stop();

		mIntervalTime = DROP_INTERVAL;
	}

	public StateMethod GetStateMethod()
	{
		return GetState();
	}

	/// <summary>
	/// Call this before STATE_APPER, because the player number indexes materials, colors and saved
	/// keys.
	/// </summary>
	public void SetPlayerNo(int _no)
	{
		mPlayerNo = _no;
	}

    public void DestroyEffect()
    {
        // These three were reparented away from the eraser in Init, so they are destroyed
        // explicitly; the trail is still its child and is not included.
        Destroy(mCrashWaveEffect.gameObject);
        Destroy(mDeathEffect.gameObject);
        Destroy(mApperEffect.gameObject);
    }

    public void SetEraserCreateAnchor(Transform _anchor)
    {
        mEraserCreateAnchor = _anchor;
    }

    public void ShowOnlineRewardEffect(bool _flg = true)
    {
        // A missing reward effect is ignored.
        if (selectOnlineRewardEffect != null)
        {
            selectOnlineRewardEffect.SetActive(_flg);
        }
    }

    public GameObject GetOnlineRewardEffect()
    {
        return selectOnlineRewardEffect;
    }

    public bool IsMidstDrop()
    {
        // True when the vertical speed is at least MIDST_DROP_NUM in either direction: -1.5 gives
        // true, 0.5 gives false.
        return Mathf.Abs(GetComponent<Rigidbody>().velocity.y) >= MIDST_DROP_NUM;
    }

    public int GetPlayerNo()
    {
        return mPlayerNo;
    }
}
