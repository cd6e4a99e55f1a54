/*
 * Scrolls a UI Text to the left, marquee style, but only when its preferred width exceeds
 * VIEW_SIZE. OnEnable and any change of the text reset the delay timer and put the text back at
 * the x saved in Awake, with y forced to 0. Once START_INTERVAL has run out, Update moves the text
 * every frame and wraps it back when it has fully passed.
 */
using UnityEngine;
using UnityEngine.UI;

/* 
 * タイトルスクロールテキスト
 */
public class NativeAdScrollText : MonoBehaviour
{
    //========================================
    #region インスペクタ用クラス変数
    // スクロールテキスト
    [SerializeField]
    [Header( "タイトルテキスト" )]
    private Text mText;

    // スクロールスピード
    [SerializeField]
    [Header( "スクロール速度" )]
    private float SCROLL_SPEED;

    // 表示サイズ
    [SerializeField]
    [Header( "表示サイズ" )]
    private float VIEW_SIZE;

    // 初期遅延時間
    [SerializeField]
    [Header( "初期遅延時間" )]
    private float START_INTERVAL;
    #endregion


    //========================================
    #region クラス変数
    // テキストの長さ
    private float mTextLength;

    // 初期座標
    private float mPosXDef;

    // 初期遅延時間.
    private float mStartInterval;

    // 1文字前の表示テキスト
    private string mShowText;
    #endregion


    //========================================
    #region メンバ関数
    void Awake()
    {
        // Captured once, so every reset returns the text to this x.
        mPosXDef = mText.rectTransform.localPosition.x;
    }

    void OnEnable()
    {
        // 0になったら流れ始める.
        mStartInterval = START_INTERVAL;

        // 表示文章更新処理
        mShowText = mText.text;

        // 原点に移動.
        mText.rectTransform.localPosition = new Vector3( mPosXDef, 0, mText.rectTransform.localPosition.z );
    }

    // Update is called once per frame
    void Update()
    {
        // 表示文言が更新されていたら.
        if( mShowText != mText.text )
        {
            // 0になったら流れ始める.
            mStartInterval = START_INTERVAL;

            // 表示文章更新処理
            mShowText = mText.text;

            // 原点に移動.
            mText.rectTransform.localPosition = new Vector3( mPosXDef, 0, mText.rectTransform.localPosition.z );
            return;
        }

        // スクロールすべき文章ではない.
        if( mText.preferredWidth <= VIEW_SIZE )
        {
            return;
        }

        // まだ表示する時間ではない.
        if( mStartInterval >= 0 )
        {
            // タイマー減算処理.
            mStartInterval -= Time.deltaTime;
            // Scrolling starts only after the timer goes negative, so a START_INTERVAL of 0 still
            // waits one frame.
            return;
        }

        // 移動量の計算.
        mText.rectTransform.Translate( -SCROLL_SPEED * Time.deltaTime, 0, 0 );

        // 移動量が文章の長さを超えた場合に位置を補正する.
        if( mText.rectTransform.localPosition.x - mPosXDef <= -mText.preferredWidth )
        {
            // Wraps once the text has moved left by its own width. With width 300 and start x 0,
            // at x -300 it jumps to VIEW_SIZE*0.5, an absolute x not offset by mPosXDef.
            mText.rectTransform.localPosition = new Vector3( VIEW_SIZE * 0.5f, 0, mText.rectTransform.localPosition.z );
        }
    }
    #endregion
}
