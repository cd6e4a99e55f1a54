/*
 * Shows the strike cut-in. StartStrikeCutIn plays an appear effect outside endless play, makes the
 * text opaque, grows its scale from 0 to 1 over TEXT_EXPAND_TIME, and starts the delete-effect
 * coroutine with the same delay the fade uses. Update then counts down TEXT_EXPAND_TIME +
 * FADE_DELAY and fades the text over FADE_TIME; with the defaults it starts fading at 1.3 s and is
 * clear at 1.8 s.
 */
using UnityEngine;

public class StrikeCutIn : SingletonCustom<StrikeCutIn>
{

    public float TEXT_EXPAND_TIME = 0.8f;      // テキストの拡大時間
    public float FADE_DELAY = 0.5f;     // フェイドアウトまでのディレイ時間
    public float FADE_TIME = 0.5f;      // フェイドアウトの時間

    public tk2dSpriteController mCutInText;
    private Vector3 mCutInTextDefPos;

    private Color mFadeColor;

    private bool mChangeColorFlg;
    private float mChangeColorDelay;
    private float mChangeColorTime;

    public ParticleSystem[] mApperEffect;

    public void Awake()
    {

        mFadeColor = Color.white;
        mFadeColor.a = 1;

        mChangeColorFlg = false;
    }

    public void Update()
    {

        // 表示ディレイ
        mChangeColorDelay -= Time.deltaTime;
        if (mChangeColorFlg && mChangeColorDelay <= 0f)
        {
            // 透明度ディレイ
            mChangeColorTime -= Time.deltaTime;
            if (mChangeColorTime <= 0f)
            {
                mCutInText.ColorA = 0f;
                mChangeColorFlg = false;
            }
            else
            {
                // Alpha is the remaining time over FADE_TIME: 0.25 s left of 0.5 gives 0.5.
                mCutInText.ColorA = mChangeColorTime / FADE_TIME;
            }
        }
    }

    public void STATE_STRIKE_CUT_IN()
    {
    }


    public void StartStrikeCutIn()
    {

        // エフェクト
        if (!Scene_Main.mEndlessFlg)
        {
            // The effect index is the selected area number.
            mApperEffect[Main3DObjectManger.GetSelectAreaNo()].Play();
        }

        mCutInText.ColorA = 1f;

        // オブジェクトの初期化
        mChangeColorTime = FADE_TIME;
        mChangeColorDelay = TEXT_EXPAND_TIME + FADE_DELAY;
        mChangeColorFlg = true;

        // 画像の拡大
        iTween.ScaleTo(mCutInText.gameObject,
                        iTween.Hash(
                            iTween.PARAM_LIST.X, 0,
                            iTween.PARAM_LIST.Y, 0,
                            iTween.PARAM_LIST.TIME, 0));

        iTween.ScaleTo(mCutInText.gameObject,
                iTween.Hash(
                    iTween.PARAM_LIST.X, 1,
                    iTween.PARAM_LIST.Y, 1,
                    iTween.PARAM_LIST.TIME, TEXT_EXPAND_TIME));



        // 消しライン消す
        if (Scene_Main.mEndlessFlg)
        {
            // The area number comes from the endless area here and from the selected area
            // otherwise.
            StartCoroutine(DirectionDeleteEffect.Instance._StartDeleteEffect(Scene_Main.GetEndlessAreaNum(), TEXT_EXPAND_TIME + FADE_DELAY));
        }
        else
        {
            StartCoroutine(DirectionDeleteEffect.Instance._StartDeleteEffect(Main3DObjectManger.GetSelectAreaNo(), TEXT_EXPAND_TIME + FADE_DELAY));
        }
    }
}
