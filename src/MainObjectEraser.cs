/*
 * Runs one player's networked game piece through a state machine inherited from
 * StateBaseClassPhoton, with appear, standby, stop-check, stop, drop, death and change-turn
 * states. Init caches the Photon view and rigidbody, records the default pose and spawns the death
 * and trail particles. On clients other than the master it makes the body kinematic, so only the
 * master simulates physics. STATE_APPER recolours materials and enters appear, which leads to
 * standby for the turn owner and stop-check for others; a resumed single-mode game instead jumps
 * to a state name saved in PlayerPrefs. Stop-check and drop report to MainEraserManager through
 * its move flag, goal triggers send the piece to drop, and the master broadcasts collision effects
 * by RPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "接件"の処理",弾く"の処理をする.
/// </summary>
public class MainObjectEraser : StateBaseClassPhoton
{
    /// <summary>
    /// Player index of this piece. It is compared with the local player number and the manager's
    /// current turn, and is overwritten by SetPlayerNum and by Photon serialization on receiving
    /// clients.
    /// </summary>
    [SerializeField]
    private int playerNum;

    /// <summary>ステータス型を定義</summary>
    public static float APPER_TIME = 0.3f; // 登場
	/// <summary>
	/// Speed threshold. StateStopCheck treats a speed at or below it as stopped, and StateStop
	/// returns to stop-check when the speed rises above it.
	/// </summary>
	private float STOP_SPEED; // 停止


	// 変数型
	private Vector3			mDefPos;
	private Quaternion		mDefRot;
	/// <summary>
	/// Impact particle. Init reparents it under MainEraserManager, so it stays where a hit happened
	/// instead of following the piece.
	/// </summary>
	public ParticleSystem	mCrashWaveEffect;
	/// <summary>
	/// Loaded from the DeathEffect resource in Init and reparented to the manager, so each play
	/// uses the world position set just before it.
	/// </summary>
	private ParticleSystem	mDeathEffect;
	/// <summary>
	/// Every entry is switched together by ShowTrailEffect, so each element must be assigned.
	/// </summary>
	public GameObject[]		mTrailEffect;
	
	/// <summary>
	/// Set by the death state's init and returned by IsDeath. It stays true after the state changes
	/// until STATE_APPER or STATE_STANDBY clears it.
	/// </summary>
	private bool	mDeathFlg;
	private bool	mStopFlg;
	/// <summary>
	/// Returned by IsChangeTurn; cleared whenever the piece enters appear or standby through their
	/// public entry methods.
	/// </summary>
	private bool	mChangeTurnFlg;

	/// <summary>
	/// Appear particle, reparented to the manager in Init and moved to the piece's current position
	/// each time PlayApperEffect fires.
	/// </summary>
	public ParticleSystem mApperEffect;

	// 停止時必ず指定
	private float STOP_POS_Y = 3.00f;

	/// <summary>
	/// Written into the base class's mIntervalTime by STATE_DROP and Death.
	/// </summary>
	private float	DROP_INTERVAL = 2.00f;
	private float	STANDBY_DERAY = 1.00f;

	// 落下時必ず指定(ログ表示の時間調整)
	private float	MIDST_DROP_NUM = 1.0f;

	/// <summary>
	/// Trail particle spawned from the AfterEffect resource and kept as a child of the piece.
	/// StateStopCheck plays it while the piece moves and scales its emission with speed.
	/// </summary>
	private ParticleSystem mAfterEffect;
    /// <summary>
    /// Turn particle. It is tinted in StateApperInit, played during standby and hidden on every
    /// stop-check update.
    /// </summary>
    public ParticleSystem mTurnEffect;
    public ParticleSystem mBossEffect;

    /// <summary>
    /// Optional object; ShowOnlineRewardEffect toggles it only when it is assigned.
    /// </summary>
    [SerializeField]
    private GameObject selectOnlineRewardEffect;

    /// <summary>
    /// Spawn transform set by SetEraserCreateAnchor. In online battles ResetPuck uses its position
    /// and rotation instead of mDefPos and mDefRot.
    /// </summary>
    private Transform mEraserCreateAnchor;

	//通常
	private Vector3 mDefScale;

	// 通常プレイヤーの場合自動で色を決めるかどうか
	[SerializeField] private bool autoColorChange = true;

	/// <summary>
	/// Normal-colour groups: every object in an objects array gets one element of its paired
	/// material array. The element is 0 or 1 by owner in the bool overload, and the turn number in
	/// the int overload.
	/// </summary>
	[Label("１マテリアル")] public Material[] mChangeColorMaterial1;
	[Label("１オブジェ")] public GameObject[] mChangeColorObject1 = new GameObject[0];
	[Label("１マテリアル")] public Material[] mChangeColorMaterial2;
	[Label("２オブジェ")] public GameObject[] mChangeColorObject2 = new GameObject[0];
	[Label("１マテリアル")] public Material[] mChangeColorMaterial3;
	[Label("３オブジェ")] public GameObject[] mChangeColorObject3 = new GameObject[0];
	/// <summary>
	/// Four tints. StateApperInit uses the PLAYER1 entry for the local player's piece and the
	/// PLAYER2 entry for every other piece.
	/// </summary>
	private Color[] mPlayerColor = new Color[4];

	/// <summary>
	/// Equals playerNum after SetPlayerNum or serialization, but SetPlayerNo changes it alone. It
	/// keys the saved-state PlayerPrefs entry, the manager's move flags and the single-mode checks.
	/// </summary>
	private int mPlayerNo;
	/// <summary>
	/// While false, the next ResetPuck only sets it true and plays the appear effect without moving
	/// the piece.
	/// </summary>
	private bool mEraserResetFlg;

	//色違い
	[Label("１色違いマテリアル")] public Material[] mDifferentColorMaterial1;
	/// <summary>
	/// Variant groups: each objects array receives the material at the colour type's integer value
	/// from its paired array, so each material array needs more entries than the largest colour
	/// type passed in.
	/// </summary>
	[Label("１色違いオブジェ")] public GameObject[] mDifferentColorObj1 = new GameObject[0];
	[Label("２色違いマテリアル")] public Material[] mDifferentColorMaterial2;
	[Label("２色違いオブジェ２")] public GameObject[] mDifferentColorObj2 = new GameObject[0];
	[Label("３色違いマテリアル")] public Material[] mDifferentColorMaterial3;
	[Label("３色違いオブジェ３")] public GameObject[] mDifferentColorObj3 = new GameObject[0];
	[Label("４色違いマテリアル")] public Material[] mDifferentColorMaterial4;
	[Label("４色違いオブジェ")] public GameObject[] mDifferentColorObj4 = new GameObject[0];
	[Label("５色違いマテリアル")] public Material[] mDifferentColorMaterial5;
	[Label("５色違いオブジェ")] public GameObject[] mDifferentColorObj5 = new GameObject[0];
	[Label("６色違いマテリアル")] public Material[] mDifferentColorMaterial6;
	[Label("６色違いオブジェ")] public GameObject[] mDifferentColorObj6 = new GameObject[0];

#region PHOTON
	/// <summary>
	/// Cached in Init. The owner feeds it the rigidbody velocity every frame in Update.
	/// </summary>
	private PhotonTransformView photonTransformView;
	private Rigidbody rigid;
	/// <summary>
	/// Guards Update so velocity is pushed only after Init has cached the components.
	/// </summary>
	private bool rigidInitFlg;
	#endregion

	#region ボスエフェクト
	private Color[] BOSS_EFFECT_COLOR = new Color[] {
			new Color(225.0f / 255.0f, 45.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f),
			new Color(0.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f),
			new Color(0.0f / 255.0f, 255.0f / 255.0f, 54.0f / 255.0f, 254.0f / 255.0f),
			new Color(255.0f / 255.0f, 235.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f),
			new Color(255.0f / 255.0f, 98.0f / 255.0f, 42.0f / 255.0f, 255.0f / 255.0f)
		};
	#endregion

	public float defaultMass;

	/// <summary>
	/// 画像、スプレッドシート、音、ファイル等インスペクタで所得するオブジェクトに付与
	/// </summary>
	public override void Init()
	{
        // Without a PhotonTransformView, Init stops here with rigid null and rigidInitFlg false,
        // so Update never touches them.
        if (this.GetComponent<PhotonTransformView>() == null) { return; }

		photonTransformView = this.GetComponent<PhotonTransformView>();

		rigid = this.GetComponent<Rigidbody>();
		// Set before the manager check, so the velocity push in Update still runs when the manager
		// is missing and the rest of Init is skipped.
		rigidInitFlg = true;

        // 初期化 
        if (SingletonCustomPhoton<MainEraserManager>.Instance == null) { return; }

        // Default pose for ResetPuck outside online battles; InitDefaultPos can replace it later.
        mDefPos		= transform.position;
		mDefRot		= transform.rotation;
		mDeathFlg	= false;
		mStopFlg	= false;
		mChangeTurnFlg = false;

		// リスポーン制御用フラグ
		if( PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 ){
			// A new game or a multiplayer game starts unarmed. Both flags at 1 (a resumed
			// single-mode game) starts armed, and any other pair of values leaves the field
			// unchanged.
			mEraserResetFlg	= false;
		}else if( PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
			mEraserResetFlg	= true;
		}

        // エフェクト
        mCrashWaveEffect.transform.parent = SingletonCustomPhoton<MainEraserManager>.Instance.transform;

        // 死亡エフェクト
        mDeathEffect = (Instantiate(Resources.Load("DeathEffect")) as GameObject).GetComponent<ParticleSystem>();
		// Parenting and zeroing the local position put the effect on the piece; the next reparent
		// keeps that world position under the manager.
		mDeathEffect.transform.parent = transform;
		mDeathEffect.transform.localPosition = Vector3.zero;
		mDeathEffect.transform.parent = SingletonCustomPhoton<MainEraserManager>.Instance.transform;
		mApperEffect.transform.parent = SingletonCustomPhoton<MainEraserManager>.Instance.transform;
		mApperEffect.transform.localEulerAngles = new Vector3(-89.98f, 0, 0);

		// //通常
		mDefScale = gameObject.transform.localScale;

		// Clears any motion the body already has before the role-based physics setup below.
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = Vector3.zero;

		// Only the master client simulates; on other clients the body is kinematic and
		// gravity-free, and its pose comes through Photon.
		if (!PhotonNetwork.isMasterClient)
		{
			rigid.isKinematic = true;
			rigid.useGravity = false;
		}

		mPlayerColor[0] = new Color(0.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f);//青
		mPlayerColor[1] = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);//赤
		mPlayerColor[2] = new Color(0.0f / 255.0f, 33.0f / 255.0f, 255.0f / 255.0f);//緑
		mPlayerColor[3] = new Color(255.0f / 255.0f, 227.0f / 255.0f, 0.0f / 255.0f);//黄

		//軌跡
		mAfterEffect = (Instantiate(Resources.Load("AfterEffect")) as GameObject).GetComponent<ParticleSystem>();
		// Unlike the other effects, it stays a child, so the trail follows the piece.
		mAfterEffect.transform.parent = transform;
		mAfterEffect.transform.localPosition = Vector3.zero;
	}

	public override void Update()
	{
        base.Update ();

		// Only the owning client writes velocity into the transform view.
		if( rigidInitFlg && photonView.isMine ){
			photonTransformView.SetSynchronizedValues(rigid.velocity,0);
		}	
	}

	public Rigidbody GetRigid()
	{
		return rigid;
	}

	/// <summary>
	/// Resetのデフォルトのポジションを指定する
	/// </summary>
	public void InitDefaultPos()
	{
		// Makes the current pose the reset target used by ResetPuck outside online battles.
		mDefPos = transform.position;
		mDefRot = transform.rotation;
	}

	/// <summary>
	/// 移動エフェクトを表示するかどうか
	/// </summary>
	/// <param name="_flg"></param>
	public void ShowTrailEffect(bool _flg)
	{
		for( int i=0; i<mTrailEffect.Length; i++ ){
		    mTrailEffect[i].SetActive(_flg);
		}
	}

	/// <summary>
	/// 通常プレイヤーの場合Onlyオブジェクトの色を変える
	/// </summary>
	/// <param name="_differentColor">色違いを使用するかどうか</param>
	/// <param name="_colorType">色違いタイプ</param>
	public void ChangeEraserColor(bool _differentColor, GameSaveData.ERASER_COLOR_TYPE _colorType = GameSaveData.ERASER_COLOR_TYPE.NORMAL, int _hardPlayerNo = 1)
	{
		// With auto colouring off, every renderer keeps the material it already has.
		if (autoColorChange == false) { return; }

		// Without a variant, every variant object gets its NORMAL material. Normal-colour objects
		// take element 0 when playerNum equals the local player number and element 1 otherwise;
		// for example, local player 0 viewing piece 1 gives element 1.
		if (_differentColor == false)
		{
			//色違いを使用していない場合は通常のマテリアルを使用
			for (int i = 0; i < mDifferentColorObj1.Length; i++)
			{
				mDifferentColorObj1[i].GetComponent<Renderer>().material = mDifferentColorMaterial1[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
			}
			for (int i = 0; i < mDifferentColorObj2.Length; i++)
			{
				mDifferentColorObj2[i].GetComponent<Renderer>().material = mDifferentColorMaterial2[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
			}
			for (int i = 0; i < mDifferentColorObj3.Length; i++)
			{
				mDifferentColorObj3[i].GetComponent<Renderer>().material = mDifferentColorMaterial3[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
			}
			for (int i = 0; i < mDifferentColorObj4.Length; i++)
			{
				mDifferentColorObj4[i].GetComponent<Renderer>().material = mDifferentColorMaterial4[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
			}
			for (int i = 0; i < mDifferentColorObj5.Length; i++)
			{
				mDifferentColorObj5[i].GetComponent<Renderer>().material = mDifferentColorMaterial5[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
			}
			for (int i = 0; i < mDifferentColorObj6.Length; i++)
			{
				mDifferentColorObj6[i].GetComponent<Renderer>().material = mDifferentColorMaterial6[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
			}

			if (playerNum == (int)OnlineState.GetMyPlayerNum())
			{
				for (int i = 0; i < mChangeColorObject1.Length; i++)
				{
					mChangeColorObject1[i].GetComponent<Renderer>().material = mChangeColorMaterial1[0];
				}
				for (int i = 0; i < mChangeColorObject2.Length; i++)
				{
					mChangeColorObject2[i].GetComponent<Renderer>().material = mChangeColorMaterial2[0];
				}
				for (int i = 0; i < mChangeColorObject3.Length; i++)
				{
					mChangeColorObject3[i].GetComponent<Renderer>().material = mChangeColorMaterial3[0];
				}
			}
			else
			{
				for (int i = 0; i < mChangeColorObject1.Length; i++)
				{
					mChangeColorObject1[i].GetComponent<Renderer>().material = mChangeColorMaterial1[1];
				}
				for (int i = 0; i < mChangeColorObject2.Length; i++)
				{
					mChangeColorObject2[i].GetComponent<Renderer>().material = mChangeColorMaterial2[1];
				}
				for (int i = 0; i < mChangeColorObject3.Length; i++)
				{
					mChangeColorObject3[i].GetComponent<Renderer>().material = mChangeColorMaterial3[1];
				}
			}
		}
		else
		{
			// With a variant, normal-colour objects always take element 0 whoever owns the piece,
			// and each variant group takes the element at _colorType's integer value.
			for (int i = 0; i < mChangeColorObject1.Length; i++)
			{
				mChangeColorObject1[i].GetComponent<Renderer>().material = mChangeColorMaterial1[0];
			}
			for (int i = 0; i < mChangeColorObject2.Length; i++)
			{
				mChangeColorObject2[i].GetComponent<Renderer>().material = mChangeColorMaterial2[0];
			}
			for (int i = 0; i < mChangeColorObject3.Length; i++)
			{
				mChangeColorObject3[i].GetComponent<Renderer>().material = mChangeColorMaterial3[0];
			}
			for (int i = 0; i < mDifferentColorObj1.Length; i++)
			{
				mDifferentColorObj1[i].GetComponent<Renderer>().material = mDifferentColorMaterial1[(int)_colorType];
			}
			for (int i = 0; i < mDifferentColorObj2.Length; i++)
			{
				mDifferentColorObj2[i].GetComponent<Renderer>().material = mDifferentColorMaterial2[(int)_colorType];
			}
			for (int i = 0; i < mDifferentColorObj3.Length; i++)
			{
				mDifferentColorObj3[i].GetComponent<Renderer>().material = mDifferentColorMaterial3[(int)_colorType];
			}
			for (int i = 0; i < mDifferentColorObj4.Length; i++)
			{
				mDifferentColorObj4[i].GetComponent<Renderer>().material = mDifferentColorMaterial4[(int)_colorType];
			}
			for (int i = 0; i < mDifferentColorObj5.Length; i++)
			{
				mDifferentColorObj5[i].GetComponent<Renderer>().material = mDifferentColorMaterial5[(int)_colorType];

			}
			for (int i = 0; i < mDifferentColorObj6.Length; i++)
			{
				mDifferentColorObj6[i].GetComponent<Renderer>().material = mDifferentColorMaterial6[(int)_colorType];

			}
		}
	}
	//かまくらroom（ターン色変更）
	public void ChangeEraserColor(int _multiSelectTurnNo)
	{
		// Turn overload. It ignores autoColorChange, resets every variant group to NORMAL and uses
		// the turn number directly as the index into the three normal-colour arrays; turn 2 picks
		// element 2, so those arrays need turn+1 entries.
		for (int i = 0; i < mDifferentColorObj1.Length; i++)
		{
			mDifferentColorObj1[i].GetComponent<Renderer>().material = mDifferentColorMaterial1[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
		}
		for (int i = 0; i < mDifferentColorObj2.Length; i++)
		{
			mDifferentColorObj2[i].GetComponent<Renderer>().material = mDifferentColorMaterial2[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
		}
		for (int i = 0; i < mDifferentColorObj3.Length; i++)
		{
			mDifferentColorObj3[i].GetComponent<Renderer>().material = mDifferentColorMaterial3[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
		}

		for (int i = 0; i < mDifferentColorObj4.Length; i++)
		{
			mDifferentColorObj4[i].GetComponent<Renderer>().material = mDifferentColorMaterial4[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
		}
		for (int i = 0; i < mDifferentColorObj5.Length; i++)
		{
			mDifferentColorObj5[i].GetComponent<Renderer>().material = mDifferentColorMaterial5[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
		}
		for (int i = 0; i < mDifferentColorObj6.Length; i++)
		{
			mDifferentColorObj6[i].GetComponent<Renderer>().material = mDifferentColorMaterial6[(int)GameSaveData.ERASER_COLOR_TYPE.NORMAL];
		}

		for (int i = 0; i < mChangeColorObject1.Length; i++)
		{
			mChangeColorObject1[i].GetComponent<Renderer>().material = mChangeColorMaterial1[_multiSelectTurnNo];
		}
		for (int i = 0; i < mChangeColorObject2.Length; i++)
		{
			mChangeColorObject2[i].GetComponent<Renderer>().material = mChangeColorMaterial2[_multiSelectTurnNo];
		}
		for (int i = 0; i < mChangeColorObject3.Length; i++)
		{
			mChangeColorObject3[i].GetComponent<Renderer>().material = mChangeColorMaterial3[_multiSelectTurnNo];
		}
	}

	//登場
	public void STATE_APPER(float _waitTime = 0.00f)
	{
		// Order matters. The first call applies the variant materials, and the second resets
		// variant objects to NORMAL and picks the owner or opponent colour. Only the local player's
		// piece with a saved colour setting of 1 or more then gets COLOR1 on top.
		ChangeEraserColor(true, GameSaveData.ERASER_COLOR_TYPE.NORMAL, 1);//色違い適用
		ChangeEraserColor(false, GameSaveData.ERASER_COLOR_TYPE.NORMAL, 1);//通常色

		// Tests mPlayerNo, while the owner test inside ChangeEraserColor uses playerNum.
		if (mPlayerNo == (int)OnlineState.GetMyPlayerNum() && PuckStatusManager.GetUseEraserColor() >= 1)
		{
			ChangeEraserColor(true, GameSaveData.ERASER_COLOR_TYPE.COLOR1, 1);
		}

		SetState(//ステイトを登場(色をターンの色へ)に変更
			StateApperInit,
			StateApper,
			false
		);
		// Set after SetState. The flags are cleared so that IsDeath and IsChangeTurn report false
		// for the reappearing piece.
		mIntervalTime	= _waitTime;
		mDeathFlg		= false;
		mStopFlg		= false;
		mChangeTurnFlg	= false;
	}

	private void StateApperInit()
	{       
        // Locks X and Z movement and Y rotation during appear; the second line ORs in the rotation
        // lock rather than replacing the position locks.
        base.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		base.GetComponent<Rigidbody> ().constraints |= RigidbodyConstraints.FreezeRotationY;//移動ｘｚと回転ｙをロック

		//登場SE
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_APPER);

		//登場したら落下エフェクト
		if(playerNum == (int)OnlineState.GetMyPlayerNum())//自分
		{
			// The local player's piece always gets the PLAYER1 tint whatever its index; every
			// other piece gets PLAYER2.
			mTurnEffect.startColor = mPlayerColor[(int)PlayerManager.PLAYER_NUM.PLAYER1];
			mDeathEffect.startColor = mPlayerColor[(int)PlayerManager.PLAYER_NUM.PLAYER1];
		}
		else
		{
			mTurnEffect.startColor = mPlayerColor[(int)PlayerManager.PLAYER_NUM.PLAYER2];
			mDeathEffect.startColor = mPlayerColor[(int)PlayerManager.PLAYER_NUM.PLAYER2];
		}
	}

	private void StateApper()
	{
		//リスポーン
		if( PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 ){
			// Leaves appear once mStateTime passes APPER_TIME, or at once in an online battle when
			// the reset flag is already armed.
			if( mStateTime > APPER_TIME || (Scene_Main.IsOnlineBattle() && mEraserResetFlg) ){
				//こっちでターンオブジェクトにステイトを返せたら返す
				if( SingletonCustomPhoton<MainEraserManager>.Instance.GetNowTurn() == playerNum ){
					// The turn owner goes to standby; any other piece goes to stop-check and waits
					// to come to rest.
					SetState(
						StateStandbyInit,
						StateStandby,
						false
					);
					Debug.Log ("プレイヤー " + playerNum + " がスタンバイへ");
				}else{
					SetState(
						StateStopCheck,
						true
					);
				}
				// Runs after the state switch, once per exit from appear by this branch.
				ResetPuck();
			}
		}else if( PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
			// For a resumed single-mode game, the state name saved under SAVE_ERASER_STATE plus
			// mPlayerNo picks the state to enter directly, with no APPER_TIME wait and no
			// ResetPuck. A missing or unknown name leaves the piece in appear.
			switch( PlayerPrefs.GetString("SAVE_ERASER_STATE" + mPlayerNo) ){
			case "StateStandby":
				SetState(
					StateStandbyInit,
					StateStandby,
					false
				);
				if(mPlayerNo == 0) Debug.Log ("Continue : StateStandby");
				break;
			case "StateStopCheck":
				SetState(
					StateStopCheck,
					true
				);
				if(mPlayerNo == 0) Debug.Log ("Continue : StateStopCheck");
				break;
			case "StateStop":
				SetState(
					StateStopInit,
					StateStop,
					false
				);
                    if(mPlayerNo == 0) Debug.Log ("Continue : StateStop");
				break;
			case "StateDeath":
				SetState(
					StateDeathInit,
					StateDeath,
					false
				);
				if(mPlayerNo == 0) Debug.Log ("Continue : StateDeath");
				break;
			case "StateChangeTurn":
				SetState(
					StateChangeTurnInit,
					StateChangeTurn,
					false
				);
				if(mPlayerNo == 0) Debug.Log ("Continue : StateChangeTurn");
				break;
			case "StateDrop":
				SetState(
					StateDropInit,
					StateDrop,
					false
				);
				if(mPlayerNo == 0) Debug.Log ("Continue : StateDrop");
				break;
			default:
				if(mPlayerNo == 0) Debug.Log ("Continue : stateがないよ！！");
				break;
			}
		}
	}

	public bool IsApper()
	{
		return IsState(StateApper);
	}
    
	//待機
	public void STATE_STANDBY(float _waitTime = 0.00f)
	{
		SetState(
			StateStandbyInit,
			StateStandby,
			false
		);
		mIntervalTime = _waitTime;
		mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;
	}
    
	private void StateStandbyInit()
	{
        // The turn icon is shown only when a MainScreenManager exists.
        if( SingletonCustom<MainScreenManager>.Instance != null )
		    SingletonCustom<MainScreenManager>.Instance.ShowTurnIcon(mPlayerNo);
	}

	private void StateStandby()
	{
        // Once the manager reports the game has ended, the turn effect is not started.
        if( SingletonCustomPhoton<MainEraserManager>.Instance.GetGameEndFlg() ) return;

        //ステージごとのプレイヤー判別 : シングルモードの時はプレイヤー1が動かすものになるためその時のみ
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // In single mode only player 0's piece shows the turn effect; otherwise every piece in
            // standby does.
            if (mPlayerNo == 0)
            {
                // The isPlaying check keeps the effect from restarting on every update.
                if (mTurnEffect.isPlaying == false)
                {
                    mTurnEffect.gameObject.SetActive(true);
                    mTurnEffect.Play();
                }
            }
        }
        else
        {
            if (mTurnEffect.isPlaying == false)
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
    
	//停止確認
	public void STATE_STOP_CHECK()
	{
		SetState(
			StateStopCheck,
			true
		);
	}

	private void StateStopCheck()
	{
		// 停止
		if( CalcManager.Length(CalcManager.mVector3Zero, rigid.velocity) <= STOP_SPEED ){
			// Speed is the length of velocity, measured from zero. At or below STOP_SPEED the
			// trail stops and, unless the piece is dropping, it enters stop.
			mAfterEffect.Stop();
			if( IsDrop() == false ){
				SetState(
					StateStopInit,
					StateStop,
					false
				);
			}
		}
		else{ //軌跡エフェクト
			if(mAfterEffect.isPlaying == false)
			{
				mAfterEffect.Play();
				mAfterEffect.loop = true;
			}
			// Emission is twice the speed; for example, 5 units per second gives a rate of 10.
			mAfterEffect.emissionRate = CalcManager.Length(CalcManager.mVector3Zero,gameObject.GetComponent<Rigidbody>().velocity)*2.0f;//スピードによって変化
		}

		//接件オブジェクトが帰ってくるタイミングではインして消える
		bool _attackerStopFlg = false;
		// True if any piece listed by PhotonObjManager is below y 658.60; it only blocks the turn
		// cut-in further down.
		for(int nowNum =0;nowNum < SingletonCustomPhoton<PhotonObjManager>.Instance.GetEraser().Length;nowNum++)
		{
			if(SingletonCustomPhoton<PhotonObjManager>.Instance.GetEraser()[nowNum].transform.position.y < 658.60f)
			{
				_attackerStopFlg = true;
			}
		}

		mTurnEffect.gameObject.SetActive(false);

		//ターンならターンメーターインフラグ true
		if( SingletonCustomPhoton<MainEraserManager>.Instance.GetNowTurn() == playerNum){
			
			// For the turn owner, once the manager's move flag for playerNum is clear, the piece
			// returns to standby. The cut-in also needs a screen manager, no piece below the
			// height threshold and a game still running.
			if( !SingletonCustomPhoton<MainEraserManager>.Instance.GetEraserMoveFlg(playerNum) ){//接件オブジェクトが帰ってくるタイミングで終わる
                SetState(
                            StateStandbyInit,
                            StateStandby,
                            false
                        );

                // UIを表示 スタンバイ状態に変更
                if ( SingletonCustom<MainScreenManager>.Instance != null && !_attackerStopFlg && !SingletonCustomPhoton<MainEraserManager>.Instance.GetGameEndFlg())
                {
                    SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn(SingletonCustomPhoton<MainEraserManager>.Instance.GetNowTurn());
                }
            }
		}else{//相手のパックが止まった時
			// A piece that is not the turn owner clears its move flag, keyed by mPlayerNo, on
			// every stop-check update.
			SingletonCustomPhoton<MainEraserManager>.Instance.SetEraserMoveFlg(mPlayerNo,false);
		}
	}

	public bool IsStopCheck()
	{
		return IsState(StateStopCheck);
	}

	// イス継続中に停止
	private void StateStopInit()
	{
		mStopFlg = true;
		// Entering stop clears this player's move flag in the manager, which the turn owner's
		// stop-check waits for.
		SingletonCustomPhoton<MainEraserManager>.Instance.SetEraserMoveFlg(mPlayerNo,false);
	}
    
	private void StateStop()
	{
		// Knocked back into motion, the piece goes back to stop-check. The test is a strict
		// greater-than, so a speed exactly at STOP_SPEED stays stopped.
		if( CalcManager.Length(CalcManager.mVector3Zero, rigid.velocity) > STOP_SPEED ){
			SetState(
				StateStopCheck,
				true
			);
		}
	}
    
	public bool IsStop()
	{
		return IsState(StateStop);
	}
    
	//撃退
	private void StateDeathInit()
	{
		// Set once on entry, so IsDeath stays true after the state ends.
		mDeathFlg = true;
	}

	private void StateDeath()
	{
        Debug.Log ("My Death");
	}

	/// <summary>
	/// Reads the flag rather than the current state, unlike IsStop and IsStandby.
	/// </summary>
	public bool IsDeath()
	{
		return mDeathFlg;
	}

	//ターン交代
	private void StateChangeTurnInit()
	{

	}
    
	private void StateChangeTurn()
	{

	}

	public bool IsChangeTurn()
	{
		return mChangeTurnFlg;
	}

	public void STATE_CHANGE_TURN()
	{
		SetState(
			StateChangeTurnInit,
			StateChangeTurn,
			false
		);
	}

	private void StateDropInit() {
        // A dropping piece also clears its move flag, so it counts as finished moving.
        SingletonCustomPhoton<MainEraserManager>.Instance.SetEraserMoveFlg(mPlayerNo,false);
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
		// The interval is assigned before the state switch.
		mIntervalTime = DROP_INTERVAL;
		SetState(
			StateDropInit,
			StateDrop,
			false
		);
	}

	private void ResetPuck()
	{
		if( PlayerPrefs.GetInt("CONTINUE_FLG") == 0 || PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 ){
			// Only outside a resumed single-mode game. The first call arms the flag and plays the
			// appear effect after 0.02 s; later calls move the piece and play it after 0.35 s.
			if(mEraserResetFlg)//クロの登場判別タイム後に適応
			{
				// Only the master moves the transform; other clients get the pose through Photon
				// and only zero the body's velocities here.
				if (PhotonNetwork.isMasterClient)
				{
					if( Scene_Main.IsOnlineBattle() ){
						transform.position = mEraserCreateAnchor.position;
					}else{
						transform.position = mDefPos;
					}
					// With two players in single mode, local X is randomised within ±1, but player
					// 1 is then put back at mDefPos, so only player 0 keeps the offset.
					if( ( SingletonCustomPhoton<MainEraserManager>.Instance.GetPlayerNum () == 2 )  && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
						transform.localPosition = new Vector3( Random.Range(-1.0f,1.0f), transform.localPosition.y, transform.localPosition.z );
						if( mPlayerNo == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) transform.position = mDefPos;
					}
					if( Scene_Main.IsOnlineBattle() ){
						transform.rotation = mEraserCreateAnchor.rotation;
					}else{
						transform.rotation = mDefRot;
					}
				}
				rigid.velocity = Vector3.zero;
				// Restores the angular velocity cap to Define.MAX_ANGULAR_VELOCITY before clearing
				// spin.
				rigid.maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
				rigid.angularVelocity = Vector3.zero;
				StartCoroutine(PlayApperEffect(0.35f));
			}else {
				mEraserResetFlg = true;
				StartCoroutine(PlayApperEffect(0.02f));
			}
		}
	}

	/// <summary>
	/// Waits, then places the appear effect at wherever the piece is at that moment, not where it
	/// was when started.
	/// </summary>
	public IEnumerator PlayApperEffect( float _waitTime = 0.00f ){
		yield return new WaitForSeconds(_waitTime);
		mApperEffect.transform.position = this.transform.position;
		mApperEffect.Play();
	}

	private void OnTriggerEnter(Collider col)
	{
		// A GoalCheck trigger acts only in stop-check, stop or standby, so a piece already
		// dropping or still appearing is ignored.
		if (col.gameObject.tag == "GoalCheck")
		{
			{
				if( IsStopCheck() || IsStop() || IsStandby() )
				{
					mAfterEffect.Stop();
					SetState(
						StateDropInit,
						StateDrop,
						false
					);
					// Placed at the piece, lowered 3 units and rotated -90 degrees about X before
					// playing.
					mDeathEffect.transform.position = transform.position;
					mDeathEffect.transform.SetPositionY( mDeathEffect.transform.position.y - 3.00f ); // 突き抜けを回避する為
					mDeathEffect.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 0));
					mDeathEffect.Play();
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
				}
			}
		}
    }
    
    private void OnCollisionEnter(Collision col)
    {

		// Contacts with Field objects produce no effect.
		if (col.gameObject.tag == "Field")
		{
			return;
		}
		// Only the master reacts, and only while the wave is not already playing. It sends the
		// first contact point to the other clients, then plays the wave and sound locally, so
		// every client shows one wave per detected hit.
		if (mCrashWaveEffect.isPlaying == false && PhotonNetwork.isMasterClient)
		{
			photonView.RPC("CrashWaveEffect_RPC", PhotonTargets.Others, col.contacts[0].point);

			//衝撃波
			mCrashWaveEffect.transform.position = col.contacts[0].point;
			mCrashWaveEffect.Play();//エフェクト

			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_HIT);
		}
	}

    /// <summary>
    /// Receiving side of the hit broadcast: it plays the same wave and sound at the sent point
    /// without an isPlaying check.
    /// </summary>
    [PunRPC]
    public void CrashWaveEffect_RPC(Vector3 _point)
    {
		//衝撃波
		mCrashWaveEffect.transform.position = _point;
		mCrashWaveEffect.Play();//エフェクト

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_HIT);
	}

    private void OnCollisionExit(Collision col)
    {

		if (col.gameObject.tag == "Field")
		{
			return;
		}
	}

	/// <summary>
	/// 死亡処理
	/// </summary>
	public void Death()
	{
		// Plays the death effect at the current position, without the 3-unit drop used by the goal
		// trigger. It sets the drop interval but does not change state itself.
		mDeathEffect.transform.position = transform.position;
		mDeathEffect.Play();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
		mAfterEffect.Stop();
		mIntervalTime = DROP_INTERVAL;
	}

	/// <summary>
	/// 現状のState取得
	/// </summary>
	public StateMethod GetStateMethod()
	{
		return GetState();
	}
	
	/// <summary>
	/// EraserのPlayerNo設定処理
	/// </summary>
	public void SetPlayerNo( int _no )
	{
		// Changes only mPlayerNo, so it and playerNum can differ until SetPlayerNum or
		// serialization sets both.
		mPlayerNo = _no;
	}
    
	/// <summary>
	/// Stop時にEffectを消す
	/// </summary>
	public void DestroyEffect()
	{
		// The effects moved under the manager are not children of the piece, so they are destroyed
		// here explicitly.
		DestroyObject(mCrashWaveEffect.gameObject);
		DestroyObject(mDeathEffect.gameObject);
		DestroyObject(mApperEffect.gameObject);
	}

    /// <summary>
    /// Eraserの生成位置設定
    /// </summary>
    public void SetEraserCreateAnchor(Transform _anchor)
    {
        mEraserCreateAnchor = _anchor;
    }

    /// <summary>
    /// 自分がオンライン報酬を付けた選択他のエフェクトを表示する
    /// </summary>
    /// <param name="_flg"></param>
    public void ShowOnlineRewardEffect( bool _flg = true )
    {
        // A null reference is skipped silently.
        if(selectOnlineRewardEffect != null)
            selectOnlineRewardEffect.SetActive(_flg);
    }

    // オブジェクト所得用
    public GameObject GetOnlineRewardEffect() { return selectOnlineRewardEffect; }

    /// <summary>
    /// 落下中かどうかを返します
    /// </summary>
	public bool IsMidstDrop()
	{
		// Counts as falling when the vertical speed's magnitude is at least MIDST_DROP_NUM; a
		// velocity y of -1.2 gives true and 0.5 gives false.
		if (Mathf.Abs(GetComponent<Rigidbody>().velocity.y) >= MIDST_DROP_NUM)
			return true;

		return false;
    }

    //EraserのPlayerNo所得処理
    public int GetPlayerNo() { return mPlayerNo; }

    //EraserのPlayerNum設定処理
    public void SetPlayerNum(int _no){playerNum = _no; mPlayerNo = playerNum; }

    //EraserのPlayerNum取得
    public int GetPlayerNum() { return playerNum; }

    #region PHOTON
    /// <summary>
    /// Photonでのデータ同期処理
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// The writer sends only playerNum; receivers overwrite both playerNum and mPlayerNo with
		// it.
		if (stream.isWriting) {
			stream.SendNext(playerNum);            
		}else {
			playerNum = (int)stream.ReceiveNext();
			mPlayerNo = playerNum;
        }
	}
	#endregion
	}
