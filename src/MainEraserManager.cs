using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/***************************************************
 * 
 * MainEraserManager
 *
 * クラス説明：
 * 消しゴム全体を管理するクラス
 * ターンだったりガイドラインの描画だったり
 *
***************************************************/

public class MainEraserManager : SingletonCustomPhoton<MainEraserManager>
{
    //プレイヤー1が先行なら0、プレイヤー2が先行なら1になる
    public enum PLAYER_TYPE
    {
        NONE = -1,
        PLAYER_1,
        PLAYER_2,
        PLAYER_3,
        PLAYER_4,
    }


    /* 消しゴムの配列(現在は使わないかも)
     * 0:プレイヤーの1P
     * 1:敵の2P
     */
    public Scene_Main sceneMain;
    private MainObjectEraser[] mEraser;

    //タッチフラグ
    private bool mTouchFlg;


    // 3Dのシーンを描画しているカメラへの参照を保持する
    private Camera m3DCamera;

    //ストックしている消しゴムを保管しているオブジェクトの配列
    public GameObject[] mStockEraserObj0;
    public GameObject[] mStockEraserObj1;
    public GameObject[] mStockEraserObj2;
    public GameObject[] mStockEraserObj3;
    private GameObject[,] mStockEraser;

    //プレイヤーが消しゴムを停止させた時の処理を行うかどうかのフラグ
    private bool mAllEraserStopFlg;

    private const int PLAYER_ERASER_NUM = 1;  //プレイヤーが持つ消しゴムの数
    private const int TARGET_ERASER_NUM = 1;  //ターゲットが持つ消しゴムの数
    private const int MAX_ERASER_NUM = 5;     //消しゴムストックの最大数
    private const int MAX_PLAYER_NUM = 4;     //プレイヤーの最大数

    /*******ストックしている消しゴムのオブジェクトを保管する配列*******
     * [プレイヤー番号][プレイヤーが持っているストック数]
     *
     * [0][0,1,2,3,4] プレイヤー1の消しゴムのストック数
     * [1][0,1,2,3,4] プレイヤー2の消しゴムのストック数
     * [2][0,1,2,3,4] プレイヤー3の消しゴムのストック数
     * [3][0,1,2,3,4] プレイヤー4の消しゴムのストック数
     *
     */
    private int[] mStockEraserNum; //プレイヤー毎のストック数を保存しておく配列

    //ゲームがスタートしているかどうかのフラグ
    //3秒間のゲームスタート演出が終了していることを確認して
    //ゲームを開始する
    private bool mGameStartFlg;

    //1ターンが経過したかどうかを判断するフラグ
    //行動していいプレイヤーをfalseにして行動できないようにしておく
    //1ターン終了時にtrueにして行動できるようにする
    private bool[] mMoveFlg = new bool[MAX_PLAYER_NUM];

    //クリアフラグ
    private bool mGameClearFlg;

    //ゲームオーバーフラグ(マルチプレイのみ)
    private bool mGameOverFlg;

    //ゲームが既に終了したかどうか
    private bool mGameEndFlg;

    //1人プレイかどうか
    //おそらく条件分岐でいっぱい使うことになるので用意しておく
    private bool mSingleStartFlg;

    //処理を回すループ用の変数
    private int mLoopI;

    // パックの矢印UI
    public tk2dSpriteController mPuckArrow;
    private Vector2 mPuckArrowDefScale;
    private Vector2 mPuckArrowDefScaleBuf;
    private const float ARROW_SCALE = 1.8f;


    // 敵の矢印UI
    public tk2dSpriteController mEnemyArrow;
    private Vector2 mEnemyArrowDefScale;
    private Vector2 mEnemyArrowDefScaleBuf;

    /**********ガイドライン**********
     * ガイドラインの描画に必要な情報を保存しておく
     *
     * mGuideLineHitObj     // 現在何かに当たるかのフラグ
     * mGuideLineStartPos   // ガイドラインの開始点
     * mHitObjNormalVector  // 当たったオブジェクトの法線
     * mGuideLineColor      // ガイドラインの色
     * mGuideLineColorTime  // ガイドラインの色変更用の時間計測
     * mEraserScreenPos     // 消しゴムのスクリーン座標
     * mEraserNowPos        // 消しゴムの座標
     * mGuideHitScreenPos   // ガイドラインが当たった場所
     *
     * 当たった場所に関しては1個固定である必要はない
     * 反射した後ろのやつも当たったら位置を保存するので使わないかも
     */

    private RaycastHit mGuideLineHitObj;    //当たったオブジェクトを保存しておく変数
    private Vector3 mGuideLineStartPos;     //ガイドラインの開始位置
    private Vector3 mHitObjNormalVector;    //当たったオブジェクトの法線
    private Color mGuideLineColor;          //ガイドラインの色
    private float mGuideLineColorTime;      //何回も色変更する時に使う時間計測用の変数
    private Vector3 mEraserScreenPos;       //消しゴムのスクリーン座標
    private Vector3 mEraserNowPos;          //消しゴムの座標
    private Vector3 mGuideHitScreenPos;     //ガイドラインが当たった場所

    //プレイヤー数
    private const int PLAYER_NO = 0;
    private const int ENEMY_NO = 1;

    /**********ゲーム設定**********
     * ゲームに必要なプレイヤー数などを設定しておく
     *
     * mPlayerNum        // プレイヤー数 2~4人まで
     * mNowTurn          // 現在のターン
     * mWinPlayer        // どちらが勝ったか
     *
     */

    private int mPlayerNum;              //プレイヤー数
    private bool[] mDropFlg;              //プレイヤーの消しゴムが落ちているかどうかのフラグ
    //NONE:どちらの消しゴムも動いていない場合 th.PLAYER1:プレイヤー1の消しゴムが動いている場合 th.PLAYER2:プレイヤー2の消しゴムが動いている場合
    [SerializeField]
    private int mNowTurn;


    //どちらのプレイヤーが勝ったか
    private PLAYER_TYPE mWinPlayer;

    public Transform mTargetDirAnchor;
    private const float TURN_TIME_LIMIT = 8f;
    private float mTurnTime;
    public GameObject turnScaleObj;

    private float TARGET_DIR_TILT = Mathf.PI / 10f;

    //最初に触ったY座標の位置
    //プレイヤーが触った始点となる位置
    //プレイヤーとターゲット
    private Vector3 mFirstTouchPos;

    //現在の座標
    private Vector3 mNowTouchPos;
    private Vector3 mNowTouchPosPrev;

    //ターゲットが動く位置が設定されているコンテナへの参照
    public MainStageManager mMainStageManager; //UPDATAで決められてる位置を参照するためにここに入れとく

    //ターンの回数
    private int turnNum = 1;
    private int UPPER_LIMIT_TURN = 50;

    private int mPlayerStockNum;

    public ParticleSystem mStockMoveEffect;
    public Transform mStockEffectMoveAnchor;
    public ParticleSystem mStockEffect;
    private float mStockEffectStopLength;

    //ターン計測用の変数
    private float turnStartTime;
    private float passegeTime;

    private float turnTime;

    private float DefaultTime = 7.9f;
    private float MaxPassageTime = 25f;

    private bool scaleFlg;
    //TIMEの描画
    public TextMesh timeText;

    private float turnChangeInterval;

    private float CANCEL_POWER = 0.3f;

    // パックを弾く力の倍率
    private float PACK_SPEED = 0.00045f;

    // ガイドラインの長さ
    private float GUIDE_LINE_CHECK_LENGTH = 6f;

    public RivalDisconnectDialog rivalDisconnectDialog;

    public OnlineEnemyArtificialIntelligence mArtificialIntelligence;
    private int mAiType;

    private float PULL_NEED_TIME_MIN = 0.2f;    // 弾く時間の最小値
    private float PULL_NEED_TIME_MAX = 1f;        // 弾く時間の最大値
    private float mEnemyArrowTime;                  // 敵の矢印が表示されてからの経過時間
    private float mEnemyArrowPullTime;              // 矢印が収束し始めてからの経過時間
    private bool mEnemyArrowPullFinishFlg;          // 敵矢印の収束が完了したかフラグ
    private readonly float ENEMY_ARROW_FLUCTUATIOS = 45f;   // 飛んでくる角度の最大ブレ幅
    private bool mEnemyPullCancelFlg;   // 敵が弾く時間をキャンセルするかフラグ
    private bool mPullCancelFlg;            // 弾く時間をキャンセルするかフラグ
    private float mPullNeedTime;            // 弾く時間
    private float mFluctuatiosTime;     // ブレの経過時間
    private readonly float FLUCTUATIOS_MAX_SPEED = 0.5f;    // ブレの最大速度
    private float mFluctuatiosSpeed;    // ブレの速度
    private float mEnemyArrowBlurring;  // 収束する敵の矢印のブレ
    private float mEnemyArrowRot;           // 現在の矢印のRot値

    private bool[] mFirstTouchFlg = new bool[MAX_PLAYER_NUM / 2];


    [Header("ステージマネージャー")]
    [SerializeField] private MainStageManager mStageManager; //UPDATAで決められてる位置を参照するためにここに入れとく
    private float[] mMultiEraserSpeed = new float[MAX_PLAYER_NUM / 2];
    private float[] mMultiEraserRot = new float[MAX_PLAYER_NUM / 2];

    private float MIDST_DROP_TIME_LIMIT = 10f;
    private bool mMidstChangeTurnFlg;
    private float mMidstDropTime;

    public GameObject[] mTouchAreaObj = new GameObject[MAX_PLAYER_NUM / 2];

    //パックのステータスデータ
    public Texture[] mPuckTexture;

    // ターン経過毎のスピードと重さの増加量
    private const float ONLINE_TURN_SPEED_UP = 0.5f;
    private const float ONLINE_TURN_POWER_UP = 0.02f;
    private float saveMass;

    // Photonでのゲーム開始処理が済んでいるか
    private bool initPhoton;

    // 落下判定
    private float deadCheckTime;
    private int deadCheckNum;

    // アプリ再開後の再接続待ち
    private float resumeTime;
    private bool resumeFlg;



    void Start()
    {
        mPlayerStockNum = 1;

        mNowTurn = -1;

        mGameStartFlg = false;
        mStockEraserNum = new int[MAX_PLAYER_NUM];
        mDropFlg = new bool[MAX_PLAYER_NUM];

        mStockEraser = new GameObject[MAX_PLAYER_NUM, MAX_ERASER_NUM];

        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            mStockEraserNum[i] = mPlayerStockNum;
            mDropFlg[i] = false;
            mMoveFlg[i] = false;
        }

        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            for (int j = 0; j < MAX_ERASER_NUM; j++)
            {
                switch (i)
                {
                    case 0:
                        mStockEraser[i, j] = mStockEraserObj0[j];
                        break;
                    case 1:
                        mStockEraser[i, j] = mStockEraserObj1[j];
                        break;
                    case 2:
                        mStockEraser[i, j] = mStockEraserObj2[j];
                        break;
                    case 3:
                        mStockEraser[i, j] = mStockEraserObj3[j];
                        break;
                    default:
                        break;
                }
                if (j < mStockEraserNum[i])
                {
                    mStockEraser[i, j].SetActive(false);
                }
            }
        }
        mTouchFlg = false;
        mGameOverFlg = false;
        mGameClearFlg = false;

        mSingleStartFlg = false;

        mPlayerNum = 2;

        mWinPlayer = PLAYER_TYPE.NONE;

        mPuckArrowDefScaleBuf = mPuckArrow.Scale;
        mEnemyArrowDefScaleBuf = mEnemyArrow.Scale;

        //マルチ用のスロットのみデータの配列
        for (int i = 0; i < mMultiEraserSpeed.Length; i++)
        {
            mMultiEraserSpeed[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mSpeed;
            mMultiEraserRot[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mRot;
        }

        for (int i = 0; i < MAX_PLAYER_NUM / 2; i++)
        {
            mFirstTouchFlg[i] = false;
        }

        // 敵のネットに使うAITypeの設定
        //AIタイプの取得
        mAiType = PlayerPrefs.GetInt("DEFINE_BATTLE_AI", 0);
        if (mAiType >= 7)
        {
            mAiType = 0;
        }

        mPullNeedTime = Random.Range(PULL_NEED_TIME_MIN, PULL_NEED_TIME_MAX);

        mMidstChangeTurnFlg = false;
        SingletonCustomPhoton<IconMessageManager>.Instance.Init((int)OnlineState.GetMyPlayerNum(), IconPushCallBack);

        //ターン計測用の変数
        turnTime = 0f;
        turnStartTime = Time.realtimeSinceStartup;

        // ゲーム開始準備
        SingletonCustomPhoton<PhotonObjManager>.Instance.ReadyStart();
    }


    // 処理間に合ってないかもしれない
    int checkReadyCount;
    [PunRPC]
    public void CheckReady_RPC()
    {
        checkReadyCount++;
        if (checkReadyCount < 2)
        {
            photonView.RPC("CheckReady_RPC", PhotonTargets.OthersBuffered, new object[] { });
        }
    }

    public void ResetEraserManager()
    {
        for (int i = 0; i < mPlayerNum; i++)
        {
            mDropFlg[i] = false;
            if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
            {
                if (i == 1)
                {
                    mStockEraserNum[i] = 1;
                }
            }
            else
            {
                mStockEraserNum[i] = mPlayerStockNum;
            }
        }

        for (int i = 0; i < mPlayerNum; i++)
        {
            for (int j = 0; j < mStockEraserNum[i]; j++)
            {
                mStockEraser[i, j].SetActive(false);
                if (j < mStockEraserNum[i])
                {
                    mStockEraser[i, j].SetActive(true);
                }

                if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
                {
                    mStockEraser[PLAYER_NO + 1, j].SetActive(false);
                }
            }
        }
        mNowTurn = 0;

        mTouchFlg = false;
        mGameOverFlg = false;
        mGameClearFlg = false;
        mGameStartFlg = false;

        mGameEndFlg = false;
    }

    IEnumerator _firstSetTime()
    {
        yield return new WaitForSeconds(3f);
        turnStartTime = Time.realtimeSinceStartup;
    }

    bool powerFlg = false;
    void Update()
    {
        if (Input.GetKey(KeyCode.P))
        {
            powerFlg = true;
        }
        else
        {
            powerFlg = false;
        }



        if (turnTime >= 4f)
        {
            if (!scaleFlg)
            {
                scaleFlg = true;
                iTween.ScaleTo(turnScaleObj, iTween.Hash("x", 1.1f, "y", 1.1f, "time", .5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
                timeText.color = new Color(1f, .5f, .5f);
            }

        }
        else
        {
            if (scaleFlg)
            {
                scaleFlg = false;
                iTween.Stop(turnScaleObj);
                timeText.color = new Color(1f, 1f, 1f);
                timeText.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }


        if (!mGameEndFlg)
        {
            // 残り時間でポーズが出来ない為、相手の再接続を待てるように
            if (resumeFlg)
            {
                resumeTime -= Time.deltaTime;
                if(resumeTime <= 0)
                {
                    resumeFlg = false;
                    resumeTime = 0;
                }
            }

            passegeTime = Time.realtimeSinceStartup - turnStartTime;
            if (passegeTime < MaxPassageTime || resumeFlg)
            {
                if (PhotonNetwork.room != null && PhotonNetwork.connectedAndReady)
                {
                    if (PhotonNetwork.room.PlayerCount < 2)
                    {
                        OnlineState.disconnectStartFlg = true;
                    }
                }
                else
                {
                    OnlineState.disconnectStartFlg = true;
                    OnlineState.disconnectLoseFlg = true;
                }

                // 相手の切断と再接続を待っている
                if (!rivalDisconnectDialog.GetShowFlg() && OnlineState.disconnectStartFlg)
                {
                    rivalDisconnectDialog.Show();
                    StartCoroutine("_Discconect");
                }
                if (rivalDisconnectDialog.GetShowFlg())
                {
                    return;
                }
            }
        }


        //----Photon通信での設定----//
        if (!initPhoton &&
            SingletonCustomPhoton<PhotonObjManager>.Instance.readyStartOkFlg &&
            SingletonCustomPhoton<PhotonObjManager>.Instance.readyObjOkFlg &&
            SingletonCustomPhoton<PhotonObjManager>.Instance.setEraserFlg && SingletonCustomPhoton<PhotonObjManager>.Instance.setObjectFlg)
        {
            sceneMain.Init_Photon();

            initPhoton = true;
            StartCoroutine("_firstSetTime");
        }


        // でなげる処理はポーズ中も可能にする
        if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME))
        {
            return;
        }

        //----------スキルで補充----------
        if (Scene_Main.GetBossDeathFlg() && !GameSaveData.IsRound1Mode())
        {
            // スキルと違いパックを減らすので、boss撃破後に再び来た時に増やす
            if (!mStockMoveEffect.gameObject.activeSelf)
            {
                mStockMoveEffect.gameObject.SetActive(true);
                mStockMoveEffect.transform.position =
                    SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(
                        m3DCamera.WorldToScreenPoint(mEraser[0].transform.position));
                mStockMoveEffect.Play();
                mStockEffectStopLength = 130;
            }
            if (mStockMoveEffect.gameObject.activeSelf)
            {
                mStockMoveEffect.transform.rotation = Quaternion.Slerp
                    (mStockMoveEffect.transform.rotation, Quaternion.LookRotation
                    (mStockEffectMoveAnchor.position - mStockMoveEffect.transform.position), 0.07f);
                mStockMoveEffect.transform.position += mStockMoveEffect.transform.forward * 700 * Time.deltaTime;
            }
            mStockEffectStopLength += 0.2f;

            if (CalcManager.Length(mStockMoveEffect.transform.position, mStockEffectMoveAnchor.position) <= mStockEffectStopLength)
            {
                //boss撃破後1戦目にスキル使用とストックを増やすのの処理バッティングしてたら増やせないバグ対応
                Scene_Main.SetBossDeathFlg(false);

                mStockMoveEffect.Stop();
                if (mStockEraserNum[PLAYER_NO] > 0)
                {
                    mStockEraser[PLAYER_NO, mStockEraserNum[PLAYER_NO] - 1].SetActive(true);
                    Instantiate(mStockEffect.gameObject, mStockEraser[PLAYER_NO, mStockEraserNum[PLAYER_NO] - 1].transform.position, mStockEffect.transform.rotation);
                }

                if (mStockEraserNum[PLAYER_NO] >= MAX_ERASER_NUM - 1)
                {
                    SingletonCustom<MainScreenManager>.Instance.ShowMaxStockIcon(true);
                }
            }
        }

        if (!mGameStartFlg)
        {
            return;
        }
        // Cleared only once the game has ended with this player as the winner.
        mGameClearFlg = mGameEndFlg && (int)mWinPlayer == (int)OnlineState.GetMyPlayerNum();

        if (mGameEndFlg)
        {
            return;
        }


        if (turnChangeInterval > 0f)
        {
            turnChangeInterval -= Time.deltaTime;
        }
        else
        {
            turnChangeInterval = 0f;
        }

        mPuckArrow.gameObject.SetActive(mTouchFlg && SingletonCustom<TouchManager>.Instance.MoveLength(0) > (mMultiEraserSpeed[mNowTurn] * CANCEL_POWER));

        //-----------ゲームオーバー処理-----------
        deadCheckNum = 0;
        bool my = false;
        bool rival = false;
        for (int i = 0; i < mPlayerNum; i++)
        {
            if (mEraser[i].IsDrop() || mEraser[i].IsMidstDrop())
            {
                deadCheckNum++;
                if (i == (int)OnlineState.GetMyPlayerNum())
                {
                    my = true;
                }
                else
                {
                    rival = true;
                }
            }
        }
        if (deadCheckNum > 0)
        {
            deadCheckTime += Time.deltaTime;
            if (deadCheckTime < 2f)
            {

            }
            else
            {
                // 落ちるまでの演出中に切断した場合に動作としては落ちたけど、相手側視点は相手が生きてることになる
                // そのためどちらも切断扱いにして勝負引き分けに
                if (my && rival)
                {
                    if (mNowTurn == (int)OnlineState.GetMyPlayerNum())
                    {
                        mEraser[(int)OnlineState.GetRivalPlayerNum()].STATE_APPER();
                        mEraser[(int)OnlineState.GetRivalPlayerNum()].GetRigid().isKinematic = false;
                        mEraser[(int)OnlineState.GetRivalPlayerNum()].GetRigid().useGravity = true;
                        mEraser[(int)OnlineState.GetRivalPlayerNum()].ShowTrailEffect(false);
                        rival = false;
                        SingletonCustom<MainScreenManager>.Instance.ShowWord((int)OnlineState.GetRivalPlayerNum(), MainScreenManager.WORD_TYPE.WORD_50);
                    }
                    else
                    {
                        mEraser[(int)OnlineState.GetMyPlayerNum()].STATE_APPER();
                        mEraser[(int)OnlineState.GetMyPlayerNum()].GetRigid().isKinematic = false;
                        mEraser[(int)OnlineState.GetMyPlayerNum()].GetRigid().useGravity = true;
                        my = false;
                        mEraser[(int)OnlineState.GetMyPlayerNum()].ShowTrailEffect(false);
                        SingletonCustom<MainScreenManager>.Instance.ShowWord((int)OnlineState.GetMyPlayerNum(), MainScreenManager.WORD_TYPE.WORD_50);
                    }
                }

                // 勝敗決める
                if (my)
                {
                    mWinPlayer = (PLAYER_TYPE)OnlineState.GetRivalPlayerNum();
                }
                else if (rival)
                {
                    mWinPlayer = (PLAYER_TYPE)OnlineState.GetMyPlayerNum();
                }
                if (my && rival)     // 片方の切断で相手も連くに切断エフェクト出てるので、切断側に連くエフェクトは出さないで
                {

                }
                else
                {

                    int rand = Random.Range(0, 2);
                    if ((int)mWinPlayer == (int)OnlineState.GetMyPlayerNum())
                    {
                        // ジャッジ演出
                        if (rand == 0)
                        {
                            // 勝利演出
                            SingletonCustom<MainScreenManager>.Instance.ShowWord((int)OnlineState.GetMyPlayerNum(), MainScreenManager.WORD_TYPE.RANDOM_WIN);
                        }
                        else
                        {
                            // 敗北演出
                            SingletonCustom<MainScreenManager>.Instance.ShowWord((int)OnlineState.GetRivalPlayerNum(), MainScreenManager.WORD_TYPE.RANDOM_LOSE);
                        }
                    }
                    else if ((int)mWinPlayer == (int)OnlineState.GetRivalPlayerNum())
                    {
                        // ジャッジ演出
                        if (rand == 0)
                        {
                            // 勝利演出
                            SingletonCustom<MainScreenManager>.Instance.ShowWord((int)OnlineState.GetRivalPlayerNum(), MainScreenManager.WORD_TYPE.RANDOM_WIN);
                        }
                        else
                        {
                            // 敗北演出
                            SingletonCustom<MainScreenManager>.Instance.ShowWord((int)OnlineState.GetMyPlayerNum(), MainScreenManager.WORD_TYPE.RANDOM_LOSE);
                        }
                    }
                }
                GameOver();
            }
            return;
        }
        deadCheckTime = 0;


        //----------時間経過処理----------
        if(!OnlineState.disconnectStartFlg)
        {
            passegeTime = Time.realtimeSinceStartup - turnStartTime;
            if (passegeTime >= MaxPassageTime)
            {
                passegeTime = Time.realtimeSinceStartup;
                mWinPlayer = PLAYER_TYPE.NONE;
                GameOver();
                return;
            }
        }

        if (mNowTurn != -1 &&
            mEraser[mNowTurn].IsStandby() && !mMidstChangeTurnFlg)
        {
            turnTime = Time.realtimeSinceStartup - turnStartTime;
            float time = DefaultTime - turnTime;
            if (time < 0f)
            {
                time = 0f;
            }
            timeText.text = ((int)time).ToString() + "秒";
            SingletonCustom<MainScreenManager>.Instance.ShowTimeObj(true);
        }

        //消しゴムが停止した時の処理
        for (int i = 0; i < mPlayerNum; i++)
        {
            if (i == mNowTurn)
            {
                if (mEraser[i].IsStandby() && mNowTurn == (int)OnlineState.GetMyPlayerNum())
                {
                    TouchEraser(i);
                }

                if (mTouchFlg && mNowTurn == (int)OnlineState.GetMyPlayerNum())
                {
                    //今どっち消しゴムが動いているか
                    float moveDefSpeed = mMultiEraserSpeed[mNowTurn];
                    float rot = mMultiEraserRot[mNowTurn];

                    float eraserRot = 0f;
                    eraserRot = GetEraserRot() * -1f * rot;

                    if (eraserRot > 10f)
                    {
                        mPuckArrow.Color = new Color(.5f, 1f, .5f);
                    }
                    else if (eraserRot < -10f)
                    {
                        mPuckArrow.Color = new Color(1f, .5f, .5f);
                    }
                    else
                    {
                        mPuckArrow.Color = new Color(1f, 1f, 1f);
                    }

                    // 弾く時間が終了
                    if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(
                        TouchManager.TOUCH_TYPE.UP, 0))
                    {
                        mTouchFlg = false;

                        if (SingletonCustom<TouchManager>.Instance.MoveLength(0) >
                            moveDefSpeed * CANCEL_POWER)
                        {
                            // 消しゴムの角度に変更
                            if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 &&
                                mPlayerNum == (MAX_PLAYER_NUM / 2))
                            {
                                mFirstTouchFlg[i] = true;
                            }

                            mMoveFlg[i] = true;

                            for (int j = 0; j < mPlayerNum; j++)
                            {
                                mEraser[j].GetRigid().constraints = RigidbodyConstraints.None;
                            }

                            CalcManager.mCalcVector3 =
                                SingletonCustom<TouchManager>.Instance.MoveDir(0);

                            CalcManager.mCalcVector3 *= Mathf.Pow(SingletonCustom<TouchManager>.Instance.MoveLength(0) >
                                moveDefSpeed ?
                                moveDefSpeed :
                                SingletonCustom<TouchManager>.Instance.MoveLength(0), 2);
                            CalcManager.mCalcVector3 *= -PACK_SPEED;
                            if (powerFlg)
                            {
                                CalcManager.mCalcVector3 *= 3;
                            }

                            CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
                            CalcManager.mCalcVector3.y = 0f;

                            float value = 0f;
                            value = GetEraserRot() * -1 * rot;

                            if (value > rot)
                            {
                                value = rot;
                            }
                            else if (value < -rot)
                            {
                                value = -rot;
                            }

                            mEraser[mNowTurn].STATE_STOP_CHECK();
                            if (PhotonNetwork.isMasterClient)
                            {
                                mEraser[mNowTurn].GetRigid().velocity = CalcManager.mCalcVector3;
                                CalcManager.mCalcVector3.y = GetEraserRot() * -1 * rot;
                                if (CalcManager.mCalcVector3.y > rot)
                                {
                                    CalcManager.mCalcVector3.y = rot;
                                }
                                else if (CalcManager.mCalcVector3.y < -rot)
                                {
                                    CalcManager.mCalcVector3.y = -rot;
                                }
                                CalcManager.mCalcVector3.x = 0f;
                                CalcManager.mCalcVector3.z = 0f;

#if UNITY_IPHONE
                            mEraser[mNowTurn].GetRigid().angularVelocity = CalcManager.mCalcVector3;
#endif

#if UNITY_ANDROID
                                mEraser[mNowTurn].GetRigid().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
                                mEraser[mNowTurn].GetRigid().angularVelocity = CalcManager.mCalcVector3;
#endif
                                mEraser[mNowTurn].STATE_STOP_CHECK();
                                mTurnTime = TURN_TIME_LIMIT;
                            }

                            Shot(CalcManager.mCalcVector3, value);
                        }
                    }

                    ShowPuckArrow(moveDefSpeed);
                }

                //消しゴムが停止か、画面の端まで落ちているかどうか
                //それ以外の消しゴムが画面外に落ちている場合
                if (mEraser[i].IsStop() || mEraser[i].IsDrop()
                        || (mEraser[i].IsStandby() && CheckDropExceptingI(i)))
                {
                    if (!mMidstChangeTurnFlg)
                    {
                        mAllEraserStopFlg = true;

                        if (mEraser[i].IsStop() || mEraser[i].IsStandby())
                        {
                            for (int j = 0; j < mPlayerNum; j++)
                            {
                                if (j != i && mEraser[j].IsDrop() && !mDropFlg[j])
                                {
                                    mDropFlg[j] = true;
                                }
                            }
                        }

                        if (mEraser[i].IsDrop() && !mDropFlg[i])
                        {
                            mDropFlg[i] = true;
                        }

                        for (int j = 0; j < mPlayerNum; j++)
                        {
                            if (j != mNowTurn && !mEraser[j].IsDrop() &&
                                !mDropFlg[j] && !mEraser[j].IsStop())
                            {
                                mAllEraserStopFlg = false;
                            }
                        }


                        if (PhotonNetwork.isMasterClient)
                        {
                            if (mAllEraserStopFlg &&
                                turnChangeInterval <= 0f)
                            {
                                mMidstChangeTurnFlg = true;
                                Debug.Log("全ての消しゴムが停止している");
                                // 全ての消しゴムの動きが止まった時
                                ChangeNextTurn();
                                break;
                            }
                            else if (mTurnTime <= 0f)
                            {
                                mMidstDropTime = 0f;
                                mMidstChangeTurnFlg = true;
                                Debug.Log("ターンが切り変わらないので強制的にターン切り替え");
                                ChangeNextTurn();
                                break;
                            }
                        }
                    }
                }

                if (PhotonNetwork.isMasterClient)
                {
                    // どっちかの消しゴムが落ちて終了しているのに、待機中の消しゴムが再び動き出した時
                    // 待機中の消しゴムが短時間に常時飛ばされると動かすのが不可
                    // 途中落下強制更新時間
                    if (!mEraser[i].IsStandby()
                        && !mMidstChangeTurnFlg)
                    {
                        mMidstDropTime += Time.deltaTime;

                        mTurnTime -= Time.deltaTime;
                        if (mTurnTime <= 0f)
                        {
                            mMidstDropTime = 0f;
                            mMidstChangeTurnFlg = true;
                            Debug.Log("一定時間経過で強制次ターンへ");
                            ChangeNextTurn();
                            break;
                        }

                        turnStartTime = Time.realtimeSinceStartup;
                        SingletonCustom<MainScreenManager>.Instance.ShowTimeObj(false);
                    }
                }

                if (i == (int)OnlineState.GetMyPlayerNum()
                    && mEraser[i].IsStandby() && !mMidstChangeTurnFlg)
                {
                    turnTime = Time.realtimeSinceStartup - turnStartTime;
                    float time = DefaultTime - turnTime;
                    if (time <= 0f)
                    {
                        Debug.Log("何もしてなかったら威力0で打つ");
                        turnStartTime = Time.realtimeSinceStartup;
                        SingletonCustom<MainScreenManager>.Instance.ShowTimeObj(false);
                        mTouchFlg = false;

                        mMoveFlg[i] = true;

                        for (int j = 0; j < mPlayerNum; j++)
                        {
                            mEraser[j].GetRigid().constraints = RigidbodyConstraints.None;
                        }

                        CalcManager.mCalcVector3 = Vector3.zero;

                        mEraser[mNowTurn].STATE_STOP_CHECK();

                        mTurnTime = TURN_TIME_LIMIT;

                        if (PhotonNetwork.isMasterClient)
                        {
                            mEraser[mNowTurn].GetRigid().velocity = CalcManager.mCalcVector3;

                            CalcManager.mCalcVector3.y = GetEraserRot() * -1 * 0f;
                            if (CalcManager.mCalcVector3.y > 0f)
                            {
                                CalcManager.mCalcVector3.y = 0f;
                            }
                            else if (CalcManager.mCalcVector3.y < 0f)
                            {
                                CalcManager.mCalcVector3.y = 0f;
                            }
                            CalcManager.mCalcVector3.x = 0f;
                            CalcManager.mCalcVector3.z = 0f;

#if UNITY_IPHONE
                        mEraser[mNowTurn].GetRigid().angularVelocity = CalcManager.mCalcVector3;
#endif

#if UNITY_ANDROID
                            mEraser[mNowTurn].GetRigid().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
                            mEraser[mNowTurn].GetRigid().angularVelocity = CalcManager.mCalcVector3;
#endif

                        }

                        Shot(CalcManager.mCalcVector3, 0f);
                    }
                }
            }
        }
    }



    //自分を除いたプレイヤーが画面外に落ちたかどうかを調べあげる
    private bool CheckDropExceptingI(int _myNo)
    {
        for (int i = 0; i < mPlayerNum; i++)
        {
            if (i != _myNo)
            {
                if (!mEraser[i].IsDrop())
                {
                    return false;
                }
            }
        }

        return true;
    }


    private bool CheckAllNotMidst()
    {
        for (int i = 0; i < mPlayerNum; i++)
        {
            if (mEraser[i].IsMidstDrop() && !mEraser[i].IsDrop())
            {
                return false;
            }
        }
        return true;
    }


    private void GameOver()
    {
        mGameEndFlg = true;
        StartCoroutine(DestroyEraserEffect(2.5f));

        // ターンアイコンの非表示
        SingletonCustom<MainScreenManager>.Instance.HideTurnIcon(mPlayerNum);

        mMidstChangeTurnFlg = false;
        mMidstDropTime = 0f;
    }



    [PunRPC]
    public void Shot_RPC(Vector3 _vec, float _rot)
    {
        turnStartTime = Time.realtimeSinceStartup;
        if (SingletonCustom<MainScreenManager>.Instance != null)
        {
            SingletonCustom<MainScreenManager>.Instance.ShowTimeObj(false);
        }

        if (PhotonNetwork.isMasterClient)
        {
            for (int j = 0; j < mPlayerNum; j++)
            {
                mEraser[j].GetRigid().constraints = RigidbodyConstraints.None;
            }
        }

        if (mNowTurn == (int)OnlineState.PLAYER_NUM.PLAYER_1)
        {
            mMoveFlg[mNowTurn] = true;
            mEraser[mNowTurn].STATE_STOP_CHECK();

            if (CalcManager.mCalcVector3 != Vector3.zero)
            {
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP);
            }
        }
        // 片方だけ飛ばす処理でないなら
        else
        {
            if (OnlineState.GetMyPlayerNum() != OnlineState.PLAYER_NUM.PLAYER_2)
            {
                // 相手のパックは受け取ったので向きは反転させてあげる、相手の投稿時も特殊計算してるため
                _vec *= -1f;

                mEraser[mNowTurn].GetRigid().velocity = _vec;



                CalcManager.mCalcVector3.y = _rot;
                CalcManager.mCalcVector3.x = 0f;
                CalcManager.mCalcVector3.z = 0f;

#if UNITY_IPHONE
            mEraser[mNowTurn].GetRigid().angularVelocity = CalcManager.mCalcVector3;
#endif

#if UNITY_ANDROID
                mEraser[mNowTurn].GetRigid().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
                mEraser[mNowTurn].GetRigid().angularVelocity = CalcManager.mCalcVector3;
#endif
            }

            mMoveFlg[mNowTurn] = true;

            mEraser[mNowTurn].STATE_STOP_CHECK();

            if (CalcManager.mCalcVector3 != Vector3.zero)
            {
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP);
            }

            mTurnTime = TURN_TIME_LIMIT;
        }
    }

    public void Shot(Vector3 _vec, float _rot)
    {
        turnStartTime = Time.realtimeSinceStartup;
        SingletonCustom<MainScreenManager>.Instance.ShowTimeObj(false);
        mTurnTime = TURN_TIME_LIMIT;
        mEraser[0].ShowTrailEffect(true);
        mEraser[1].ShowTrailEffect(true);

        // 飛ばしたのを相手に送信
        photonView.RPC("Shot_RPC", PhotonTargets.Others, new object[] { _vec, _rot });

        if (CalcManager.mCalcVector3 != Vector3.zero)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP);
        }
    }


    //ターン開始処理
    [PunRPC]
    public void ChangeNextTurn_RPC()
    {
        Debug.Log("++++++++++++++++++++++++++++++++++++++++++" + System.DateTime.Now.ToShortTimeString());

        if (mGameEndFlg)
        {
            return;
        }

        turnStartTime = Time.realtimeSinceStartup;
        SingletonCustom<MainScreenManager>.Instance.ShowTimeObj(true);

        //重量を基礎値に戻しておく
        mEraser[mNowTurn].GetRigid().mass = mEraser[mNowTurn].defaultMass;

        mNowTurn++;
        if (mNowTurn >= 2)
        {
            mNowTurn = 0;
        }

        for (int i = 0; i < mPlayerNum; i++)
        {
            mMultiEraserSpeed[i] += ONLINE_TURN_SPEED_UP;
        }

        // ターン経過毎に重さを増やす
        saveMass += ONLINE_TURN_POWER_UP;
        mEraser[mNowTurn].GetRigid().mass += saveMass;

        // ターン数で強制終了
        turnNum++;
        if (turnNum > UPPER_LIMIT_TURN && deadCheckNum == 0)
        {
            mWinPlayer = PLAYER_TYPE.NONE;
            GameOver();
            return;
        }

        ChangeTurn();
    }

    //ターン終了処理
    private void ChangeNextTurn()
    {
        Debug.Log("--------ChangeNextTurn呼ばれた");
        turnChangeInterval = 3f;
        photonView.RPC("ChangeNextTurn_RPC", PhotonTargets.AllViaServer, new object[] { });
    }


    private void ChangeTurn()
    {
        mEraser[mNowTurn].STATE_STANDBY();
        //相手ターンと自分のターンが始まる時と両方カットインを出して片方は消す
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && !mGameEndFlg)
            SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn(mNowTurn);

        mTurnTime = TURN_TIME_LIMIT;
        mMidstChangeTurnFlg = false;

        mMidstDropTime = 0f;
    }




    public void STATE_ERASER_APPER()
    {
        for (int i = 0; i < mPlayerNum; i++)
        {
            mEraser[i].STATE_APPER();
            mStockEraserNum[i]--;

            if (mSingleStartFlg && i == 0)
            {
                mStockEraserNum[i]++;
            }

            mStockEraser[i, mStockEraserNum[i]].SetActive(false);

        }

        //Forの外に置かないと1個分しか実行されないぞ
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mSingleStartFlg = true;
        }

        for (int i = 0; i < mPlayerNum; i++)
        {
            if(Scene_Main.IsOnlineBattle())
                mEraser[i].SetEraserCreateAnchor(mStageManager.GetEraserCreateAnchor(i));
        }
    }


    public void SetEraser(MainObjectEraser[] _eraser)
    {
        mEraser = _eraser;

        for (int i = 0; i < mPlayerNum; i++)
        {
            mEraser[i].SetPlayerNo(i);
        }
    }

    public MainObjectEraser GetEraser(int _no)
    {
        return mEraser[_no];
    }

    public void SetPlayerNum(int _num)
    {
        mPlayerNum = _num;
    }

    public int GetPlayerNum()
    {
        return mPlayerNum;
    }

    //ゲームオーバーかどうかをチェックする
    public bool GetGameOverFlg()
    {
        return mGameOverFlg;
    }

    //ゲームがクリアしているかどうかをチェック
    public bool GetGameClearFlg()
    {
        return mGameClearFlg;
    }


    //ゲームのスタートだよ(演出中は止める)
    public void SetGameStartFlg(bool _flg)
    {
        mGameStartFlg = _flg;
    }

    //ゲームのスタートだよ(演出中は止める)
    public bool GetGameStartFlg()
    {
        return mGameStartFlg;
    }

    //特殊なステージなんかの時にガイドラインを伸ばすために使うよ
    public void GuideLineLengthen(float _mag)
    {
        GUIDE_LINE_CHECK_LENGTH *= _mag;
    }

    //今どっちのプレイヤーが行動できるか
    public void SetNowTurn(PLAYER_TYPE _player)
    {
        mNowTurn = (int)_player;
    }
    public int GetNowTurn()
    {
        return mNowTurn;
    }

    public PLAYER_TYPE GetWinPlayer()
    {
        return mWinPlayer;
    }

    public bool GetGameEndFlg()
    {
        return mGameEndFlg;
    }

    public void SetEraserMoveFlg(int _eraserNo, bool _flg)
    {
        mMoveFlg[_eraserNo] = _flg;
    }

    public bool GetEraserMoveFlg(int _eraserNo)
    {
        return mMoveFlg[_eraserNo];
    }

    public void SetEraserStandBy(int _eraserNo)
    {
        mEraser[_eraserNo].STATE_STANDBY();
    }

    public bool IsEraserStandBy(int _eraserNo)
    {
        return mEraser[_eraserNo].IsStandby();
    }


    public float GetMassCorrection()
    {
        return mArtificialIntelligence.GetMassCorrection(mAiType);
    }


    /***************************************************
     * ShowPuckArrow
     *
     * 関数説明：
     * パックの矢印表示
     *
     * 引数：
     * 変更点用の消しゴムのスピード
     *
     * 戻り値：
     * なし
     *
    ***************************************************/
    public void ShowPuckArrow(float _speed)
    {
        if (!mPuckArrow.gameObject.activeSelf)
            return;


        if (mEraserNowPos != mEraser[mNowTurn].transform.position)
        {
            mEraserNowPos = mEraser[mNowTurn].transform.position;
            mEraserScreenPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().
                ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(
                    mEraser[mNowTurn].transform.position));
            mPuckArrow.transform.position = mEraserScreenPos;
        }

        mPuckArrow.ScaleY =
            mPuckArrowDefScale.y + (SingletonCustom<TouchManager>.Instance.MoveLength(0) >
            _speed * ARROW_SCALE ?
            _speed * ARROW_SCALE : SingletonCustom<TouchManager>.Instance.MoveLength(0)) / _speed * ARROW_SCALE / 1.5f;


        mPuckArrow.transform.SetLocalEulerAnglesZ(Mathf.Rad2Deg * Mathf.Atan2(mNowTouchPos.y - mFirstTouchPos.y,
            mNowTouchPos.x - mFirstTouchPos.x) + 90f);
    }



    /***************************************************
     * EnemyArrowRot
     *
     * 関数説明：
     * 敵の矢印表示
     * 生成したてのスケール、向き、位置を残りの時間に応じて変更する
     *
     * 引数：
     * なし
     *
     * 戻り値：
     * なし
     *
    ***************************************************/
    public void EnemyArrowRot()
    {
        mEnemyArrowDefScale = mEnemyArrowDefScaleBuf / (m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE);

        // 位置更新
        mEraserScreenPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().
            ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(
                mEraser[mNowTurn].transform.position));
        mEnemyArrow.transform.position = mEraserScreenPos;

        // 角度
        CalcManager.mCalcVector3 =
            SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().
                ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(
                    mEraser[mNowTurn].transform.position +
                    (mArtificialIntelligence.GetMoveDir() * GUIDE_LINE_CHECK_LENGTH)));

        mEnemyArrowRot = Mathf.Rad2Deg *
                        Mathf.Atan2(mEraserScreenPos.y - CalcManager.mCalcVector3.y,
                             mEraserScreenPos.x - CalcManager.mCalcVector3.x) +
                        90f;
        mEnemyArrow.transform.rotation = Quaternion.Euler(0f, 0f, mEnemyArrowRot + Random.Range(-ENEMY_ARROW_FLUCTUATIOS, ENEMY_ARROW_FLUCTUATIOS));

        mFluctuatiosTime = 0f;
        mFluctuatiosSpeed = Random.Range(FLUCTUATIOS_MAX_SPEED * 0.5f, FLUCTUATIOS_MAX_SPEED);
    }


    // 弾く時間中
    public void EnemyArrowRotUpdate()
    {
        // ブレ処理
        mFluctuatiosTime += (Time.deltaTime * mFluctuatiosSpeed);
        mEnemyArrow.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(mEnemyArrow.transform.rotation.eulerAngles.z,
            mEnemyArrowRot, mFluctuatiosTime * (PULL_NEED_TIME_MAX / mPullNeedTime)));
    }

    public void EnemyArrowPullWaver()
    {

    }



    //ストックを全て消して全てのプレイヤーの持っているストックの最大数になるまで消しゴムを出す
    public void InitStockEraser()
    {
        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            for (int j = 0; j < mPlayerStockNum; j++)
            {
                if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
                {
                    if (i == 1)
                    {
                        mStockEraserNum[i] = 1;
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("DEFINE_BATTLE", 0) == 0)
                    { //通常の時
                        switch (mPlayerNum)
                        {
                            case 2:
                                mStockEraserNum[i] = mPlayerStockNum;
                                break;
                            case 3:
                                mStockEraserNum[i] = 1;
                                break;
                            case 4:
                                mStockEraserNum[i] = 1;
                                break;
                        }
                    }
                    else
                    { //二進数の時
                        mStockEraserNum[i] = 2;
                    }
                }
                mStockEraser[i, j].SetActive(false);
            }
        }

        for (int i = 0; i < mPlayerNum; i++)
        {
            for (int j = 0; j < mPlayerStockNum; j++)
            {
                mStockEraser[i, j].SetActive(false);
                if (j < mStockEraserNum[i])
                {
                    mStockEraser[i, j].SetActive(true);
                }
            }
        }

        SingletonCustom<MainScreenManager>.Instance.ShowPlayerIcon(mPlayerNum);
    }

    //消しゴムをタッチして色々な数値の保存
    private void TouchEraser(int _playerNo)
    {
        if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(
            TouchManager.TOUCH_TYPE.DOWN, 0))
        {
            if (SingletonCustom<TouchManager>.Instance.GetTouchPos(
                TouchManager.TOUCH_TYPE.MAX, 0).y < 100)
            {
                return;
            }

            mFirstTouchPos = SingletonCustom<TouchManager>.Instance.GetTouchPos(
                TouchManager.TOUCH_TYPE.MAX, 0);

            mTouchFlg = true;

            mPuckArrowDefScale = mPuckArrowDefScaleBuf / (m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE);
        }

        mNowTouchPos = SingletonCustom<TouchManager>.Instance.GetTouchPos(
            TouchManager.TOUCH_TYPE.MAX, 0);
    }


    public IEnumerator DestroyEraserEffect(float _waitTime = 0f)
    {
        yield return new WaitForSeconds(_waitTime);
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            for (int i = 0; i < 2; i++)
            {
                mEraser[i].DestroyEffect();
            }
        }
        mStockMoveEffect.gameObject.SetActive(false);
    }




    /***************************************************
     * GetEraserRot
     *
     * 関数説明：
     * 消しゴムの回転量を取得する関数
     * タッチ開始基準と移動終了座標から方向ベクトルを求め
     * 指から見た消しゴムの位置ベクトルを求め
     * 2つのベクトルの外積を求める
     * そのままプレイヤーの向きからどの方向に行くかが分かる
     * 右回転  +方向
     * 左回転  -方向
     *
     * 引数：
     * なし
     *
     * 戻り値：
     * (float)外積の結果を入れる
     *
    ***************************************************/
    private float GetEraserRot()
    {
        Vector3 vecA = (mFirstTouchPos - mNowTouchPos).normalized;
        Vector3 vecB = (SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().
            ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser[mNowTurn].gameObject.transform.position)) - mNowTouchPos).normalized;
        return CalcManager.Vec2Cross(vecA, vecB);
    }

    public void DebugNextAreaButton()
    {
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mGameEndFlg = true;
            mWinPlayer = PLAYER_TYPE.PLAYER_1;
            StartCoroutine(DestroyEraserEffect(2.5f));
        }
    }

    public void DebugAdd5AreaButton()
    {
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mGameEndFlg = true;
            mWinPlayer = PLAYER_TYPE.PLAYER_1;
            StartCoroutine(DestroyEraserEffect(2.5f));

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

    public void DebugAdd10AreaButton()
    {
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mGameEndFlg = true;
            mWinPlayer = PLAYER_TYPE.PLAYER_1;
            StartCoroutine(DestroyEraserEffect(2.5f));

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

    public void Set3DCamera(Camera _camera)
    {
        m3DCamera = _camera;
    }

    public MainStageManager GetStageManager()
    {
        return mMainStageManager;
    }



    public void IconPushCallBack(int _iconNo)
    {
        // チューリップまたは新顔が出来ないなら押せないように
        if (OnlineState.playerDataList[(int)OnlineState.GetRivalPlayerNum()].maxStageNo < 25)
        {
            if (_iconNo == (int)IconMessageManager.TYPE.ICON3)
            {
                _iconNo = (int)IconMessageManager.TYPE.ICON2;
            }
            if (_iconNo == (int)IconMessageManager.TYPE.ICON4)
            {
                _iconNo = (int)IconMessageManager.TYPE.ICON1;
            }
        }
        photonView.RPC("ShowIcon_RPC", PhotonTargets.Others
            , new object[] { (int)OnlineState.GetMyPlayerNum(), _iconNo });
    }

    [PunRPC]
    public void ShowIcon_RPC(int _player, int _iconNo)
    {
        SingletonCustomPhoton<IconMessageManager>.Instance.ShowIcon(_player, _iconNo);
    }



    IEnumerator _Discconect()
    {

        if (OnlineState.disconnectLoseFlg)
        {

        }
        else
        {
            // 優先度は相手のゲーム開始信号に委ねる
            PlayerPrefs.SetInt(TitleBattleConnect.PREF_BATTLE_FLG, 0);
        }

        // 切断後少し溜めてから省く
        yield return new WaitForSeconds(4f);

        // 切断した時はもう勝負がつかないので戻る
        if (OnlineState.disconnectLoseFlg)
        {
            SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE
         , LoadingManager.FADE_TYPE.OUT, false);
            PhotonNetwork.DestroyAll();
            PhotonNetwork.Disconnect();
        }
        else
        {
            // ゲーム開始処理書きたくないので条件見ましょう
            if (!initPhoton)
            {
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE
                       , LoadingManager.FADE_TYPE.OUT, false);

                PhotonNetwork.DestroyAll();
                PhotonNetwork.Disconnect();
            }
            else
            {
                mWinPlayer = (PLAYER_TYPE)OnlineState.GetMyPlayerNum();
                GameOver();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // 再開したらフラグを立てる
        if (!pauseStatus)
        {
            resumeFlg = true;
            resumeTime = 3f;
        }
    }


}
