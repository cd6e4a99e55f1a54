/*
 * Builds a mini-game round: chooses a stage layout number, spawns the stage prefab and places the
 * camera, creates one eraser per player and one random stage object, and can save their physics
 * state to PlayerPrefs. CreateEndlessStage is the entry point and runs SetStage, CreateEraser and
 * CreateStageObj in that order, since the erasers read spawn anchors from the new stage and the
 * object reads the field size set just before. In single mode the stage number picks every setting
 * from border tables. Positions and rotations pass through the shared CalcManager scratch values,
 * so these calls overwrite them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGameStageManager : MonoBehaviour
{
	/// <summary>
	/// Anchor indices for FieldSizeManager.GetPos; LEFT and FRONT give the field corner from which
	/// fractions of width and length are measured.
	/// </summary>
	private int REAR_ANCHOR = 1;
	private int LEFT_ANCHOR = 2;
	private int RIGHT_ANCHOR = 3;
	private int FRONT_ANCHOR = 0;

	[Label("フィールドサイズ")]
	[SerializeField] FieldSizeManager mFieldSizeManager;

	/// <summary>
	/// Chosen from the layout in CreateEndlessStage; a nonzero mFieldWidth also signals that a
	/// field exists, which OnDrawGizmos checks.
	/// </summary>
	private int mFieldSizeType;
	private float mFieldWidth;
	private float mFieldLength;

	// ステージ情報
	public MainStageData mStageData;
	private MainStageData.STAGE_DATE mNowStageData;

	// ミニゲーム用消しゴム nextBattleで追加
	[SerializeField]
	[HeaderAttribute("ミニゲーム用消しゴム")]
	MiniGameObjectEraser[] minigameEraserPref;

	[SerializeField]
	[HeaderAttribute("ミニゲーム用ステージ")]
	private GameObject minigameStagePref;

	/// <summary>
	/// Starts with two slots; CreateEraser replaces it with an array of mPlayerNum slots.
	/// </summary>
	private MiniGameObjectEraser[] mEraser = new MiniGameObjectEraser[2];
	private MiniGameObjectEraser mCreateEraserPref;

	/// <summary>
	/// Cache filled on demand, one slot per entry of mCreateObjPrefName, so each prefab is loaded
	/// from Resources once.
	/// </summary>
	private GameObject[] mCreateObjPref;
	public string[] mCreateObjPrefName;

	private Main_Stage mStageObject;

	/// <summary>
	/// Stage camera local positions indexed by layout number 0-38; the trailing comments give the
	/// index of each row's first entry, so layout 10 is (0, 4.2, -0.3).
	/// </summary>
	private Vector3[] CAMERA_POS = new Vector3[]{
		new Vector3(0,2.7f, -0.2f), new Vector3(0,4.2f, -0.3f), new Vector3(0,4.1f, -0.1f), //0
		new Vector3(0,8.5f, -0.5f), new Vector3(0,9.2f, 0), new Vector3(0,7.1f, -0.3f), //3
		new Vector3(0,4.2f, -0.3f), new Vector3(0,4.1f, -0.3f), new Vector3(0,3.7f, -0.2f), //6
		new Vector3(0,5.6f, -0.3f), new Vector3(0,4.2f, -0.3f), new Vector3(0,4.0f, -0.3f), //9
		new Vector3(0,3.5f, -0.2f), new Vector3(0,3.8f, -0.2f), new Vector3(0,5.9f, -0.4f), //12
		new Vector3(0,4.1f, -0.3f), new Vector3(0,4.2f, -0.4f), new Vector3(0,5.2f, -0.2f), //15
		new Vector3(0,4.4f, -0.18f), new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f),//18
		new Vector3(0,4.6f, -0.3f), new Vector3(0,3.05f, -0.2f), new Vector3(0,4.2f, -0.3f),//21
		new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), //24
		new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), new Vector3(0,4.7f, -0.2f), //27
		new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), //30
		new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), new Vector3(0,2.7f, -0.2f), //33
		new Vector3(0,3.7f, -0.2f), new Vector3(0,3.7f, -0.2f), new Vector3(0,4.0f, -0.3f), //36
	};

	public Camera mStageCamera;

	[SerializeField] private Material[] mDeskMaterial;

	private int STAGE_OBJ_NUM = 39;
	private GameObject mCreateObj;

	private int mPlayerNum;

	/// <summary>
	/// Field fractions (x, z): the four quarter points and, at index 2, the centre.
	/// </summary>
	private Vector3[] mEndlessStageCreatePos = new Vector3[]{
		new Vector3(0.25f,0,0.25f), new Vector3(0.75f,0,0.25f), new Vector3(0.5f,0,0.5f),
		new Vector3(0.25f,0,0.75f), new Vector3(0.75f,0,0.75f)
	};
	private bool[] mEndlessStageCreateFlg = new bool[5];

	private int mEndlessStageCreatePosNo;

	private int MAX_CREATE_NUM = 4;
	/// <summary>
	/// Rows are {highest stage, value}; the first row whose bound is at least the stage wins. E.g.
	/// stage 7 skips {1,1} and {5,2} and takes 3; past 60 the default of 4 stays.
	/// </summary>
	private int[,] CREATE_NUM_BORDER = new int[,]
	{
		{1,1},{5,2},{10,3},{20,4},{30,4},{35,4},{40,4},{45,4},{50,4},{60,4},
	};
	private bool mCreateNoteFlg;
	private bool mCreatePenCaseFlg;
	private bool mCreateDeskPadFlg;
	private int mCreateNum;

	private int MAX_CREATE_TYPE = 33;
	/// <summary>
	/// Same lookup: stage 17 takes the row {18,15}, giving 15; above 32 the result stays at
	/// MAX_CREATE_TYPE.
	/// </summary>
	private int[,] CREATE_TYPE_BORDER = new int[,]
	{
		{ 2,0 }, { 3,1 }, { 4,2 }, { 5,3 }, { 6,4 }, { 7,5 }, { 8,6 }, { 9,7 }, { 10,8 }, { 11,9 },
		{ 12,10 }, { 13,11 }, { 14,12 }, { 15,13 }, { 16,14 }, { 18,15 }, { 20,16 }, { 21,17 }, { 23,18 }, { 25,19 },
		{ 26,20 }, { 28,21 }, { 30,22 }, { 32,23 },
	};
	private int mCreateTypeBorder;
	private int mCreateType;

	private int LOOP_TARGET_NUM = 55;
	private int MAX_CREATE_TARGET = 33;
	/// <summary>
	/// Looked up with the stage number modulo LOOP_TARGET_NUM, so targets repeat every 55 stages;
	/// the remainder is at most 54 and the last bound is 54, so the MAX default is never kept.
	/// GetEnemyEraserNo returns the result.
	/// </summary>
	private int[,] CREATE_TARGET_BORDER = new int[,]
	{
		{1,0},{3,1},{4,2},{6,3},{8,4},{9,5},{11,6},{13,7},{14,8},{16,9},{18,10},{19,11},{21,12},{23,13},{24,14},{26,15},{28,16},{29,17},{31,18},{33,19},//0
		{34,20},{36,25},{38,26},{39,27},{41,28},{43,29},{44,30},{46,31},{48,32},{49,33},{51,128},{53,129},{54,130}
	};

	private int mCreateTargetBorder;
	private int mCreateTarget;

	private int DEF_STAGE;
	/// <summary>
	/// Gives the layout number for SetStage, the camera table and the field-size switch from the
	/// same remainder; e.g. stage 79 leaves 24, takes row {24,10}, so layout 10 and field size type
	/// 1.
	/// </summary>
	private int[,] CREATE_STAGE_BORDER = new int[,]//offset 1
	{
		{1,0},{3,0},{4,6},{6,0},{8,0},{9,7},{11,0},{13,0},{14,8},{16,0},{18,1},{19,9},{21,2},{23,2},{24,10},{26,2},{28,1},{29,11},{31,2},{33,1},
		{34,12},{36,0},{38,0},{39,13},{41,0},{43,1},{44,14},{46,0},{48,1},{49,15},
		{51,35},{53,27},{54,38},

	};
	private int mCreateStageBorder;
	private int mCreateStage;

	private int mDebug = 20000;

	private GameObject[] mCreateObject = new GameObject[1];
	public Camera GetStageCamera()
	{
		return mStageCamera;
	}

	/// <summary>
	/// Spawn height of stage objects above this manager's position.
	/// </summary>
	private const float OBJ_CREATE_OFFSET = 1.8f;

	/// <summary>
	/// Prefabs whose names contain "Pen_" load from the RulerBattlePen subfolder of StageObject,
	/// others from StageObject itself. Each instance has its MainNormalObject swapped for a
	/// MiniGameNormalObject; Destroy takes effect at the end of the frame, so both components exist
	/// until then.
	/// </summary>
	public GameObject CreateObject( int _typeNo, Vector3 _createPos, Quaternion _createRot, int _areaNo )
	{
		if( mCreateObjPref == null ){
			mCreateObjPref = new GameObject[mCreateObjPrefName.Length];
		}

		if( mCreateObjPref[_typeNo] == null ){
			mCreateObjPref[_typeNo] = Resources.Load( "StageObject/" + (mCreateObjPrefName[_typeNo].IndexOf("Pen_") >= 0 ? "RulerBattlePen/" : string.Empty) + mCreateObjPrefName[_typeNo] ) as GameObject;
		}

		mCreateObj = Instantiate( mCreateObjPref[_typeNo], _createPos, _createRot );
		Destroy( mCreateObj.GetComponent<MainNormalObject>() );
		mCreateObj.gameObject.AddComponent<MiniGameNormalObject>();

		mCreateObj.transform.parent = transform;

		return mCreateObj;
	}

	//オンライン対戦はここじゃない
	public int GetFieldAddNum( int _areaNo, int _stageNo )
	{
		// Also leaves the looked-up data in mNowStageData.
		mNowStageData = mStageData.GetStageData( _areaNo, _stageNo );
		return mNowStageData.mFieldAddNum;
	}

	public Transform GetEraserCreateAnchor( int _no )
	{
		// Uses mPlayerNum from the last CreateEndlessStage and needs SetStage to have created
		// mStageObject.
		return mStageObject.GetCreateEraserTransform( mPlayerNum, _no, false );
	}

	public void CreateEndlessStage( int _areaNo, int _stageNo, bool _singleModeFlg, int _objNum = 0, int _playerNum = 2, bool _nextBattle = false )
	{
		if (Scene_MiniGame.IsOnlineBattle())
		{
			MiniGameScreenManager.Instance.ShowOnlineRoundCutIn(false);
		}
		// 場所初期化
		mFieldWidth = 0;
		mFieldLength = 0;

		mCreateNoteFlg = false;
		mCreatePenCaseFlg = false;
		mCreateDeskPadFlg = false;

		// Stored before CreateEraser, which sizes mEraser from it.
		mPlayerNum = _playerNum;
		for( int i = 0; i < mEndlessStageCreateFlg.Length; ++i ){
			mEndlessStageCreateFlg[i] = false;
		}

		// Outside single mode none of the tables run, so mCreateStageBorder keeps its previous
		// value, 0 on a new instance.
		if( _singleModeFlg )
		{
			// 出現させる数
			mCreateNum = MAX_CREATE_NUM;
			for( int i = 0; i < CREATE_NUM_BORDER.GetLength(0); ++i ){
				if( _stageNo <= CREATE_NUM_BORDER[i,0] ){
					mCreateNum = CREATE_NUM_BORDER[i,1];
					break;
				}
			}

			// 出現するオブジェクトのタイプ
			mCreateTypeBorder = MAX_CREATE_TYPE;
			for( int i = 0; i < CREATE_TYPE_BORDER.GetLength(0); ++i ){
				if( _stageNo <= CREATE_TYPE_BORDER[i,0] ){
					mCreateTypeBorder = CREATE_TYPE_BORDER[i,1];
					break;
				}
			}

			// 出現するオブジェクトの対象
			CalcManager.mCalcInt = _stageNo % LOOP_TARGET_NUM;
			mCreateTargetBorder = MAX_CREATE_TARGET;
			for( int i = 0; i < CREATE_TARGET_BORDER.GetLength(0); ++i ){
				if( CalcManager.mCalcInt <= CREATE_TARGET_BORDER[i,0] ){
					mCreateTargetBorder = CREATE_TARGET_BORDER[i,1];
					break;
				}
			}

			// ステージ
			mCreateStageBorder = DEF_STAGE;
			for( int i = 0; i < CREATE_STAGE_BORDER.GetLength(0); ++i ){
				if( CalcManager.mCalcInt <= CREATE_STAGE_BORDER[i,0] ){
					mCreateStageBorder = CREATE_STAGE_BORDER[i,1];
					break;
				}
			}
		}
		else{
			Debug.Log("対戦モード");
		}

		// The debug stage number overrides the table result in either mode.
		if( MainDebugManager.IsStageDebug() )
		{
			Debug.Log("デバッ");
			mCreateStageBorder = MainDebugManager.GetStageNo();
		}

		// Maps layout to field size type: e.g. 21 gives 3, 29 gives 4, 3 to 5 give 2, and an
		// unlisted layout such as 26 gives 0.
		switch( mCreateStageBorder ){
		case 0:
		case 8:
		case 12:
		case 13:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 22:
		case 23:
		case 24:
		case 25:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
			mFieldSizeType = 0;
			break;
		case 1:
		case 2:
		case 6:
		case 7:
		case 9:
		case 10:
		case 11:
		case 14:
		case 38:
			mFieldSizeType = 1;
			break;
		case 3:
		case 4:
		case 5:
			mFieldSizeType = 2;
			break;
		case 21:
			mFieldSizeType = 3;
			break;
		case 29:
			mFieldSizeType = 4;
			break;
		default:
			mFieldSizeType = 0;
			break;
		}

		// Width and length must be set before CreateStageObj, which scales the spawn fractions by
		// them.
		mFieldWidth = mFieldSizeManager.GetFieldWidth( mFieldSizeType );
		mFieldLength = mFieldSizeManager.GetFieldLength( mFieldSizeType );

		SetStage( mCreateStageBorder );

		CreateEraser();

		// Old objects are destroyed before the holder is replaced, since the new array drops the
		// references.
		for( int i = 0; i < mCreateObject.Length; ++i ){
			if (mCreateObject[i] != null) {
				Destroy (mCreateObject [i].gameObject);
			}
		}
		// The holder array holds the one object that CreateStageObj places (slot 0), whatever
		// mCreateNum the stage tables give.
		mCreateObject = new GameObject[1];

		// The int Random.Range gives 3 or 4, which is marked, but CreateStageObj then sets the
		// number to 2 and marks the centre too, so the object spawns at the centre.
		mEndlessStageCreatePosNo = Random.Range( 3, mEndlessStageCreatePos.Length );
		mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;
		CreateStageObj();
	}

	/// <summary>
	/// Destroyed slots are not set to null, but Unity's bool test on a destroyed object is false,
	/// so a second call skips them. The eraser loop expects mEraser to have mPlayerNum slots, as
	/// CreateEraser leaves it.
	/// </summary>
	public void AllDeleteObject( bool _includeEraser = true )
	{
		Debug.Log("AllDeleteObject");

		for( int i = 0; i < mCreateObject.Length; ++i ){
			if( mCreateObject[i] ){
				Destroy( mCreateObject[i] );
			}
		}

		if( _includeEraser ){
			for( int i = 0; i < mPlayerNum; ++i ){
				DestroyObject( mEraser[i].gameObject );
			}
		}
	}

	private void SetStage( int _stageNo )
	{
		// Each call replaces the previous stage instance with a fresh one.
		if( mStageObject != null ){
			Destroy( mStageObject.gameObject );
		}

		mStageObject = Instantiate( minigameStagePref, transform.position, new Quaternion() ).GetComponent<Main_Stage>();
		mStageObject.transform.parent = transform;

		// Throws if the layout is outside 0-38, the range of CAMERA_POS.
		mStageCamera.transform.localPosition = CAMERA_POS[_stageNo];

		// スタッフの声ガイド用の机だったらテクスチャを変える
		if( PlayerPrefs.GetInt("DEFINE_BATTLE") != 1 )
		{
			// GetInt returns 0 for a missing key, so this first material is used unless
			// DEFINE_BATTLE is exactly 1.
			mStageObject.ChangeDeskMaterial( mDeskMaterial[0] );
		}
		else
		{
			mStageObject.ChangeDeskMaterial( mDeskMaterial[1] );
		}
	}

	public void CreateStageObj()
	{
		AllDeleteObject( false );
		mEndlessStageCreatePosNo = 2;
		mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;
		// Position is the corner plus a fraction of the field size; at index 2 both fractions are
		// 0.5, so a field 4 wide whose left anchor is at -2 puts x at 0.
		CalcManager.mCalcVector3.x = mFieldSizeManager.GetPos( mFieldSizeType, LEFT_ANCHOR ) + ( mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNo].x );
		CalcManager.mCalcVector3.z = mFieldSizeManager.GetPos( mFieldSizeType, FRONT_ANCHOR ) + ( mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNo].z );
		CalcManager.mCalcVector3.y = transform.position.y + OBJ_CREATE_OFFSET;

		// Random yaw and a random prefab index; the int Random.Range never returns
		// mCreateObjPrefName.Length.
		CalcManager.mCalcQuaternion.eulerAngles = new Vector3( 0, Random.Range( 0f, 360f ), 0 );
		mCreateObj = CreateObject( Random.Range( 0, mCreateObjPrefName.Length ),
			CalcManager.mCalcVector3, CalcManager.mCalcQuaternion, 0 );
		mCreateObject[0] = mCreateObj;
	}

	public void CreateEraser()
	{
		for( int i = 0; i < mEraser.Length; ++i ){
			if( mEraser[i] != null ){
				Destroy( mEraser[i].gameObject );
			}
		}

		// Resized to the current player count on each call, after the old erasers are destroyed.
		mEraser = new MiniGameObjectEraser[mPlayerNum]; 

		// One prefab index per call, shared by all players.
		int _randTarget = Random.Range( 0, minigameEraserPref.Length );
		for( int i = 0; i < mPlayerNum; ++i ){
			if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 ) {

				if( i == (int)MiniGamePlayerManager.PLAYER_TYPE.MY ){
					if( PlayerPrefs.GetInt("CONTINUE_FLG") == 0 ){
						CalcManager.mCalcInt = PuckStatusManager.GetUsePuckNo();
					}


					mCreateEraserPref = minigameEraserPref[_randTarget];
					// The colour is applied to the prefab reference before Instantiate, so the new
					// eraser copies it.
					mCreateEraserPref.ChangeEraserColor( true, (GameSaveData.ERASER_COLOR_TYPE)PuckStatusManager.GetUseEraserColor(), 1 );
				}
				else if( i == (int)MiniGamePlayerManager.PLAYER_TYPE.ENEMY ){
					mCreateEraserPref = minigameEraserPref[_randTarget];
				}

				// Without an anchor for this player, the position and rotation already held in
				// CalcManager are used; either way a random x offset of up to 0.7 follows.
				if( mStageObject.ThereIsCreateAnchorSingleMode(i) )
				{
					CalcManager.mCalcVector3 = mStageObject.GetCreateEraserTransform( mPlayerNum, i, true ).position;
					CalcManager.mCalcQuaternion = mStageObject.GetCreateEraserTransform( mPlayerNum, i, true ).rotation;
				}
				CalcManager.mCalcVector3 += new Vector3( Random.Range( -0.7f, 0.7f ), 0, 0 );
			}

			mEraser[i] = Instantiate( mCreateEraserPref, CalcManager.mCalcVector3, CalcManager.mCalcQuaternion );
			mEraser[i].transform.parent = transform;

			if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 ) {
				// Mass comes from the selected puck's status.
				mEraser[i].GetComponent<Rigidbody>().mass = PuckStatusManager.GetPuckStatus( PuckStatusManager.GetUsePuckNo() ).mMass;
			}


		}

		// The player manager gets the count before the erasers, then initialises its stock from
		// them.
		SingletonCustom<MiniGamePlayerManager>.Instance.SetPlayerNum( mPlayerNum );
		SingletonCustom<MiniGamePlayerManager>.Instance.SetEraser( mEraser );
		SingletonCustom<MiniGamePlayerManager>.Instance.InitStockEraser();
	}

	public int GetEnemyEraserNo()
	{
		return mCreateTargetBorder;
	}

	/// <summary>
	/// Draws all five candidate spawn points once a field size has been set.
	/// </summary>
	void OnDrawGizmos()
	{
		if( mFieldWidth != 0 ){

			for( int i = 0; i < mEndlessStageCreatePos.Length; ++i )
			{
				CalcManager.mCalcVector3.x = mFieldSizeManager.GetPos( mFieldSizeType, LEFT_ANCHOR ) + ( mFieldWidth * mEndlessStageCreatePos[i].x );
				CalcManager.mCalcVector3.z = mFieldSizeManager.GetPos( mFieldSizeType, FRONT_ANCHOR ) + ( mFieldLength * mEndlessStageCreatePos[i].z );
				CalcManager.mCalcVector3.y = transform.position.y + OBJ_CREATE_OFFSET;

				Gizmos.color = Color.blue;
				Gizmos.DrawWireSphere( CalcManager.mCalcVector3, 0.2f );
			}
		}
	}

	/// <summary>
	/// Keys carry the index as a suffix, e.g. "SAVE_ERASER_POSITION0"; every slot of mCreateObject
	/// holds the stage's object (CreateEndlessStage sizes it to the one CreateStageObj places).
	/// </summary>
	public void SaveGameObject()
	{
		for( int i = 0; i < mPlayerNum; ++i ){
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_POSITION" + i, mEraser[i].transform.localPosition );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_ROTATION" + i, mEraser[i].transform.localEulerAngles );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_VELOCITY" + i, mEraser[i].GetComponent<Rigidbody>().velocity );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_ANGULARVELOCITY" + i, mEraser[i].GetComponent<Rigidbody>().angularVelocity );
			// Stores the name of the method behind the eraser's current state delegate, so the
			// state can be matched by name.
			PlayerPrefs.SetString( "SAVE_ERASER_STATE" + i, mEraser[i].GetStateMethod().Method.Name );
		}

		// Every slot must be non-null and carry a Rigidbody, or this throws.
		for( int i = 0; i < mCreateObject.Length; ++i ){
			PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_POSITION" + i, mCreateObject[i].transform.localPosition );
			PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_ROTATION" + i, mCreateObject[i].transform.localEulerAngles );
			PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_VELOCITY" + i, mCreateObject[i].GetComponent<Rigidbody>().velocity );
			PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_ANGULARVELOCITY" + i, mCreateObject[i].GetComponent<Rigidbody>().angularVelocity );

			Debug.Log("Save mCreateObj "+i+" : "+PlayerPrefs.GetInt("SAVE_OBJECT_TYPE"+i));
		}

		PlayerPrefs.SetInt( "SAVE_ERASER_TYPE", PuckStatusManager.GetUsePuckNo() );
		PlayerPrefs.SetInt( "SAVE_OBJECT_NUM", mCreateObject.Length );
		PlayerPrefs.SetInt( "SAVE_ERASER_COLOR_TYPE", PuckStatusManager.GetUseEraserColor() );
		// Writes all the keys above to disk at once.
		PlayerPrefs.Save();
	}

	public int GetCreateStageNo()
	{
		return mCreateStageBorder;
	}

	//オンライン対戦用------------------------------------------------
	private int ONLINE_NEW_STAGE_PER;
	/// <summary>
	/// Stage layouts excluded from online battle.
	/// </summary>
	private int[] ONLINE_EXCLUSION_STAGE_NO = new int[]
	{
		3,4,5,10,11,13,14,15,20,24,26,29,38//ハンドスピナー消去
	};
	private int[] ONLINE_NEW_STAGE_NO = new int[]
	{
		17,30//マラカス,yoyo
	};
	private List<int> mOnlineCreateStageNo = new List<int>();

	/// <summary>
	/// True when _no is in the fixed exclusion list or already in mOnlineCreateStageNo; e.g. 13 is
	/// always excluded, while 17 is excluded only once it has been recorded.
	/// </summary>
	private bool CheckExclusionStageNo(int _no)
	{
		for(int i = 0; i < ONLINE_EXCLUSION_STAGE_NO.Length; ++i)
		{
			if(_no == ONLINE_EXCLUSION_STAGE_NO[i])return true;
		}

		for(int i = 0; i < mOnlineCreateStageNo.Count; ++i)
		{
			if(_no == mOnlineCreateStageNo[i])return true;
		}

		return false;
	}
	//----------------------------------------------------------------
}
