/*
 * Builds one round of play. CreateEndlessStage first derives table-driven parameters from the
 * stage number in single-player mode and picks a field size. It then loads the stage prefab, moves
 * the camera, places the networked erasers and objects pooled by PhotonObjManager, and hands the
 * erasers to MainEraserManager. Object spawn points are five fractional slots over the field
 * rectangle, resolved through FieldSizeManager anchors. Values pass between steps through
 * CalcManager's static scratch fields and through mStageObject, mPlayerNum and mCreateObject. So
 * SetStage must run before eraser placement, and CreateEndlessStage before AllDeleteObject,
 * SaveGameObject or GetEraserCreateAnchor.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainStageManager : Photon.PunBehaviour {
    /// <summary>
    /// These anchor indices must match FieldSizeManager's private constants (front 0, rear 1, left
    /// 2, right 3), because GetPos switches on the raw number.
    /// </summary>
    private int    FRONT_ANCHOR                         =  0;
    private int    REAR_ANCHOR                          =  1;
    private int    LEFT_ANCHOR                          =  2;
    private int    RIGHT_ANCHOR                         =  3;

    [LabelAttribute("フィールドサイズ")]
    [SerializeField]
    private FieldSizeManager        mFieldSizeManager;
    private int                     mFieldSizeType;
    private float                   mFieldWidth;
    private float                   mFieldLength;
    /// <summary>
    /// Camera local offsets indexed by the saved stage number in SetStage. Only the height varies,
    /// and the 26 entries cover stage numbers 0 to 25.
    /// </summary>
    private Vector3[]               CAMERA_POS = new Vector3[]
                                    { new Vector3(  0.0f, 2.7f, 0.0f ), // 00 剣
                                      new Vector3(  0.0f, 4.600f, 0.0f ), // 01 本
                                      new Vector3(  0.0f, 4.200f, 0.0f ), // 02 横モノレール墓場
                                      new Vector3(  0.0f, 4.300f, 0.0f ), // 03 縦モノレール墓場
                                      new Vector3(  0.0f, 4.650f, 0.0f ), // 04 定規
                                      new Vector3(  0.0f, 4.1f, 0.0f ), // 05
                                      new Vector3(  0.0f, 3.5f, 0.0f ), // 06
                                      new Vector3(  0.0f, 4.200f, 0.0f ), // 07
                                      new Vector3(  0.0f, 4.2f, 0.0f ), // 08
                                      new Vector3(  0.0f, 5.6f, 0.0f ), // 09
                                      new Vector3(  0.0f, 4.2f, 0.0f ), // 10
                                      new Vector3(  0.0f, 3.9f, 0.0f ), // 11
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 12 フリー
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 13 フリー
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 14 フリー
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 15 フリー
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 16 フリー
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 17 フリー
                                      new Vector3(  0.0f, 2.7f, 0.0f ), // 18 フリー
                                      new Vector3(  0.0f, 3.7f, 0.0f ), // 19 フリー
                                      new Vector3(  0.0f, 3.7f, 0.0f ), // 20 フリー
                                      new Vector3(  0.0f, 4.2f, 0.0f ), // 21 フリー
                                      new Vector3(  0.0f, 5.5f, 0.0f ), // 22 フリー
                                      new Vector3(  0.0f, 4.200f, 0.0f ), // 23 フリー
                                      new Vector3(  0.0f, 4.200f, 0.0f ), // 24 フリー
                                      new Vector3(  0.0f, 4.8f, 0.0f ), // 25 フリー
                                    };

    public MainStageData            mStageData;                 //ステージデータ 
    private MainStageData.STAGE_DATE mNowStageData;

    private MainObjectEraser[]       mEraser;
    private MainObjectEraser         mCreateEraserPref;
    private MainObjectBasePhoton[]       mCreateObjPref;
    /// <summary>
    /// One Resources prefab name per OBJECT_TYPE member, in the same order, so an object type
    /// number picks its prefab in CreateObject.
    /// </summary>
    public string[]                  mCreateObjPrefName = new string[]{
                                        "Pen",
                                        "Scissors",
                                        "Banana",
                                        "Ruler",
                                        "Toy_Camero_car",
                                        "Ski_Chara",
                                        "Sushi_Maguro",
                                        "Sushi_Tamago",
                                        "FudeBako",
                                        "Note",
                                        "Toy_Camero_car2",
                                        "Conpas",
                                    };
    private Main_Stage               mStageObject;
    public  Camera                   mStageCamera;              // ステージカメラ
    [SerializeField]
    private Material[]               mDeskMaterial;             //デスクマテリアル

    private MainObjectBasePhoton            mCreateObj;
    private int                      mPlayerNum;
    private int                      mEndlessStageCreatePosNo;
    /// <summary>
    /// Spawn slots as fractions of the field rectangle: x runs across the width from the left edge,
    /// z along the length from the front edge. mEndlessStageCreateFlg holds one used-flag per slot.
    /// </summary>
    private Vector3[]                mEndlessStageCreatePos = new Vector3[]{
                                        new Vector3( 0.25f, 0.0f, 0.25f ),
                                        new Vector3( 0.75f, 0.0f, 0.25f ),
                                        new Vector3(  0.50f, 0.0f, 0.50f ),
                                        new Vector3( 0.25f, 0.0f, 0.75f ),
                                        new Vector3( 0.75f, 0.0f, 0.75f ),
                                    };
    private bool[]                   mEndlessStageCreateFlg = new bool[5];
    private bool                     mCreateNoteFlg = false;
    private bool                     mCreatePenCaseFlg = false;
    private bool                     mCreateDeskPadFlg = false;

    // 作成個数関連
    private int                      mCreateNum;
    /// <summary>
    /// Fallback for the CREATE_NUM_BORDER lookup, where the first row whose left value is at least
    /// the stage number gives the count. Stage 7 stops at {10,3} and yields 3; stages past 60 keep
    /// this default of 4.
    /// </summary>
    private int                      MAX_CREATE_NUM = 4;
    /*
        ステージNo(1～)～何個以内（以上ではない）
        一致するまでループ
    */
    private int[,]                   CREATE_NUM_BORDER = new int[,]{
                                        {  1, 1 },  // 0～1
                                        {  5, 2 },  // 2～5
                                        { 10, 3 },  // 6～10
                                        { 20, 4 },  // 11～20
                                        { 30, 4 },  // 21～30
                                        { 35, 4 },  // 31～35
                                        { 40, 4 },  // 36～40
                                        { 45, 4 },  // 41～45
                                        { 50, 4 },  // 46～50
                                        { 60, 4 },  // 51～
                                    };

    // エレイザー作成関連
    private int                     mCreateTypeBorder;
    private int                     mCreateType;
    /// <summary>
    /// Fallback when the stage number exceeds every left value in CREATE_TYPE_BORDER, that is,
    /// above 32. Otherwise stage 17, for example, reaches {18,15} and yields 15.
    /// </summary>
    private int                     MAX_CREATE_TYPE = 33;
    /*
        ステージNo(1～)～作成エレイザーNo
        一致するまでループ
    */
    private int[,]                   CREATE_TYPE_BORDER = new int[,]{
                                        //All
                                        {  2, 0 },  //0
                                        {  3, 1 },  //1
                                        {  4, 2 },  //2
                                        {  5, 3 },  //3
                                        {  6, 4 },  //4
                                        {  7, 5 },  //5
                                        {  8, 6 },  //6
                                        {  9, 7 },  //7
                                        { 10, 8 },  //8
                                        { 11, 9 },  //9
                                        
                                        { 12, 10 },  //10
                                        { 13, 11 },  //11
                                        { 14, 12 },  //12
                                        { 15, 13 },  //13
                                        { 16, 14 },  //14
                                        { 18, 15 },  //15
                                        { 20, 16 },  //16
                                        { 21, 17 },  //17
                                        { 23, 18 },  //18
                                        { 25, 19 },  //19
                                        { 26, 20 },  //20
                                        { 28, 21 },  //21
                                        { 30, 22 },  //22
                                        { 32, 23 },  //23
                                    };

    // 生成ターゲット関連
    private int                      mCreateTargetBorder;
    private int                      mCreateTarget;
    private int                      MAX_CREATE_TARGET = 33;
    /// <summary>
    /// The target and stage tables are searched with the stage number modulo this value, so stage
    /// 60 is looked up as 5. For non-negative stages the result is 0 to 54, which always matches a
    /// row, so MAX_CREATE_TARGET and DEF_STAGE never act as fallbacks in that search.
    /// </summary>
    private int                      LOOP_TARGET_NUM = 55;
    /*
    ステージNo(1～)～ターゲットエレイザーNo
    一致するまでループ
    */
    private int[,]                   CREATE_TARGET_BORDER = new int[,]{
                                        { 1, 0 },
                                        { 3, 1 },
                                        { 4, 2 },
                                        { 6, 3 },
                                        { 8, 4 },
                                        { 9, 5 },
                                        { 11, 6 },
                                        { 13, 7 },
                                        { 14, 8 },
                                        { 16, 9 },
                                        { 18, 10 },
                                        { 19, 11 },
                                        { 21, 12 },
                                        { 23, 13 },
                                        { 24, 14 },
                                        { 26, 15 },
                                        { 28, 16 },
                                        { 29, 17 },
                                        { 31, 18 },
                                        { 33, 19 },
                                        { 34, 20 },
                                        { 36, 25 },
                                        { 38, 26 },
                                        { 39, 27 },
                                        { 41, 28 },
                                        { 43, 29 },
                                        { 44, 30 },
                                        { 46, 31 },
                                        { 48, 32 },
                                        { 49, 33 },
                                        { 51, 128 },
                                        { 53, 129 },
                                        { 54, 130 },
                                    };

    // ステージ作成関連
    private int                     DEF_STAGE = 0;
    /// <summary>
    /// Stage border found by the same modulo lookup. It later selects the field size type and is
    /// returned by GetCreateStageNo. Example: stage 59 becomes 4, matches {4,6}, gives 6, and hence
    /// field size type 1.
    /// </summary>
    private int                     mCreateStageBorder;
    private int                     mCreateStage;
    private int[,]                   CREATE_STAGE_BORDER = new int[,]{
                                        {  1, 0 },
                                        {  3, 0 },
                                        {  4, 6 },
                                        {  6, 0 },
                                        {  8, 0 },
                                        {  9, 7 },
                                        { 11, 0 }, 
                                        { 13, 0 },
                                        { 14, 8 },
                                        { 16, 0 },
                                        { 18, 1 },
                                        { 19, 9 },
                                        { 21, 2 },
                                        { 23, 2 },
                                        { 24, 10 },
                                        { 26, 2 },
                                        { 28, 1 },
                                        { 29, 11 },
                                        { 31, 2 },
                                        { 33, 1 }, 
                                        { 34, 12 },
                                        { 36, 0 },
                                        { 38, 0 },
                                        { 39, 13 },
                                        { 41, 0 },
                                        { 43, 1 },
                                        { 44, 14 },
                                        { 46, 0 },
                                        { 48, 1 },
                                        { 49, 15 },
                                        { 51, 35 },                        
                                        { 53, 27 },
                                        { 54, 38 },                        
                                    };
    /*
    0 剣
    1 本
    2 横モノレール墓場

    */
    // オフセット
    private const float             OBJ_CREATE_OFFSET = 1.8f;

    /// <summary>
    /// Stage numbers that CheckExclusionStageNo consults alongside the fixed exclusion list.
    /// </summary>
    List<int> mOnlineCreateStageNo = new List<int>();

    /// <summary>
    /// Networked objects placed by CreateEndlessStage. AllDeleteObject and SaveGameObject walk this
    /// array, so they need a prior CreateEndlessStage.
    /// </summary>
    MainObjectBasePhoton[]   mCreateObject;

    /// <summary>
    /// Retry budget for finding a free spawn slot, reset to 20000 for each object.
    /// </summary>
    int mDebug = 20000;
    /// <summary>
    /// CheckExclusionStageNo returns true for any of these numbers, whatever the dynamic list
    /// holds.
    /// </summary>
    private int[] ONLINE_EXCLUSION_STAGE_NO = new int[] {
        3,
        4,
        5,
        10,
        11,
        13,
        14,
        15,
        20,
        24,
        26,
        29,
        38,
    };

	// Use this for initialization
	void Start () {
        // For the second player the camera keeps its near-vertical pitch and adds a 180-degree
        // roll, turning the view upside down relative to the first player.
        if( OnlineState.GetMyPlayerNum() == OnlineState.PLAYER_NUM.PLAYER_2) {
            mStageCamera.transform.localEulerAngles = new Vector3(89.98f, 0f, 180f);
        }
	}

    //オブジェクト生成MainEraserManager
    public MainObjectBasePhoton CreateObject( int _typeNo, Vector3 _createPos, Quaternion _createRot, int _areaNo ){
        // The prefab cache is allocated lazily with one slot per name. Each slot is filled on
        // first use, so a type loads from Resources only once.
        if ( mCreateObjPref == null ) {
            mCreateObjPref = new MainObjectBasePhoton[mCreateObjPrefName.Length];
        }
        if( mCreateObjPref[_typeNo] == null  ) {
            // The path is StageObject/ plus the name, with a RulerBattlePen/ subfolder inserted
            // only when the name contains Pen_. The loaded GameObject must carry
            // MainObjectBasePhoton.
            mCreateObjPref[_typeNo] = (Resources.Load("StageObject/" + (mCreateObjPrefName[_typeNo].IndexOf("Pen_") >= 0? "RulerBattlePen/":string.Empty)  + mCreateObjPrefName[_typeNo]) as GameObject ).GetComponent<MainObjectBasePhoton>();
        }
        // The instance is parented under this manager and tagged with its type number. mCreateObj
        // keeps only the most recent instance.
        mCreateObj = Instantiate( mCreateObjPref[_typeNo],_createPos,_createRot );
        mCreateObj.transform.parent = this.transform;
        mCreateObj.SetObjectType(_typeNo);
        return mCreateObj;
    }

    public int GetFieldAddNum ( int _areaNo, int _stageNo ){
        // Besides returning the count, caches the stage layout in mNowStageData.
        mNowStageData = mStageData.GetStageData(_areaNo,_stageNo);
        return mNowStageData.mFieldAddNum;
    }
    
    //ステージ作成
    public void CreateEndlessStage( int _areaNo, int _stageNo , bool _singleModeFlg , int _objNum = 0, int _playerNum = 2, bool _nextBattle = false){

        // Single-player mode derives the object count, eraser type, target and stage border from
        // _stageNo. Battle mode takes only the count from _objNum. _playerNum sets how many
        // erasers are placed, and _nextBattle skips restocking.
        if (Scene_Main.IsOnlineBattle()) {
            SingletonCustom<MainScreenManager>.Instance.ShowOnlineRoundCutIn(false);
        }

        //ノート持ち出しのフラグ初期化
        mCreateNoteFlg = false;
        mCreatePenCaseFlg = false;
        mCreateDeskPadFlg = false;
        mPlayerNum = _playerNum;
        // Frees every spawn slot, so a rebuilt stage starts with all five available.
        for(int i = 0 ; i < mEndlessStageCreateFlg.Length ; i++){
            mEndlessStageCreateFlg[i] = false;
        }

        
        if( _singleModeFlg ){
            //作成個数の決定
            mCreateNum = MAX_CREATE_NUM;
            for( int i = 0 ; i < CREATE_NUM_BORDER.GetLength( 0 ) ; i++ ){
                if( _stageNo <= CREATE_NUM_BORDER[i,0] ) {
                    mCreateNum = CREATE_NUM_BORDER[i,1];
                    break;
                }
            }

            //作成するエレイザー設定
            mCreateTypeBorder = MAX_CREATE_TYPE;
            for( int i = 0 ; i < CREATE_TYPE_BORDER.GetLength( 0 ) ; i++ ){
                if( _stageNo <= CREATE_TYPE_BORDER[i,0] ) {
                    mCreateTypeBorder = CREATE_TYPE_BORDER[i,1];
                    break;
                }
            }


            //作成するエレイザー設定
            CalcManager.mCalcInt = _stageNo%LOOP_TARGET_NUM;
            // mCalcInt is shared static scratch. It holds stageNo modulo 55 here and is read again
            // by the stage-border loop below, so nothing may reassign it in between.
            mCreateTargetBorder = MAX_CREATE_TARGET;
        
            for( int i = 0 ; i < CREATE_TARGET_BORDER.GetLength( 0 ) ; i++ ){
                if( CalcManager.mCalcInt <= CREATE_TARGET_BORDER[i,0] ) {
                    mCreateTargetBorder = CREATE_TARGET_BORDER[i,1];
                    break;
                }
            }

            // creteStageNo

                    mCreateStageBorder = DEF_STAGE;
            // Same first-match rule on the wrapped number. 4 matches {4,6} and gives 6, while 5
            // passes that row and stops at {6,0}, giving 0.
            for( int i = 0 ; i < CREATE_STAGE_BORDER.GetLength( 0 ) ; i++ ){
                if( CalcManager.mCalcInt <= CREATE_STAGE_BORDER[i,0] ) {
                    mCreateStageBorder = CREATE_STAGE_BORDER[i,1];
                    break;
                }
            }
        }else{
            Debug.Log("対戦モード");
            // In battle mode only the count is set. The type, target and stage borders keep their
            // values from an earlier call, or their zero defaults.
            mCreateNum = _objNum;
        }

        // The debug stage number replaces the border in either mode, after the table lookups.
        if( MainDebugManager.IsStageDebug() ){
            Debug.Log("デバッ");
            mCreateStageBorder     = MainDebugManager.GetStageNo(); 
        }

        // The stage border maps to one of five field size types. For example, 21 gives 3 and 29
        // gives 4, and unlisted values fall to type 0.
        switch( mCreateStageBorder ) {
        case  0:
        case  8:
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
        case  1:
        case  2:
        case  6:
        case  7:
        case  9:
        case 10:
        case 11:
        case 14:
        case 38:
            mFieldSizeType = 1;
            break;
        case  3:
        case  4:
        case  5:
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
        // Width and length are fixed here from this type. The later per-object switch changes
        // mFieldSizeType only for the anchor lookups, not these sizes.
        mFieldWidth     = mFieldSizeManager.GetFieldWidth(mFieldSizeType);
        mFieldLength    = mFieldSizeManager.GetFieldLength(mFieldSizeType);

        //ステージ生成
        SetStage( GameSaveData.GetStageNo() );


        //プレイヤー生成
        mEraser = new MainObjectEraser[mPlayerNum];
        // The stage must already exist, because spawn transforms come from mStageObject, indexed
        // by player count and player index. The loaded prefab follows the saved stage number, not
        // the stage border computed above.
        for( int i = 0 ; i < mPlayerNum ; i++ ){
            CalcManager.mCalcVector3    = mStageObject.GetCreateEraserTransform(mPlayerNum,i, false ).position;
            CalcManager.mCalcQuaternion = mStageObject.GetCreateEraserTransform(mPlayerNum,i, false ).rotation;
            // Erasers come from PhotonObjManager's pool. mEraser is replaced by that array on each
            // pass, and entry i is initialised.
            mEraser = SingletonCustomPhoton<PhotonObjManager>.Instance.GetEraser();
            mEraser[i].Init();

            // Only the master client writes the spawn pose and records it as the default; other
            // clients keep the pool's pose.
            if (PhotonNetwork.isMasterClient) {
                mEraser[i].transform.position = CalcManager.mCalcVector3;
                mEraser[i].transform.rotation = CalcManager.mCalcQuaternion;
                mEraser[i].InitDefaultPos();
            }
            mEraser[i].transform.parent = this.transform;

            //Eraserのマスのステータス適応
            if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
                // Single-player mode uses the selected puck's mass for every eraser and stores it
                // as defaultMass for later resets.
                mEraser[i].GetRigid().mass    = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetUsePuckNo()).mMass;
                //初期化用に変数に初期値を保存。ネットオブジェクトのマスターカラメで
                mEraser[i].defaultMass = mEraser[i].GetRigid().mass;
            }
            
            if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0){
                // Multiplayer mode looks up each player's own eraser number. defaultMass is stored
                // before the battle correction, so it excludes that factor.
                mEraser[i].GetRigid().mass    = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mMass;
                //初期化用に変数に初期値を保存。ネットオブジェクトのマスターカラメで
                mEraser[i].defaultMass = mEraser[i].GetRigid().mass;

                // In DEFINE_BATTLE mode the correction factor scales every eraser except player 0.
                if( PlayerPrefs.GetInt("DEFINE_BATTLE",0) == 1 && i != 0 ){
                    // Doras変更分の質量差付加
                    mEraser[i].GetComponent<Rigidbody>().mass *= SingletonCustomPhoton<MainEraserManager>.Instance.GetMassCorrection();
                }
            }
        }

        // EraserManagerに渡す
        SingletonCustomPhoton<MainEraserManager>.Instance.SetPlayerNum( mPlayerNum );
        // MainEraserManager receives the count and the array. When _nextBattle is true, its stock
        // is not reinitialised.
        SingletonCustomPhoton<MainEraserManager>.Instance.SetEraser( mEraser );
        if( !_nextBattle ) {
            SingletonCustomPhoton<MainEraserManager>.Instance.InitStockEraser();
        }

        //EndlessStage
        mCreateObject = new MainObjectBasePhoton[SingletonCustomPhoton<PhotonObjManager>.Instance.GetObject().Length];

        // ４箇所の初期座標から一つ決定する
        mEndlessStageCreatePosNo    = Random.Range( 3, mEndlessStageCreatePos.Length );
        // Random.Range with ints excludes the upper bound, so this reserves slot 3 or 4, both on
        // the rear side at z 0.75, before any object is placed.
        mEndlessStageCreateFlg[ mEndlessStageCreatePosNo ] = true;

        for( int i = 0 ; i < SingletonCustomPhoton<PhotonObjManager>.Instance.GetObject().Length ; i++ ){
            mDebug = 20000;
            mEndlessStageCreatePosNo    = Random.Range( 0, mEndlessStageCreatePos.Length );
            // Redraws until a free slot appears. Five slots with one reserved leave room for four
            // objects. A fifth object exhausts the 20000 retries, and the method returns with the
            // remaining objects unplaced.
            while( mEndlessStageCreateFlg[ mEndlessStageCreatePosNo ] ){
                mDebug--;
                if( mDebug <= 0 ) {
                    Debug.Log("Endless Loop");
                    return;
                }
                mEndlessStageCreatePosNo    = Random.Range( 0, mEndlessStageCreatePos.Length );
            }
            mEndlessStageCreateFlg[ mEndlessStageCreatePosNo ] = true;

            // The field type for anchors now comes from the saved stage number; for example,
            // stages 1, 4 and 22 give type 3.
            switch( GameSaveData.GetStageNo() ) {
            case  0:
            case  5:
            case  6:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
                mFieldSizeType = 0;
                break;
            case  2:
            case  3:
            case  7:
            case  8:
            case  9:
                mFieldSizeType = 1;
                break;
            case  1:
            case  4:
            case 22:
                mFieldSizeType = 3;
                break;
            default:
                mFieldSizeType = 0;
                break;
            }
        
            // Slot position is the left or front edge plus the fraction times the size. With width
            // 2 centred at x 0, the left edge is -1 and slot 0 (0.25) lands at -0.5. Height is
            // this object's y plus OBJ_CREATE_OFFSET.
            CalcManager.mCalcVector3.x = mFieldSizeManager.GetPos(mFieldSizeType , LEFT_ANCHOR ) + mFieldWidth  * mEndlessStageCreatePos[ mEndlessStageCreatePosNo ].x;
            CalcManager.mCalcVector3.z = mFieldSizeManager.GetPos(mFieldSizeType , FRONT_ANCHOR) + mFieldLength * mEndlessStageCreatePos[ mEndlessStageCreatePosNo ].z;
            CalcManager.mCalcVector3.y = transform.position.y + OBJ_CREATE_OFFSET;
			// Each object gets a random yaw between 0 and 360 degrees.
			CalcManager.mCalcQuaternion.eulerAngles = new Vector3( 0, Random.Range(0f,360f), 0 );
            mCreateObj = SingletonCustomPhoton<PhotonObjManager>.Instance.GetObject()[i];

            // Only the master client moves pooled objects. Every client clears linear and angular
            // velocity and caps angular speed at the Define value.
            if (PhotonNetwork.isMasterClient) {
                mCreateObj.transform.position = CalcManager.mCalcVector3;
                mCreateObj.transform.rotation = CalcManager.mCalcQuaternion;
            }
                mCreateObj.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
                mCreateObj.gameObject.GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
                mCreateObj.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;


                mCreateObj.transform.parent = this.transform;



			// Each placed object is stored and given mCreateType as its type.
			mCreateObject[i] = mCreateObj;
			mCreateObject[i].SetObjectType(mCreateType);

        }
    }

    //全てのオブジェクトを削除
    public void AllDeleteObject( bool _includeEraser = true ){
        Debug.Log("AllDeleteObject");
        // オブジェクト
        for( int i = 0 ; i < mCreateObject.Length ; i++ ){
            // Unity's implicit bool conversion skips entries that are null or already destroyed.
            // Objects go through their own ObjectDestroy rather than Destroy.
            if( mCreateObject[i] ) {
                mCreateObject[i].ObjectDestroy();
            }
        }

        // プレイヤー
        if( _includeEraser ) {
            // Erasers are destroyed directly, counted by mPlayerNum from the last
            // CreateEndlessStage.
            for( int i = 0 ; i < mPlayerNum ; i++ ){
                Destroy(mEraser[i].gameObject);
            }
        }
    }

    private void SetStage( int _stageNo )
	{
		// Any previous stage is destroyed before StageObj_ plus the number is loaded from
		// Resources at this object's position.
		if (mStageObject != null) {
			Destroy(mStageObject.gameObject);
		}
        mStageObject = (Instantiate(Resources.Load("StageObj_" + _stageNo), transform.position, Quaternion.identity) as GameObject).GetComponent<Main_Stage>();
		mStageObject.transform.parent = transform;

        // Camera height comes from CAMERA_POS for the same number, and z is then forced to 0.
        mStageCamera.transform.localPosition    = CAMERA_POS[_stageNo];
        mStageCamera.transform.localPosition = new Vector3(mStageCamera.transform.localPosition.x, mStageCamera.transform.localPosition.y, 0);
        //現在のエラーシーンの確認
        if(PlayerPrefs.GetInt("DEFINE_BATTLE") != 1){
            // Desk material index 1 in DEFINE_BATTLE mode, index 0 otherwise, matching the rule
            // FloorManager uses.
            mStageObject.ChangeDeskMaterial(mDeskMaterial[0]);
        }else{
            mStageObject.ChangeDeskMaterial(mDeskMaterial[1]);
        }
    }
    
    public Camera GetStageCamera(){
        return mStageCamera;
    }

    public int GetEnemyEraserNo(){
        // Returns the target value from CREATE_TARGET_BORDER chosen in single-player mode.
        return mCreateTargetBorder;
    }
	
	public Transform GetEraserCreateAnchor(int _no){
    // Needs the stage object and mPlayerNum set by CreateEndlessStage.
    return mStageObject.GetCreateEraserTransform (mPlayerNum, _no, false);
	}
    
    public void SaveGameObject(){
        // Keys suffixed with the index store each eraser's local pose, velocities and the name of
        // its current state method. Objects follow, with their type.
        for( int i = 0 ; i < mPlayerNum ; i++ ){
            PlayerPrefsCustom.SetVector3("SAVE_ERASER_POSITION"+i ,mEraser[i].transform.localPosition );
            PlayerPrefsCustom.SetVector3("SAVE_ERASER_ROTATION"+i ,mEraser[i].transform.localEulerAngles );
            PlayerPrefsCustom.SetVector3("SAVE_ERASER_VELOCITY"+i ,mEraser[i].GetComponent<Rigidbody>().velocity );
            PlayerPrefsCustom.SetVector3("SAVE_ERASER_ANGULARVELOCITY"+i ,mEraser[i].GetComponent<Rigidbody>().angularVelocity );
            PlayerPrefs.SetString("SAVE_ERASER_STATE"+i, mEraser[i].GetStateMethod().Method.Name ) ;
        }
        for( int i = 0 ; i < mCreateObject.Length ; i++ ){
            PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_POSITION"+i ,mCreateObject[i].transform.localPosition );
            PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_ROTATION"+i ,mCreateObject[i].transform.localEulerAngles );
            PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_VELOCITY"+i ,mCreateObject[i].GetComponent<Rigidbody>().velocity );
            PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_ANGULARVELOCITY"+i ,mCreateObject[i].GetComponent<Rigidbody>().angularVelocity );
            PlayerPrefs.SetInt( "SAVE_OBJECT_TYPE"+i ,mCreateObject[i].GetObjectType() );
        }
        
        // The object count is saved with the puck number and colour, and Save writes PlayerPrefs
        // out immediately.
        PlayerPrefs.SetInt( "SAVE_ERASER_TYPE" ,PuckStatusManager.GetUsePuckNo() );
        PlayerPrefs.SetInt( "SAVE_OBJECT_NUM" ,mCreateObject.Length );
        PlayerPrefs.SetInt( "SAVE_ERASER_COLOR_TYPE" ,PuckStatusManager.GetUseEraserColor() );

        PlayerPrefs.Save();
    }
    //*************************************************
    // ギズモ
    //*************************************************
    void OnDrawGizmos () {
        // mFieldWidth is zero until CreateEndlessStage sets it, so the five candidate slots are
        // drawn as blue spheres only afterwards, using the current mFieldSizeType anchors.
        if( mFieldWidth != 0 ) {
            for( int i = 0 ; i < mEndlessStageCreatePos.Length; i++ ){
                CalcManager.mCalcVector3.x = mFieldSizeManager.GetPos(mFieldSizeType , LEFT_ANCHOR ) + mFieldWidth  * mEndlessStageCreatePos[i].x;
                CalcManager.mCalcVector3.z = mFieldSizeManager.GetPos(mFieldSizeType , FRONT_ANCHOR) + mFieldLength * mEndlessStageCreatePos[i].z;
                CalcManager.mCalcVector3.y = transform.position.y + OBJ_CREATE_OFFSET;
                Gizmos.color   = Color.blue;
                Gizmos.DrawWireSphere(CalcManager.mCalcVector3,0.2f);
            }
        }
    }
    public int GetCreateStageNo() {
        // Returns the stage border from the table lookup or the debug override.
        return mCreateStageBorder;
    }

    bool CheckExclusionStageNo(int _no){
        // True when the number is in the fixed exclusion list or in mOnlineCreateStageNo. The
        // first match returns, so duplicates in either list change nothing.
        for( int i= 0 ; i < ONLINE_EXCLUSION_STAGE_NO.Length ; i++ ) {
            if( _no == ONLINE_EXCLUSION_STAGE_NO[i] ) {
                return true;
            }
        }
        for( int i = 0 ; i < mOnlineCreateStageNo.Count ; i++ ) {
            if( _no == mOnlineCreateStageNo[i] ) {
                return true;
            }
        }
        return false;
    }
}
