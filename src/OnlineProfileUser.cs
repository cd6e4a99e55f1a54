/*
 * Backs an online profile editing screen in Unity by keeping the player's profile values and
 * mirroring them into input fields, gender toggles and title texts. Setters and CommitInvoke push
 * values into the UI, and any out-of-range title or conjunction index falls back to 0. SetMyData
 * reads the UI back, turns the title texts into indices by matching them against OnlineUserData
 * tables, and writes the result to GameSaveData for UserType.My. Update copies the name and age
 * fields into work fields every frame, and NameCheck sets textErrorFlg for empty, overlong or
 * blank names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System;


public class OnlineProfileUser : MonoBehaviour {

	/// <summary>
	/// Passed to every list that ShowList and ShowAchieveList spawn.
	/// </summary>
	[ SerializeField ]
	[ Header( "TitleProfile.cs" ) ]
	private TitleProfile mTitleProfile;

	[ SerializeField ]
	[ Header( "名前入力領域" ) ]
	private InputField	textName;

	[ SerializeField ]
	[ Header( "トグル：男" ) ]
	private Toggle		toggleBoy;

	[ SerializeField ]
	[ Header( "トグル：女" ) ]
	private Toggle		toggleGirl;

	[ SerializeField ]
	[ Header( "年齢入力領域" ) ]
	private InputField	textAge;

	[ SerializeField ]
	[ Header( "称号１" ) ]
	private Text		textAchieve1;

	[ SerializeField ]
	[ Header( "称号２" ) ]
	private Text		textAchieve2;

	[ SerializeField ]
	[ Header( "接続詞" ) ]
	private Text		textAchieveLink;


	/// <summary>
	/// Hides the inherited Object.name, so inside this class name means this field and not the
	/// GameObject's name.
	/// </summary>
	private	string	name;						// プレイヤー名
	private	int		eraser			= 0;		// 消しゴム
	private	string	editEraser;					// カスタム消しゴム
	private	int		color			= 0;		// 消しゴムの色

	public	int		gender			= 0;		// 性別
	private	int		age				= 0;		// 年齢
	public	int		subject			= 0;		// 教科
	public	int		club			= 0;		// 部活
	public	int		address			= 0;		// 出身
	public	int		tactics			= 0;		// 戦術
	public	int		achieve1		= 0;		// 称号1
	public	int		achieve2		= 0;		// 称号2
	public	int		achievelink		= 0;		// 称号つなぎ

	/// <summary>
	/// Refreshed from the name field on every Update.
	/// </summary>
	public	string	workName;					// 名前編集用ワーク
	public	int		workAge			= 0;		// 年齢編集用ワーク

	public	bool	textErrorFlg	= false;	// テキストエラーの有無
	private GameObject	onlineRewardEffect = null;	// 報酬獲得エフェクト
	/// <summary>
	/// Update counts this down each frame while it is positive, so it can stop a little below zero;
	/// for example 0.05 with frames of 0.016 ends at -0.014 after four frames.
	/// </summary>
	public	float	seInterval		= 0.0f;

	[ SerializeField ]
	private OnlineProfileList	onlineProfileList;		// リストプレハブ
	private OnlineProfileList	profileList = null;		// リスト

	[ SerializeField ]
	private OnlineAchieveList	onlineAchieveList;		// リストプレハブ
	private OnlineAchieveList	achieveList = null;		// リスト

	[ SerializeField ]
	private GameObject	listParent;						// プロフィールリストの親オブジェクト


	private bool		initFlg = false;


	// 初期化フラグ取得＆セット
	public bool InitFlg {
		get {
			return initFlg;
		}
		set {
			initFlg = value;
		}
	}


	// オンラインとーく開始時の処理
	private void OnEnable() {

		Init();

	}

	// 毎フレーム更新
	private void Update() {

		// 文字列の編集によってゲーム的に不具合を起こす可能性がある文字列の制限にひっかからないように監視
		// 毎フレーム監視することにした
		workName	= textName.text;				// 名前
		// An age field that is empty or not a number reads as 0.
		int.TryParse( textAge.text, out workAge );	// 年齢


		// Only positive values are counted down, so zero or a negative value stays as it is.
		if ( seInterval > 0 ) {
			seInterval -= Time.deltaTime;
		}

	}

	// 初期化
	private void Init() {
	
	}

	// プロフィールを確定した時に呼ばれる処理
	public void Commit() {
		// Just forwards to CommitInvoke.
		CommitInvoke();
	}

		// プロフィールを確定した時に呼ばれる処理
	private void CommitInvoke() {

		// プロフィールを更新
		textName.text		= name;			// 名前


		// 性別
		if ( gender == 1 ) {	// 女子なら
			// Only gender 1 selects the girl toggle; 0 and any other value select the boy toggle.
			toggleBoy.isOn	= false;
			toggleGirl.isOn	= true;
		}
		else {
			toggleBoy.isOn	= true;
			toggleGirl.isOn	= false;
		}


		// 年齢
		textAge.text		= "" + age;


		// 称号1
		if ( OnlineUserData.AchiveList.GetLength(0) <= achieve1 ) {
			// Indices at or past the row count reset to 0; with 30 rows, an achieve1 of 30 shows
			// row 0.
			achieve1		= 0;
		}
		// Column 0 of each row is the text shown, and SetMyData matches against the same column.
		textAchieve1.text	= OnlineUserData.AchiveList[achieve1, 0];


		// 称号2
		if ( OnlineUserData.AchiveList.GetLength(0) <= achieve2 ) {
			achieve2		= 0;
		}
		textAchieve2.text	= OnlineUserData.AchiveList[achieve2, 0];


		// 文章つなぎ
		if ( OnlineUserData.AchiveLinkList.Length <= achievelink ) {
			achievelink		= 0;
		}
		textAchieveLink.text= OnlineUserData.AchiveLinkList[achievelink];

	}

	// 確定したプロフィール情報を使ってデータ設定
	public void SetMyData() {

		// データ反映
		name		= textName.text;										// 名前

		// 称号を数値化する
		for ( var i = 0; i < OnlineUserData.AchiveList.GetLength(0); i++ ) {
			// If no row matches, achieve1 keeps its old value; if two rows hold the same text, the
			// later index wins because the loop keeps going.
			if ( textAchieve1.text == OnlineUserData.AchiveList[i, 0] ) {	// 検索データが称号1と同じなら
				achieve1		= i;										// 称号1
			}
			if ( textAchieve2.text == OnlineUserData.AchiveList[i, 0] ) {	// 検索データが称号2と同じなら
				achieve2		= i;										// 称号2
			}
		}
		// 接続詞を数値化する
		achievelink	= Array.IndexOf( OnlineUserData.AchiveLinkList, textAchieveLink.text );		// 称号つなぎ




		// 性別を数値化する
		if ( toggleBoy.isOn ) {
			gender	= 0;
		}
		else {
			gender	= 1;
		}

		// An empty or non-numeric age is saved as 0.
		int.TryParse( textAge.text, out age );	// 年齢


		// オンラインとーく用のセーブデータに格納
		GameSaveData.SetUserData_Name				( GameSaveData.UserType.My, name );
		// The eraser, colour and custom eraser fields are not saved here.
		GameSaveData.SetUserData_Gender				( GameSaveData.UserType.My, gender );
		GameSaveData.SetUserData_Age				( GameSaveData.UserType.My, age );
		GameSaveData.SetUserData_Achive1			( GameSaveData.UserType.My, achieve1 );
		GameSaveData.SetUserData_Achive2			( GameSaveData.UserType.My, achieve2 );
		GameSaveData.SetUserData_AchiveLink			( GameSaveData.UserType.My, achievelink );

	}

	// 名前の入力制限
	public void NameCheck() {

		// 入力文字数が一定以上
		if ( textName.text.Length < 1 || textName.text.Length > 12 ) {
			textErrorFlg = true;
		}
		else {

			var space = true;
			for ( var i = 0; i < textName.text.Length; i++ ) {

				// 叩かれたスペース判定から半角スペース判定で見たほうがいい可能性があるので、ひとまずスペースはスペース扱いで消しておく
				if ( !Char.IsWhiteSpace( textName.text, i ) ) {
					// The scan stops at the first non-whitespace char, so one visible char is
					// enough to keep the name.
					space = false;
					break;
				}

			}

			// スペースの時は、リセット
			if ( space ) {
				Debug.Log( "スペース" );
				// A blank name is cleared from the field, and the next Update copies that empty
				// text into workName.
				textName.text = "";
				textErrorFlg = true;
			}
			// 問題なし
			else {
				textErrorFlg = false;
			}

		}
	}




	public void SetName( string _name ) {
		name					= _name;
		// Keeps the field and the name field's text the same, as CommitInvoke would do.
		textName.text			= name;
	}

	public void SetEraser( int _eraser, int _color ) {
		eraser					= _eraser;
		color					= _color;
	}

	public void SetEditEraser( string _edit ) {
		editEraser				= _edit;
	}

	public void SetGender( int _gender ) {
		gender					= _gender;
	}

	public void SetAge( int _age ) {
		age						= _age;
		// Formats the number as text, so 15 becomes "15".
		textAge.text			= "" + age;
	}


	////////////////////////////////////////////////////////////// プロフィール系の処理

	public void SetSubject( int _subject ) {
		subject					= _subject;

		// Out-of-range values reset to 0; unlike the title setters, nothing on screen is updated.
		if ( OnlineUserData.SubjectList.Length <= subject ) {
			subject				= 0;
		}

	}

	public void SetClub( int _club ) {
		club					= _club;

		if ( OnlineUserData.ClubList.Length <= club ) {
			club				= 0;
		}
	}

	public void SetAddrress( int _address ){
		address					= _address;

		if ( OnlineUserData.AddressList.Length <= address ){
			address				= 0;
		}
	}

	public void SetTactics( int _tactics ){
		tactics					= _tactics;

		if ( OnlineUserData.TacticsList.Length <= tactics ){
			tactics				= 0;
		}
	}

	public void SetAchieve1( int _achieve ){
		achieve1				= _achieve;

		if ( OnlineUserData.AchiveList.GetLength(0) <= achieve1 ){
			achieve1			= 0;
		}

		// Shows the clamped row's column 0 text right away, with no need to wait for CommitInvoke.
		textAchieve1.text		= OnlineUserData.AchiveList[achieve1, 0];
	}

	public void SetAchieve2( int _achieve ){
		achieve2				= _achieve;

		if ( OnlineUserData.AchiveList.GetLength(0) <= achieve2 ){
			achieve2			= 0;
		}

		textAchieve2.text		= OnlineUserData.AchiveList[achieve2, 0];
	}

	public void SetAchieveLink( int _achieve ){
		achievelink				= _achieve;

		if ( OnlineUserData.AchiveLinkList.Length <= achievelink ){
			achievelink			= 0;
		}

		textAchieveLink.text	= OnlineUserData.AchiveLinkList[achievelink];
	}


	public void ShowList( int index ) {

		// 生成してWindowの子にする
		profileList						= Instantiate( onlineProfileList, Vector3.zero, Quaternion.identity );
		// Setting the parent keeps the world position, so the next line zeroes localPosition to
		// centre the list under listParent.
		profileList.transform.parent	= listParent.transform;
		profileList.transform.localPosition = Vector3.zero;

		// プロフィール取得
		profileList.titleProfile		= mTitleProfile;

		// プロフィール取得
		profileList.onlineProfileUser	= GetComponent<OnlineProfileUser>();

		// リストデータ設定
		profileList.Show( index );
	}

	/// <summary>
	/// Must come after ShowList; each ShowList spawns a new instance, and only the latest one is
	/// hidden.
	/// </summary>
	public void HideList() {
		profileList.Hide();
	}

	public void ShowAchieveList( int index ) {

		// 生成してWindowの子にする
		achieveList						= Instantiate( onlineAchieveList, Vector3.zero, Quaternion.identity );
		achieveList.transform.parent	= listParent.transform;
		achieveList.transform.localPosition = Vector3.zero;

		// プロフィール取得
		achieveList.titleProfile		= mTitleProfile;

		// プロフィール取得
		achieveList.onlineProfileUser	= GetComponent<OnlineProfileUser>();

		// リストデータ設定
		achieveList.Show( index );
	}

	public void HideAchieveList() {
		achieveList.Hide();
	}

}
