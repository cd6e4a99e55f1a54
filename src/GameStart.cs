/*
 * Runs the opening sequence of a match as states on SetState, each timed by mStateTime.
 * STATE_START resets the start texts to full alpha and enters the fall state, where the texts are
 * scaled up one after another and pushed down by rigidbody force for FALL_TIME. The eraser state
 * then slides the erasers, and in battle mode runs them into each other and knocks both away
 * spinning, for ERASER_MOVE_TIME. The destroy state sets the opening turn on MainEraserManager,
 * shows the turn cut-in and the player words, fades the texts over DELETE_TIME and hides texts and
 * erasers before the empty end state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStart : StateBaseClass {

    // PUBLIC
    public float FADE_TIME = 0.3f;      // テキストを透明にしていくまで時間
    /// <summary>
    /// Used as a per-text stagger for the scale tween: with 0.2, text 0 starts at once, text 1
    /// after 0.2 s and text 2 after 0.4 s.
    /// </summary>
    public float FADE_DELAY = 0.2f;     // テキストを透明にはじめるディレイ時間
    /// <summary>
    /// Downward force per second; it is multiplied by frame time before being added each frame.
    /// </summary>
    public float FALL_SPEED = 5000f;    // 下に落とす速度
    public float FALL_TIME = 1f;        // 下に落とす時間

    public float ERASER_MOVE_SPEED = 3f;     // エレイザーの移動速度
    /// <summary>
    /// Length of the eraser state, which is left only once mStateTime is strictly greater than
    /// this.
    /// </summary>
    public float ERASER_MOVE_TIME = 2f;      // エレイザーの移動時間

    public float DELETE_TIME = 0.5f;     // 消しラインを消すときの速度
    public float DELETE_DELAY = 0.5f;    // 消しエフェクトが出すときの速度

    public tk2dSpriteController[] mStartText;      // スタート文章
    public tk2dSpriteController[] mStartEraser;     // 始まりのイレイザー
    /// <summary>
    /// Activated and shrunk to zero scale at the moment of the crash.
    /// </summary>
    public tk2dSpriteController[] crashEffect;      // ぶつかる時のエフェクト

    private Vector3 mEraserTargetPos;   // エレイザーを移動して行くポジション
    /// <summary>
    /// Stays false until eraser 1 crosses local x 0 in battle mode; it chooses between the approach
    /// branch and the fly-away branch.
    /// </summary>
    private bool eraserCrashFlg;    // エレイザー同士がぶつかったか？

	// Use this for initialization
	public override void Init ()
    {

	}

    /// <summary>
    /// スタートステートへ
    /// </summary>
    public void STATE_START()
    {
        // 動作部へ移行
        SetState(StateFallTextInit, StateFallText, false);

        // 初期化
        for (int i = 0; i < mStartText.Length; i++)
        {
            mStartText[i].ColorA = 1f;
        }

        // Stores eraser 0's world position mirrored through the origin, for example (3, 1, 0)
        // becomes (-3, -1, 0).
        mEraserTargetPos = mStartEraser[0].gameObject.transform.position * -1;
    }

    /// <summary>
    /// ネクストステージのテキストを落とす初期化
    /// </summary>
    private void StateFallTextInit()
    {
        // テキストを拡大
        for (int i = 0; i < mStartText.Length; i++)
        {
            // Tweens each text to scale 1 over FADE_TIME, one after another by the stagger delay.
            iTween.ScaleTo(mStartText[i].gameObject,
                           iTween.Hash(
                                iTween.PARAM_LIST.X, 1,
                                iTween.PARAM_LIST.Y, 1,
                                iTween.PARAM_LIST.TIME, FADE_TIME,
                                iTween.PARAM_LIST.DELAY, FADE_DELAY * i));
        }
    }

    /// <summary>
    /// ネクストステージのテキストを落とす
    /// </summary>
    private void StateFallText()
    {
        // 落とす
        for (int i = 0; i < mStartText.Length; i++)
        {
            // Force per frame is FALL_SPEED times frame time, for example 5000 × 0.016 = 80 on a
            // 60 fps frame, so each text needs a Rigidbody.
            mStartText[i].gameObject.GetComponent<Rigidbody>().AddForce(Vector3.down.normalized * FALL_SPEED * Time.deltaTime, ForceMode.Force);
        }
        
        // After FALL_TIME the texts are still pushed down, now by the eraser state.
        if (mStateTime >= FALL_TIME)
        {
            SetState(StateEraserCrashInit, StateEraserCrash, false);
        }
    }

    /// <summary>
    /// エレイザー衝突初期化
    /// </summary>
    private void StateEraserCrashInit()
    {


    }

    /// <summary>
    /// エレイザー衝突演出
    /// </summary>
    private void StateEraserCrash()
    {
        // エレーザー同士ぶつける前
        if ( !eraserCrashFlg )
        {
            CalcManager.mCalcVector3 = mStartEraser[0].gameObject.transform.position;
            // Eraser 0 slides left at ERASER_MOVE_SPEED units per second in every mode.
            CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED * Time.deltaTime;
            mStartEraser[0].gameObject.transform.position = CalcManager.mCalcVector3;

            // 二人対戦モードのときだけ
            if (PlayerPrefs.GetInt("DEFINE_BATTLE") == 1)
            {
                CalcManager.mCalcVector3 = mStartEraser[1].gameObject.transform.position;
                CalcManager.mCalcVector3.x += ERASER_MOVE_SPEED * Time.deltaTime;
                mStartEraser[1].gameObject.transform.position = CalcManager.mCalcVector3;

                // ぶつかったか
                if ( mStartEraser[1].gameObject.transform.localPosition.x > 0f)
                {
                    eraserCrashFlg = true;

                    // クラッシュエフェクトを出す
                    for (int i = 0; i < crashEffect.Length; i++)
                    {
                        crashEffect[i].gameObject.SetActive(true);
                        // Each effect is shrunk to zero scale in 0.1 s with an ease-in curve.
                        iTween.ScaleTo(crashEffect[i].gameObject,
                                       iTween.Hash(
                                            iTween.PARAM_LIST.X, 0,
                                            iTween.PARAM_LIST.Y, 0,
                                            iTween.PARAM_LIST.TIME, 0.1f,
                                            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInCubic));
                    }
                }

            }
        }
        // ぶつけたあと
        else
        {
            // After the crash each eraser moves diagonally up at half speed, 1.5 units per second
            // on each axis with the default 3, and spins at 1000 degrees per second, the two in
            // opposite directions.
            CalcManager.mCalcVector3 = mStartEraser[0].gameObject.transform.position;
            CalcManager.mCalcVector3.x += ERASER_MOVE_SPEED * Time.deltaTime * 0.5f ;
            CalcManager.mCalcVector3.y += ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            mStartEraser[0].gameObject.transform.position = CalcManager.mCalcVector3;
            mStartEraser[0].gameObject.transform.Rotate(0f, 0f, -1000f * Time.deltaTime);



            CalcManager.mCalcVector3 = mStartEraser[1].gameObject.transform.position;
            CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            CalcManager.mCalcVector3.y += ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            mStartEraser[1].gameObject.transform.position = CalcManager.mCalcVector3;
            mStartEraser[1].gameObject.transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
        }

        // テキストは落とす動きをさせ続ける
        for (int i = 0; i < mStartText.Length; i++)
        {
            // Pushing goes on here so the texts keep falling through the eraser state.
            mStartText[i].gameObject.GetComponent<Rigidbody>().AddForce(Vector3.down.normalized * FALL_SPEED * Time.deltaTime, ForceMode.Force);
        }


        // 終了判定
        if (mStateTime > ERASER_MOVE_TIME)
        {
            SetState(StateDestroyInit, StateDestroy, false);
        }

    }

    /// <summary>
    /// 消しライン初期化
    /// </summary>
    private void StateDestroyInit()
    {
        // ターンのセット(一人プレイのとき)
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // In single mode the turn is set only when the current scene is MAIN.
            if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.MAIN))
            {
                SingletonCustomPhoton<MainEraserManager>.Instance.SetNowTurn(MainEraserManager.PLAYER_TYPE.PLAYER_1);
                SingletonCustomPhoton<MainEraserManager>.Instance.SetEraserStandBy(0); // ターンセット直後に呼ばないとダメ
            }
        }
        else
        {
            Debug.Log("ターン開始プレイヤー:"+(MainEraserManager.PLAYER_TYPE)GameSaveData.GetStartTurnPlayer());
            // The saved start player number is cast to PLAYER_TYPE for the turn and is also passed
            // unchanged as the standby index.
            SingletonCustomPhoton<MainEraserManager>.Instance.SetNowTurn((MainEraserManager.PLAYER_TYPE)GameSaveData.GetStartTurnPlayer());
            SingletonCustomPhoton<MainEraserManager>.Instance.SetEraserStandBy(GameSaveData.GetStartTurnPlayer()); // ターンセット直後に呼ばないとダメ
        }


        // The turn cut-in appears only when SINGLE_MODE_FLG is 0; any other value skips it.
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
        {
            // ターン演出
            SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn(SingletonCustomPhoton<MainEraserManager>.Instance.GetNowTurn());
        }

        // 定義バトルのときは吹き出したい言葉をだす
        if (PlayerPrefs.GetInt("DEFINE_BATTLE") == 1)
        {
            // Starts two words, player 0 at once and player 1 after 0.2 s, each in its own
            // coroutine.
            for (int i = 0; i < 2; i++)
            {
                StartCoroutine(_ShowWord(i, i * 0.2f));
            }
        }
    }

    /// <summary>
    /// 消しライン消し
    /// </summary>
    private void StateDestroy()
    {
        for (int i = 0; i < mStartText.Length; i++)
        {
            // Fades over DELETE_TIME, and the text is hidden once it is clear.
            mStartText[i].ColorA = 1f - (mStateTime / DELETE_TIME);
        }

        // 次のステートに
        if (mStateTime >= DELETE_TIME)
        {
            // 非アクティブ
            for (int i = 0; i < mStartText.Length; i++)
            {
                mStartText[i].gameObject.SetActive(false);
                // The erasers are hidden inside the text loop, so they are switched off once per
                // text and stay active if mStartText is empty.
                mStartEraser[0].gameObject.SetActive(false);
                mStartEraser[1].gameObject.SetActive(false);
            }

            // Moves to the end state, whose methods do nothing.
            SetState(StateEndInit, StateEnd, false);
        }
    }

    /// <summary>
    /// 終了初期化
    /// </summary>
    private void StateEndInit()
    {

    }

    /// <summary>
    /// 終了後
    /// </summary>
    private void StateEnd()
    {

    }

    /// <summary>
    /// スタート演出の時間を返す
    /// </summary>
    public float GetDirectionTime()
    {
        // The fall, the eraser crash and the fade: with the defaults 1 + 2 + 0.5 = 3.5 seconds.
        return FALL_TIME + ERASER_MOVE_TIME + DELETE_TIME;
    }

    /// <summary>
    /// しゃべらせたい言葉をだす
    /// </summary>
    public IEnumerator _ShowWord(int _playerNo, float _waitTime)
    {
        // Waits the given seconds before showing the word, so each coroutine started from
        // StateDestroyInit runs on its own delay.
        yield return new WaitForSeconds(_waitTime);
        SingletonCustom<MainScreenManager>.Instance.ShowOnlineWord(_playerNo);
    }

}
