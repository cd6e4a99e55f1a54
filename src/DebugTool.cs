/*
 * Shows a frames-per-second readout and a debug text on tk2d text meshes when mDebugTool is set.
 * When it is false, Start deactivates the whole object and both meshes. Each active frame
 * overwrites the debug text with GameSaveData's eraser point value, so text from SetDebugText
 * lasts only one frame.
 */
using UnityEngine;

public class DebugTool : SingletonCustom<DebugTool> {

  public bool	   mDebugTool;	// デバッグオブジェクトの有無で描画するか

	private float 	mOldTime;
	private int 	mFrame;
	private const float INTERVAL = 0.5f;

	public tk2dTextMesh mFPS;

  public tk2dTextMesh mDebugText;		// デバッグ表示用テキストメッシュ

  //////////////////////////////////////////////////////////////////////
  // Name		: Start
  // Article: 開始時処理
  //////////////////////////////////////////////////////////////////////
  private void Start() {
    // このオブジェクトの表示状態を決める
    gameObject.SetActive( mDebugTool );

    // 表示設定
    mFPS.gameObject.SetActive( mDebugTool );
    mDebugText.gameObject.SetActive( mDebugTool );

    // 開始時間記録
    mOldTime = Time.realtimeSinceStartup;  
  }	// Start() ここまで

  //////////////////////////////////////////////////////////////////////
  // Name		: Update
  // Article: 毎フレーム更新
  //////////////////////////////////////////////////////////////////////
  private void Update() {
    if( !mDebugTool ){ return; }

		mFrame++;
		float	now = Time.realtimeSinceStartup;
		float 	deltaTime = now - mOldTime;
		if( deltaTime >= INTERVAL ){
			// Uses real time, which is unaffected by Time.timeScale, averaged over at least 0.5
			// seconds. For example, 30 frames in 0.5 seconds shows 60; the counter then restarts.
			mFPS.text = "FPS : " + (mFrame/deltaTime).ToString();
			mOldTime = Time.realtimeSinceStartup;
			mFrame = 0;
		}

    mDebugText.text = GameSaveData.GetEraserPoint().ToString();

  }	// Update() ここまで

  //////////////////////////////////////////////////////////////////////
  // Name		: SetDebugText
  // Article: デバッグテキストの書き換え
  //////////////////////////////////////////////////////////////////////
  public void SetDebugText( string _text ) {

    mDebugText.text = _text;
  }	// SetDebugText()

}
