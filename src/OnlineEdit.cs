/*
 * Screen for choosing the eraser kind and colour used in online play. Show copies kindEraser,
 * differentColor and editEraser from sceneOnline.myData into work fields. Each ClickList handler
 * runs ChangeColor and then CreateSelectEraser, which write the tapped kind and colour into myData
 * straight away and build a still preview under mSelectEraserAnchor. ClickReturn writes the work
 * copies back before going to the profile, so it drops those taps, while ClickChange goes to the
 * profile and keeps them. The arrow handlers move page and wrap it within 0..pageMax, and Hide
 * slides four frames off screen and turns Frame off after the given delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnlineEdit : MonoBehaviour {
	/// <summary>
	/// Turned off by HideInvoke once the delay given to Hide has passed.
	/// </summary>
	[SerializeField]private GameObject Frame;
	//外部のReturnSceneからシーン戻ってくるときに、前にユーザーが選択した画像で戻ってくるために
	[SerializeField]private Scene_Online sceneOnline;// 戻り値で利用

	/// <summary>
	/// Holds the current preview instance, which is destroyed and rebuilt on every list tap.
	/// </summary>
	private GameObject mSelectEraserObj;
	[SerializeField]
	private GameObject	mSelectEraserAnchor;
	[SerializeField]
	private OnlineSelectList[] onlineSelectList;
	public List<int> openEraserList;
	// 決定して次画面へ遷移するときに次画面に渡す値
	private int workEraser;
	/// <summary>
	/// Snapshot taken by Show and written back only by ClickReturn.
	/// </summary>
	private int workColor;
	private string workEditData;
	// 現在のページ
	private int page;
	// 繰り返し回数
	private int pageMax;

	private enum PLAYER_TYPE {
		NONE = -1,
		PLAYER_1,
		PLAYER_2,
		PLAYER_3,
		PLAYER_4,
	}

	[SerializeField]private GameObject selectobj; //選択消しゴムの白枠（オブジェクト）の格納用
	[SerializeField]private GameObject textFrame;
	[SerializeField]private GameObject eraserFrame;
	[SerializeField]private GameObject selectFrame;
	[SerializeField]private GameObject buttonFrame;
	/// <summary>
	/// Taken from each new preview's MainObjectEraser and destroyed before it is replaced.
	/// </summary>
	private GameObject onlineRewardEffect;//リワードのエフェクト

	private GameObject[] createObjList; //Randomの変身元
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// 戻るボタン
	/// シーン遷移の前にワークにセーブする
	/// </summary>
	void ClickReturn()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );

		// 次画面で利用される情報をワークに格納する
		sceneOnline.myData.kindEraser = workEraser;
		sceneOnline.myData.differentColor = workColor;
		// This runs before ToProfile so that the profile screen reads the restored values.
		sceneOnline.myData.editEraser = workEditData;

		sceneOnline.ToProfile( 0.5f );
	}

	void ClickSelect()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		sceneOnline.ToSelect( 0.5f );
	}

	void ClickChange()
	{
		// Unlike ClickReturn, this leaves in myData the kind and colour set by the last list tap.
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
		sceneOnline.ToProfile( 0.5f );

	}

	void ClickArrowRight()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		page++;

		// Example: with pageMax 3, a press on page 3 gives 4, which wraps to 0.
		if (page > pageMax) {
			page = 0;
		}
		ChangePage();
	}

	// 一気に2つ進む
	void ClickArrowRight2()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		int old = page;
		page += 2;
		
		// Example: with pageMax 5, a press on page 4 gives 6, which stops on 5. The next press has
		// old 5 and wraps to 0, so the last page is never skipped over.
		if (page > pageMax) {
			// 今の格納値が最後の値なら最初に初期化
			if( old == pageMax ) {
				page = 0;
			} else {
				page = pageMax;
			}
		}
		ChangePage();
	}

	void ClickArrowLeft()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		page--;

		if (page < 0) {
			page = pageMax;
		}
		ChangePage();
	}

	// 一気に2つ進む
	void ClickArrowLeft2()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		int old = page;
		page -= 2;
		// Mirrors the right jump: from page 1 it stops on 0, and from 0 it wraps to pageMax.
		if (page < 0) {
			// 今の格納値が最初の値なら最後尾に初期化
			if( old == 0 ) {
				page = pageMax;
			} else {
				page = 0;
			}
		}
		ChangePage();
	}

	// ボタンが押されたら再読み込み
	void ChangePage()
	{
	}

	public void Show()
	{
		// Keeps the eraser held on opening; ClickReturn puts it back.
		workEraser = sceneOnline.myData.kindEraser;
		workColor = sceneOnline.myData.differentColor;
		workEditData = sceneOnline.myData.editEraser;
	}

	private void ShowInit()
	{
		// These are the same off-screen offsets that Hide moves the frames to, so ShowInvoke can
		// then slide all four to the origin.
		textFrame.transform.localPosition = new Vector3( 0,400,textFrame.transform.localPosition.z );
		eraserFrame.transform.localPosition = new Vector3( 0,640,eraserFrame.transform.localPosition.z );
		selectFrame.transform.localPosition = new Vector3( 0,-800,selectFrame.transform.localPosition.z );
		buttonFrame.transform.localPosition = new Vector3( 0,-300,buttonFrame.transform.localPosition.z );
	}

	private void ShowInvoke()
	{
		iTween.MoveTo( textFrame , iTween.Hash( "x", 0, "y", 0, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( eraserFrame , iTween.Hash( "x", 0, "y", 0, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( selectFrame , iTween.Hash( "x", 0, "y", 0, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( buttonFrame , iTween.Hash( "x", 0, "y", 0, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
	}
	
	public void Hide( float time )
	{
		// The slides always take 0.4 seconds, so a time shorter than that turns Frame off before
		// they finish.
		iTween.MoveTo( textFrame , iTween.Hash( "x", 0, "y", 400f, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( eraserFrame , iTween.Hash( "x", 0, "y", 640f, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( selectFrame , iTween.Hash( "x", 0, "y", -800f, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( buttonFrame , iTween.Hash( "x", 0, "y", -300f, "time", 0.4f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		// Invoked by name, like the other delayed calls.
		Invoke( "HideInvoke" , time );
	}
	
	private void HideInvoke()
	{
		Frame.SetActive( false );
	}
	
	// ボタンが押されたときのアクション
	void ClickList0()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		// ChangeColor must come first, because it compares the tapped index with the kind held
		// before this tap, which CreateSelectEraser then overwrites. The same three steps repeat
		// in each ClickList handler, one for each of the twelve array slots.
		ChangeColor(onlineSelectList[0].GetIndex());
		CreateSelectEraser( onlineSelectList[0].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[0].transform.position.x,onlineSelectList[0].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList1()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[1].GetIndex());
		CreateSelectEraser( onlineSelectList[1].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[1].transform.position.x,onlineSelectList[1].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）

	}
	void ClickList2()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[2].GetIndex());
		CreateSelectEraser( onlineSelectList[2].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[2].transform.position.x,onlineSelectList[2].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList3()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[3].GetIndex());
		CreateSelectEraser( onlineSelectList[3].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[3].transform.position.x,onlineSelectList[3].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList4()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[4].GetIndex());
		CreateSelectEraser( onlineSelectList[4].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[4].transform.position.x,onlineSelectList[4].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList5()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[5].GetIndex());
		CreateSelectEraser( onlineSelectList[5].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[5].transform.position.x,onlineSelectList[5].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList6()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[6].GetIndex());
		CreateSelectEraser( onlineSelectList[6].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[6].transform.position.x,onlineSelectList[6].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList7()
	{
		// タップした消しゴムを反映する
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[7].GetIndex());
		CreateSelectEraser( onlineSelectList[7].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[7].transform.position.x,onlineSelectList[7].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList8()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[8].GetIndex());
		CreateSelectEraser( onlineSelectList[8].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[8].transform.position.x,onlineSelectList[8].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList9()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[9].GetIndex());
		CreateSelectEraser( onlineSelectList[9].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[9].transform.position.x,onlineSelectList[9].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	void ClickList10()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[10].GetIndex());
		CreateSelectEraser( onlineSelectList[10].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[10].transform.position.x,onlineSelectList[10].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}

	void ClickList11()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		ChangeColor(onlineSelectList[11].GetIndex());
		CreateSelectEraser( onlineSelectList[11].GetIndex() );
		selectobj.transform.position = new Vector3( onlineSelectList[11].transform.position.x,onlineSelectList[11].transform.position.y,selectobj.transform.position.z );//消しゴム選択時に白枠を非表示から表示にする（座標移動を表示と同じタイミングで行わないと白枠がその場で大きくなる）
	}
	
	// 色変更処理
	private void ChangeColor( int index ) {
		// 色違いがアンロックされてないなら０を入れて置く
		if( !GameSaveData.IsEraserUnlock( index , GameSaveData.ERASER_COLOR_TYPE.COLOR1 ) ) {
			sceneOnline.myData.differentColor = 0;
			return;
		}

		// 今と一緒なら入れ替えて、
		// 今と違うなら変更して
		if( index == sceneOnline.myData.kindEraser ) {
			// Example: holding kind 7 in colour 0 with its variant unlocked, tapping 7 gives
			// colour 1, tapping 7 again gives 0, and tapping 6 gives 0.
			if( sceneOnline.myData.differentColor == 0 ) {
				sceneOnline.myData.differentColor = 1;
			} else {
				sceneOnline.myData.differentColor = 0;
			}
		} else {
			sceneOnline.myData.differentColor = 0;
		}
	}
	
	
	/// <summary>
	/// 消しゴムの選択
	/// </summary>
	/// <param name="_no">消しゴム番号</param>
	private void CreateSelectEraser( int _no )
	{
		// The tapped eraser becomes the one held, after ChangeColor has compared against the previous one.
		sceneOnline.myData.kindEraser = _no;

		//消しゴムが選択されたら表示する
		selectobj.GetComponent<Renderer>().enabled = true;

		//前に生成していたオブジェクトは削除する
		if (mSelectEraserObj != null)
		{
			// Unity's Destroy takes effect at the end of the frame, so the old preview is gone by
			// the next frame.
			Destroy(mSelectEraserObj);
		}
		// The preview of the tapped eraser, in the colour ChangeColor just set, under the anchor.
		mSelectEraserObj = Instantiate( SingletonCustom<GlobalEraserManager>.Instance.GetEraser( _no, sceneOnline.myData.differentColor != 0 ).gameObject, mSelectEraserAnchor.transform );

		// GetInt returns 0 when the key is missing, so the recolour runs only once the flag has
		// been stored as 1; otherwise the preview keeps the colour from GetEraser.
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1) {
			mSelectEraserObj.GetComponent<MainObjectEraser>().ChangeEraserColor(true, 
                                                                                (GameSaveData.ERASER_COLOR_TYPE)PuckStatusManager.GetUseEraserColor(),
                                                                                1
                                                                                );   	// シングルプレイ用
		} else {
		}

		// 物理演算を切る
		Destroy( mSelectEraserObj.GetComponent<Rigidbody>() );
		// The prefab must have a child named Effect, or Find returns null and reading gameObject
		// throws.
		Destroy( mSelectEraserObj.transform.Find( "Effect" ).gameObject );
		// Destroy is deferred to the end of the frame, so the GetComponent calls on
		// MainObjectEraser below still find the component.
		Destroy( mSelectEraserObj.GetComponent<MainObjectEraser>() );
		// mCalcVector3 is a shared static scratch vector, so it is filled just before use and read
		// at once.
		CalcManager.mCalcVector3.x = 40;
		CalcManager.mCalcVector3.y = 240;
		CalcManager.mCalcVector3.z = 20;
		// Turns the preview by the Euler angles 40, 240 and 20 around world axes.
		mSelectEraserObj.transform.Rotate( CalcManager.mCalcVector3, Space.World );

		// 前のエフェクトを破壊
		if( onlineRewardEffect != null ) {
			Destroy( onlineRewardEffect );
		}
		// リワードで使われるエフェクトを取得
		onlineRewardEffect = mSelectEraserObj.GetComponent<MainObjectEraser>().GetOnlineRewardEffect();
		// The reward effect is shown on the preview just built, and onlineRewardEffect now refers
		// to it.
		mSelectEraserObj.GetComponent<MainObjectEraser>().ShowOnlineRewardEffect( true );
	}
}
