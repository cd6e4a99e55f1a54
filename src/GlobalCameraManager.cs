/*
 * Computes a viewport rectangle that fits the 750×1334 reference resolution inside the screen
 * while keeping its aspect ratio, then centres it. Awake feeds in the real screen size once.
 * Cameras pick up the result through SetCameraGlobalRect. The same pixel size is passed to
 * AdManager. Window sizes come from two anchor transforms, not from the screen.
 */
using UnityEngine;

public class GlobalCameraManager : SingletonCustom<GlobalCameraManager>
{

    /// <summary>
    /// デフォルトの画面サイズに対するエリア
    /// </summary>
    Rect mGlobalRect;

    //スクリーンサイズ
    int mScreenWidth = 0;
    int mScreenHeight = 0;
    bool mSreenInitFlg = false;

    public Transform mLeftBottomAnchor;
    public Transform mRightTopAnchor;

    public bool SHOW_WINDOW_SIZE   = false;
    public tk2dTextMesh mWindowWidthText;
    public tk2dTextMesh mWindowHeightText;

    //----------------
    // カメラ
    //----------------
    public tk2dCamera mMainCamera;

    //最初に設定する基準解像度
    private Vector2 STANDARD_RESOLUTION = new Vector2(750, 1334);

    public GlobalCameraManager()
    {
    }

    public void Awake() {

        SetInit(Screen.width, Screen.height);

        //確認用に画面サイズを表示する
        if(SHOW_WINDOW_SIZE)
        {
            mWindowWidthText.gameObject.SetActive(true);
            mWindowHeightText.gameObject.SetActive(true);

            mWindowWidthText.text  = "Width   : " + GetWindowWidth();
            mWindowHeightText.text = "Height : " + GetWindowHeight();
        }
        
    }


    public void SetInit(int _width, int _heiht) {

        // Only the first call takes effect; later calls are ignored even with a different size.
        if (mSreenInitFlg) return;

        mScreenWidth = _width;
        mScreenHeight = _heiht;

        mSreenInitFlg = true;

        ViewSetting();
    }

    //カメラの初期化
    private void ViewSetting()
    {

        mGlobalRect = new Rect(0, 0, 1, 1);

        //基準解像度の比率を保ったまま画面に収まる描画範囲を計算する

        float hbi = (mScreenWidth  / STANDARD_RESOLUTION.x);
        float vbi = (mScreenHeight / STANDARD_RESOLUTION.y);
        
        // The smaller ratio is used so that both dimensions fit. For example, on a 1125×2436
        // screen: hbi is 1.5 and vbi is about 1.826, so bbi is 1.5. That gives w1 = 1125 and h1 =
        // 2001.
        float bbi = ((hbi <= vbi)) ? hbi : vbi;
        
        float w1 = STANDARD_RESOLUTION.x * bbi;
        float h1 = STANDARD_RESOLUTION.y * bbi;
        
        float w2 = w1 / mScreenWidth;
        float h2 = h1 / mScreenHeight;
        
        // Continuing the example: w2 is 1 and h2 is about 0.8214, so the rect is (0, 0.0893, 1,
        // 0.8214), with equal bands above and below.
        mGlobalRect = new Rect((1.0f - w2) / 2, (1.0f - h2) / 2, w2, h2);


		//広告のサイズをゲームの画面サイズに適応する．
		AdManager.SetGameScreenWidth (w1);
		// The values passed here are the fitted size in screen pixels, not viewport fractions.
		AdManager.SetGameScreenHeight (h1);
    }

    // カメラの描画範囲を変更する
    public void SetCameraGlobalRect( Camera _camera ) {

        _camera.rect = mGlobalRect;
    }

    // 画面の描画領域を変更する
    public void SetGlobalRect(Rect _rect)
    {
        // Only replaces the stored rect. A camera keeps its old rect until SetCameraGlobalRect is
        // called again.
        mGlobalRect = _rect;
    }

    // 描画領域を取得
    public Rect GetGlobalRect()
    {
        return mGlobalRect;
    }

    /// <summary>
    ///アンカー間のサイズを取得
    /// </summary>
    /// <returns>スクリーンのWidth HEIGHT</returns>
    public Vector3 GetWindowSize() {
        // The result is a world-space difference between the anchors, so it depends on where they
        // are placed in the scene.
        return mRightTopAnchor.position - mLeftBottomAnchor.position;
    }

    //デバイスの画面のワイズ
    public float GetWindowWidth()
    {
        return mRightTopAnchor.position.x - mLeftBottomAnchor.position.x;
    }

    //デバイスの画面のハイト
    public float GetWindowHeight()
    {
        return mRightTopAnchor.position.y - mLeftBottomAnchor.position.y;
    }

    /// <summary>
    /// ゲーム画面のサイズを取得
    /// </summary>
    /// <returns></returns>
    public float GetWidth()
    {
        // Returns the fixed reference width, not the device's screen width.
        return STANDARD_RESOLUTION.x;
    }

    public float GetHeight()
    {
        return STANDARD_RESOLUTION.y;
    }

    public tk2dCamera GetMainCamera() {
        return mMainCamera;
    }

}
