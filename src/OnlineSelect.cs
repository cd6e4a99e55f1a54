/*
 * Drives an eraser selection screen that lists unlocked eraser numbers twelve per page across a
 * fixed set of slots. ChangePage fills the slots for the current page and moves the highlight onto
 * the slot holding the eraser now in myData. Each slot's click handler first runs ChangeColor and
 * then CreateSelectEraser, in that order, so the colour toggle can compare against the eraser held
 * before the tap. Show saves the eraser held on opening, so that ClickReturn can put it back,
 * while ClickChange keeps the new choice. ShowInit, ShowInvoke and Hide slide four frames in and
 * out with iTween.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnlineSelect : MonoBehaviour {
	[ SerializeField ]
	private GameObject Frame;

	[ SerializeField ]
	private Scene_Online			sceneOnline;

	private GameObject				mSelectEraserObj;										// 選択消しゴムオブジェクト
	[ SerializeField ]
	private GameObject				mSelectEraserAnchor;									// ここに作られます

	private enum PLAYER_TYPE{										// プレイヤーのタイプ
		NONE		= -1,
		PLAYER_1	= 0,
		PLAYER_2,
		PLAYER_3,
		PLAYER_4,
	};

	[ SerializeField ]
	private OnlineSelectList[] onlineSelectList;					// リストプレハブ

	/// <summary>
	/// Eraser numbers, in display order; page p shows entries p*12 through p*12+11.
	/// </summary>
	public List<int>		openEraserList;							// 解禁した消しゴム No のリスト
	private int				workEraser			= 0;
	private int				workColor			= 0;
	private string			workEditData;
	/// <summary>
	/// The arrow handlers keep page inside 0..pageMax, with both ends included.
	/// </summary>
	private	int				page				= 0;	// ページ数
	private	int				pageMax				= 0;	// 最大ページ数

	[ SerializeField ]
	private GameObject		selectobj;
	[ SerializeField ]
	private GameObject		textFrame;
	[ SerializeField ]
	private GameObject		eraserFrame;
	[ SerializeField ]
	private GameObject		selectFrame;
	[ SerializeField ]
	private GameObject		buttonFrame;


	// エフェクトプレハブ取得
	private GameObject		onlineRewardEffect	= null;				// 報酬獲得エフェクト

	void Start () {
	}

	/// <summary>
	/// Puts back into myData the eraser held when the screen opened, then goes back to the profile.
	/// </summary>
	private void ClickReturn(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

		// Undoes every tap made on this screen, including colour changes, before leaving.
		sceneOnline.myData.kindEraser = workEraser;
		sceneOnline.myData.differentColor = workColor;
		sceneOnline.myData.editEraser = workEditData;
		sceneOnline.ToProfile (0.5f);
	}

	private void ClickEdit(){
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		sceneOnline.ToEdit (0.5f);
	}

	private void ClickChange(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
		// Leaves myData as the taps left it, so the new eraser and colour stay.
		sceneOnline.ToProfile (0.5f);
	}

	// ページ数の操作
	// 右クリック
	private void ClickArrowRight() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		page++;
		// Wraps past the last page; with pageMax 2, page 2 goes to 3 and then back to 0.
		if( pageMax < page ) {
			page = 0;
		}
		ChangePage();
	}
	// 右クリック(２)
	private void ClickArrowRight2() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		int prevPage = page;
		page+=2;
		
		if( pageMax < page ) {
			
			// 開始時なら
			if( prevPage == pageMax ) {
				page = 0;
			}
			// ２でページが飛ばなかったら
			else {
				page = pageMax;
			}
		}
		ChangePage();
	}
	// 左クリック
	private void ClickArrowLeft() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		page--;
		// Wraps below the first page back to pageMax.
		if( page < 0 ) {
			page = pageMax;
		}
		ChangePage();
	}
	// 左クリック(２)
	private void ClickArrowLeft2() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		int prevPage = page;
		page-=2;
		
		if( page < 0 ) {
			
			// 開始時なら
			if( prevPage == 0 ) {
				page = pageMax;
			}
			// ２でページが飛ばなかったら
			else {
				page = 0;
			}
		}
		ChangePage();
	}


	private void ChangePage(){
		
		// The highlight starts hidden and is shown again only if a visible slot holds the current
		// eraser.
		selectobj.GetComponent<Renderer>().enabled = false;
		for( var i=0; i<onlineSelectList.Length; i++ ){
			
			onlineSelectList[i].gameObject.SetActive( false );
			// Slot 5 on page 2 reads list index 29.
			var index = i + page * 12;
			
			if( OnlineEraserSetting.EraserTable.Length <= index ){
				continue;
			}
			// Slots past the end of the unlocked list stay inactive, so a short last page shows
			// fewer than twelve erasers.
			if( openEraserList.Count <= index ){
				continue;
			}

			onlineSelectList[i].gameObject.SetActive( true );
			onlineSelectList[i].SetImage( openEraserList[index] );


			// Compares the slot's index field against the eraser held; if several slots match, the
			// last one gets the highlight.
			if( onlineSelectList[i].index == sceneOnline.myData.kindEraser ) {
				Debug.Log( "index:" + index );
				selectobj.GetComponent<Renderer>().enabled				= true;
				// Keeps the highlight's own z so it stays in front of or behind the slots as set
				// in the scene.
				selectobj.transform.position = new Vector3( onlineSelectList[i].transform.position.x, onlineSelectList[i].transform.position.y, selectobj.transform.position.z );
			}
		}
	}

#region 演出
	// 表示要求
	public void Show() {
		// Keeps the eraser held on opening; ClickReturn puts it back.
		workEraser		= sceneOnline.myData.kindEraser;
		// Together with the eraser number, these are what ClickReturn writes back.
		workColor		= sceneOnline.myData.differentColor;
		workEditData	= sceneOnline.myData.editEraser;
	}



	// 表示
	// 各パーツを適正位置に移動
	private void ShowInit() {
		// Off-screen start offsets: text up 400, eraser up 640, selection down 800 and buttons
		// down 300; Hide returns the frames to these same offsets.
		textFrame.transform.localPosition	= new Vector3( 0.0f, 400.0f, textFrame.transform.localPosition.z );
		eraserFrame.transform.localPosition	= new Vector3( 0.0f, 640.0f, eraserFrame.transform.localPosition.z );
		selectFrame.transform.localPosition	= new Vector3( 0.0f, -800.0f, selectFrame.transform.localPosition.z );
		buttonFrame.transform.localPosition	= new Vector3( 0.0f, -300.0f, buttonFrame.transform.localPosition.z );
	}

	private void ShowInvoke() {
		// Slides each frame to local (0,0) over 0.4 s.
		iTween.MoveTo( textFrame, iTween.Hash(
			"x",			0,
			"y",			0,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
		iTween.MoveTo( eraserFrame, iTween.Hash(
			"x",			0,
			"y",			0,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
		iTween.MoveTo( selectFrame, iTween.Hash(
			"x",			0,
			"y",			0,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
		iTween.MoveTo( buttonFrame, iTween.Hash(
			"x",			0,
			"y",			0,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
	}


	/// <summary>
	/// The slide always takes 0.4 s, and time only delays turning Frame off; with a time of 0.5,
	/// Frame goes off 0.1 s after the slide ends.
	/// </summary>
	public void Hide ( float time ) {
		iTween.MoveTo( textFrame, iTween.Hash(
			"x",			0,
			"y",			400f,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
		iTween.MoveTo( eraserFrame, iTween.Hash(
			"x",			0,
			"y",			640f,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
		iTween.MoveTo( selectFrame, iTween.Hash(
			"x",			0,
			"y",			-800f,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );
		iTween.MoveTo( buttonFrame, iTween.Hash(
			"x",			0,
			"y",			-300f,
			"time",			0.4f,
			"islocal",		true,
			"easetype", iTween.EaseType.easeOutQuad
		) );

		// Invoke finds the method by its name string, so renaming HideInvoke needs this string
		// changed too.
		Invoke( "HideInvoke", time );
	}

	private void HideInvoke() {
		Frame.SetActive(false);
	}
#endregion


	//リストの反映
	void ClickList0(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		// Must run before CreateSelectEraser so kindEraser still holds the previous eraser when
		// ChangeColor compares.
		ChangeColor( onlineSelectList[0].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[0].GetIndex() );
		// Moves the highlight onto the tapped slot, keeping its z.
		selectobj.transform.position = new Vector3 ( onlineSelectList[0].transform.position.x, onlineSelectList[0].transform.position.y, selectobj.transform.position.z );
	}

	void ClickList1(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[1].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[1].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[1].transform.position.x, onlineSelectList[1].transform.position.y,selectobj.transform.position.z );
	}

	void ClickList2(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[2].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[2].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[2].transform.position.x, onlineSelectList[2].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList3(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[3].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[3].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[3].transform.position.x, onlineSelectList[3].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList4(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[4].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[4].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[4].transform.position.x, onlineSelectList[4].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList5(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor(onlineSelectList[5].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[5].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[5].transform.position.x, onlineSelectList[5].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList6(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor(  onlineSelectList[6].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[6].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[6].transform.position.x, onlineSelectList[6].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList7(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[7].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[7].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[7].transform.position.x, onlineSelectList[7].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList8(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[8].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[8].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[8].transform.position.x, onlineSelectList[8].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList9(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[9].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[9].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[9].transform.position.x, onlineSelectList[9].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList10(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[10].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[10].GetIndex() );
		selectobj.transform.position = new Vector3 ( onlineSelectList[10].transform.position.x, onlineSelectList[10].transform.position.y, selectobj.transform.position.z );
	}
	
	void ClickList11(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		ChangeColor( onlineSelectList[11].GetIndex( ) );
		CreateSelectEraser ( onlineSelectList[11].GetIndex ( ) );
		// Slot 11 is the last of the twelve per page.
		selectobj.transform.position = new Vector3 ( onlineSelectList[11].transform.position.x, onlineSelectList[11].transform.position.y, selectobj.transform.position.z );
	}


	
	// 選択色の変更
	void ChangeColor( int index ){
		// If COLOR1 is not unlocked for this eraser, the colour stays 0 whatever was tapped.
		if( !GameSaveData.IsEraserUnlock( index, GameSaveData.ERASER_COLOR_TYPE.COLOR1 ) ){
			sceneOnline.myData.differentColor = 0;
			return;
		}

		// Tapping the eraser already held switches colour between 0 and 1; tapping another one
		// resets it to 0.
		if( index == sceneOnline.myData.kindEraser ) {
			if ( sceneOnline.myData.differentColor == 0 ) {
				sceneOnline.myData.differentColor = 1;
			}
			else{
				sceneOnline.myData.differentColor = 0;
			}
		}
		else{
			sceneOnline.myData.differentColor = 0;
		}
	}


	/// <summary>
	/// Only myData changes; the highlight is moved by the click handler that calls this.
	/// </summary>
	private void CreateSelectEraser( int _no ) {
		// The tapped eraser becomes the one held, after ChangeColor has compared against the previous one.
		sceneOnline.myData.kindEraser = _no;
	}
}
