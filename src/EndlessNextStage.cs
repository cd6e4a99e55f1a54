/*
 * Plays the between-stage banner in endless play as a small state machine built on SetState, with
 * each state's progress measured by mStateTime. START_DIRECTION picks one of two sequences. For
 * stage numbers not divisible by five, the NEXT STAGE text and stage number slide in from mirrored
 * sides while fading in, then fade out. For multiples of five, a warning sign fades in while its
 * two frame bars slide toward each other, then everything fades out. Both sequences end in the
 * idle StatePause state, which Init also enters, and positions are staged through the shared
 * CalcManager.mCalcVector3 scratch vector.
 */
using UnityEngine;

public class EndlessNextStage : StateBaseClass {

    // PUBLIC
    public float FADE_IN_TIME = 1f;             // フェードイン時間
    /// <summary>
    /// Read only once the fade-in completes, where it is written to mIntervalTime as the state
    /// switches to the fade-out.
    /// </summary>
    public float DIRECTION_DELAY = 0.5f;        // 演出までのタメ時間
    public float FADE_OUT_TIME = 1f;            // フェードアウト時間
    /// <summary>
    /// Starting alpha given to the texts and stage numbers in START_DIRECTION; StateFadeIn replaces
    /// it with its own ramp, which starts near zero.
    /// </summary>
    public float DEF_ALPHA = 0.5f;              // デフォルトのアルファ値

	/// <summary>
	/// Index 0 starts at the move anchor's x and index 1 at the mirrored x, so the two copies of
	/// the text and the number come from opposite sides.
	/// </summary>
	public TextMesh[] mNextText;                // NEXT STAGEテキスト
    public NumberSpriteManager[] mStageNum;     // ステージ数字テキスト
    public tk2dSpriteController mAreaBack;      // エリア背景

    /// <summary>
    /// Only its x is used, as the start x of the index 0 text and number.
    /// </summary>
    public Transform mMoveAnhor;                // 移動アンカー
    /// <summary>
    /// Target x that every NEXT STAGE text tweens to during the fade-in.
    /// </summary>
    public Transform mAreaTextAnchor;           // エリア数移動後のアンカー
    /// <summary>
    /// Target x that every stage number tweens to during the fade-in.
    /// </summary>
    public Transform mStageNumAnchor;           // ステージ数移動後のアンカー

    public tk2dSpriteController mWarningText;   // ワーニングサインテキスト
    public tk2dSpriteController mWarningBack;   // ワーニングサインの背景
    /// <summary>
    /// The warning states move these by index 0 and 1 and pair them with mWarningFrameAnchor by
    /// index, so both arrays need two entries.
    /// </summary>
    public tk2dSpriteController[] mWarningFrame = new tk2dSpriteController[2];  // 枠線
    public Transform[] mWarningFrameAnchor = new Transform[2];                  // 枠の初期位置
    /// <summary>
    /// Units per second each frame bar moves along x in both warning states; frame 0 goes right and
    /// frame 1 goes left.
    /// </summary>
    public float WARNING_FRAME_SPEED = 10f;     // 枠移動スピード
    public float WARNING_FADEIN_TIME = 1f;      // ワーニングフェードイン時間
    public float WARNING_FADEOUT_TIME = 1f;     // ワーニングフェードアウト時間
    /// <summary>
    /// Time spent in the warning fade-in state before switching to the fade-out; with the defaults
    /// it equals FADE_IN_TIME, so the text reaches full alpha on the frame it switches.
    /// </summary>
    public float WARNING_DELAY_TIME = 1f;       // ワーニング演出時間
    /// <summary>
    /// Cap on the warning background alpha during the fade-in, and the scale of that alpha during
    /// the fade-out.
    /// </summary>
    public float WARNING_BACK_ALPHA = 0.75f;    // ワーニング背景アルファ値

    // Use this for initialization
    public override void Init ()
    {
        // Starts idle, so nothing animates until START_DIRECTION is called.
        SetState(StatePause, true);
	}

    public override void Resume()
    {

    }

    /// <summary>
    /// 演出を始める
    /// </summary>
    public void START_DIRECTION( int _areaNum, int _stageNum )
    {
        // Stages 5, 10, 15 and so on, and stage 0, take the warning path; stage 7 gives 7 % 5 = 2
        // and takes the NEXT STAGE path.
        if ( _stageNum % 5 != 0)
        {
            // テキストの初期位置をアンカー地点にする
            // 始め
            CalcManager.mCalcVector3 = mMoveAnhor.position;
            CalcManager.mCalcVector3.y = mNextText[0].transform.position.y;
            CalcManager.mCalcVector3.z = mNextText[0].transform.position.z;
            mNextText[0].transform.position = CalcManager.mCalcVector3;
            // The scratch vector is reused, so y and z are overwritten for the stage number while
            // x stays at the anchor.
            CalcManager.mCalcVector3.y = mStageNum[0].transform.position.y;
            CalcManager.mCalcVector3.z = mStageNum[0].transform.position.z;
            mStageNum[0].transform.position = CalcManager.mCalcVector3;

            // 終わり
            CalcManager.mCalcVector3.x = transform.position.x + (transform.position.x - CalcManager.mCalcVector3.x);
            mStageNum[1].transform.position = CalcManager.mCalcVector3;
            CalcManager.mCalcVector3.y = mNextText[1].transform.position.y;
            CalcManager.mCalcVector3.z = mNextText[1].transform.position.z;
            mNextText[1].transform.position = CalcManager.mCalcVector3;

            // テキストをアクティブにして色を合わせる
            for (int i = 0; i < mNextText.Length; i++)
            {
                mNextText[i].gameObject.SetActive(true);
                // Text colour stays black; only alpha changes through the sequence.
                mNextText[i].color = new Color(0f, 0f, 0f, DEF_ALPHA);
            }

            // テキストをアクティブにしてサイズと背景色を合わせる
            for (int i = 0; i < mStageNum.Length; i++ )
            {
                mStageNum[i].gameObject.SetActive(true);

                // Areas 0, 1 and 2 all select the blue font; any other area number leaves the font
                // as it was.
                switch( _areaNum )
                {
                    case 0:
                        mStageNum[i].SetFont(NumberSpriteManager.FONT_TYPE.TYPE_BLUE);
                        break;
                    case 1:
                        mStageNum[i].SetFont(NumberSpriteManager.FONT_TYPE.TYPE_BLUE);
                        break;
                    case 2:
                        mStageNum[i].SetFont(NumberSpriteManager.FONT_TYPE.TYPE_BLUE);
                        break;
                }

                mStageNum[i].SetNumber( _stageNum.ToString() , 0.8f);
                mStageNum[i].SetAlpha( DEF_ALPHA );
            }

            // 背景
            mAreaBack.gameObject.SetActive( true );

            // ステートをフェードインにして演出開始
            SetState(StateFadeInInit, StateFadeIn, false);
        }
        else
        {
            // Both start transparent so the warning fade-in ramps up from zero.
            mWarningText.ColorA = 0f;
            mWarningBack.ColorA = 0f;

            for (int i = 0; i < mWarningFrame.Length; i++)
            {
                // Frames go back to their anchors every time, because both warning states move
                // them and leave them where they stopped.
                mWarningFrame[i].transform.position = mWarningFrameAnchor[i].transform.position;
                mWarningFrame[i].ColorA = 1f;
            }

            SetState(StateWarningFadeInInit, StateWarningFadeIn, false);
        }
    }

    /// <summary>
    /// フェードイン初期化
    /// </summary>
    void StateFadeInInit()
    {
        // ネクストステージ
        for (int i = 0; i < mNextText.Length; i++)
        {
            // Tweens only x, over the same FADE_IN_TIME as the alpha ramp, so the slide and the
            // fade finish together.
            iTween.MoveTo(
                   mNextText[i].gameObject,
                   iTween.Hash(
                        iTween.PARAM_LIST.X, mAreaTextAnchor.position.x,
                        iTween.PARAM_LIST.TIME, FADE_IN_TIME,
                        iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic
                   )
            );
        }

        // ステージ数
        for (int i = 0; i < mStageNum.Length; i++ )
        {
            iTween.MoveTo(
                   mStageNum[i].gameObject,
                   iTween.Hash(
                        iTween.PARAM_LIST.X, mStageNumAnchor.position.x,
                        iTween.PARAM_LIST.TIME, FADE_IN_TIME,
                        iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic
                   )
            );
        }

        // SE
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.NEXT_AREA);
    }

    /// <summary>
    /// ステージ以降フェードイン
    /// </summary>
    void StateFadeIn()
    {
        // フェードイン
        for (int i = 0; i < mNextText.Length; i++)
        {
            // Alpha is elapsed state time over FADE_IN_TIME: 0.25 s into a 1 s fade gives 0.25.
            mNextText[i].color = new Color(0f, 0f, 0f, mStateTime / FADE_IN_TIME);
        }

        // ステージ数
        for (int i = 0; i < mStageNum.Length; i++)
        {
            mStageNum[i].SetAlpha( mStateTime / FADE_IN_TIME );
        }

        // 背景
        mAreaBack.ColorA = mStateTime / FADE_IN_TIME;

        // 次のステートに
        if (mStateTime >= FADE_IN_TIME)
        {
            // フェードイン後の字
            for (int i = 0; i < mNextText.Length; i++)
            {
                // The last frame's ratio can pass 1, so every element is pinned to exactly 1
                // before the switch.
                mNextText[i].color = new Color(0f, 0f, 0f, 1f);
            }

            // 最終値
            for (int i = 0; i < mStageNum.Length; i++)
            {
                mStageNum[i].SetAlpha(1f);
            }

            mAreaBack.ColorA = 1f;

            SetState(StateFadeOutInit, StateFadeOut, false);
            // DIRECTION_DELAY is written to the base class's mIntervalTime right after the switch
            // to the fade-out state.
            mIntervalTime = DIRECTION_DELAY;
        }
    }

    /// <summary>
    /// フェードアウト初期化
    /// </summary>
    void StateFadeOutInit()
    {

    }

    /// <summary>
    /// ステージ以降フェードアウト
    /// </summary>
    void StateFadeOut()
    {
        // フェードアウト
        for (int i = 0; i < mNextText.Length; i++ )
        {
            // Reverse ramp: 0.25 s into a 1 s fade-out gives alpha 0.75.
            mNextText[i].color = new Color(0f, 0f, 0f, 1f - (mStateTime / FADE_OUT_TIME) );
        }

        // ステージ数
        for (int i = 0; i < mStageNum.Length; i++)
        {
            mStageNum[i].SetAlpha(1f - (mStateTime / FADE_OUT_TIME));
        }

        // 背景
        mAreaBack.ColorA = 1f - (mStateTime / FADE_OUT_TIME);

        // 次のステートに
        if (mStateTime >= FADE_OUT_TIME)
        {
            // フェードアウト後の字
            for (int i = 0; i < mNextText.Length; i++)
            {
                // Pinned to 0 because on the final frame 1 - mStateTime / FADE_OUT_TIME can go
                // below zero.
                mNextText[i].color = new Color(0f, 0f, 0f, 0f);
            }

            // 最終値
            for (int i = 0; i < mStageNum.Length; i++)
            {
                mStageNum[i].SetAlpha(0f);
            }

            mAreaBack.ColorA = 0f;

            // Returns to idle; the objects stay active but fully transparent.
            SetState(StatePause, true);
        }
    }

    /// <summary>
    /// ワーニングフェードイン初期化
    /// </summary>
    void StateWarningFadeInInit()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BOSS_WARNING);
    }

    /// <summary>
    /// ワーニングフェードイン演出
    /// </summary>
    void StateWarningFadeIn()
    {
        // 枠を移動
        CalcManager.mCalcVector3 = mWarningFrame[0].transform.position;
        // Each bar moves by speed times frame time, for example 10 × 0.02 s = 0.2 units on a 50
        // fps frame.
        CalcManager.mCalcVector3.x += WARNING_FRAME_SPEED * Time.deltaTime;
        mWarningFrame[0].transform.position = CalcManager.mCalcVector3;

        CalcManager.mCalcVector3 = mWarningFrame[1].transform.position;
        CalcManager.mCalcVector3.x -= WARNING_FRAME_SPEED * Time.deltaTime;
        mWarningFrame[1].transform.position = CalcManager.mCalcVector3;

        // テキスト表示
        mWarningText.ColorA = mStateTime / FADE_IN_TIME;

        // 背景表示
        mWarningBack.ColorA = mStateTime / FADE_IN_TIME;
        // The background follows the same ramp but is capped: at 0.9 of the way it would be 0.9
        // and is held at 0.75 with the default cap.
        if (mWarningBack.ColorA >= WARNING_BACK_ALPHA) mWarningBack.ColorA = WARNING_BACK_ALPHA;

        // 演出終わった
        if (mStateTime >= FADE_IN_TIME)
        {
            // Snaps to full alpha because the ratio can overshoot on the last frame.
            mWarningText.ColorA = 1f;
        }

        // 演出中
        if (mStateTime >= WARNING_DELAY_TIME)
        {
            // Leaving depends only on WARNING_DELAY_TIME, not on whether the fade-in has reached
            // full alpha.
            SetState(StateWarningFadeOutInit, StateWarningFadeOut, false);
        }
    }

    /// <summary>
    /// ワーニングフェードアウト初期化
    /// </summary>
    public void StateWarningFadeOutInit()
    {

    }

    /// <summary>
    /// ワーニングフェードアウト演出
    /// </summary>
    public void StateWarningFadeOut()
    {
        // 枠を移動
        CalcManager.mCalcVector3 = mWarningFrame[0].transform.position;
        // The frame bars keep sliding in the same directions during the fade-out.
        CalcManager.mCalcVector3.x += WARNING_FRAME_SPEED * Time.deltaTime;
        mWarningFrame[0].transform.position = CalcManager.mCalcVector3;

        CalcManager.mCalcVector3 = mWarningFrame[1].transform.position;
        CalcManager.mCalcVector3.x -= WARNING_FRAME_SPEED * Time.deltaTime;
        mWarningFrame[1].transform.position = CalcManager.mCalcVector3;

        // テキスト表示
        mWarningText.ColorA = 1f - mStateTime / FADE_OUT_TIME;

        // 背景表示
        mWarningBack.ColorA = (1f - mStateTime / FADE_OUT_TIME) * WARNING_BACK_ALPHA;

        // 枠
        for (int i = 0; i < mWarningFrame.Length; i++)
        {
            mWarningFrame[i].ColorA = 1f - mStateTime / FADE_OUT_TIME;
        }

        // 演出終わり
        if (mStateTime >= FADE_OUT_TIME)
        {
            // The text and frames are pinned to zero against overshoot; the background keeps its
            // last computed value.
            mWarningText.ColorA = 0f;
            for (int i = 0; i < mWarningFrame.Length; i++)
            {
                mWarningFrame[i].ColorA = 0f;
            }

            SetState(StatePause, true);
        }
    }

    /// <summary>
    /// Idle state entered by Init and at the end of both sequences.
    /// </summary>
    public void StatePause()
    {
        
    }
}
