/*
 * Shows and edits the player's own profile on the title screen: name, gender, age, titles, rate
 * and win/loss record. Each time the object is enabled, OnEnable either loads the saved profile
 * into the UI and into mOnlineProfileUser, or creates a random starter profile when none has been
 * saved yet. ClickEntry checks the input and calls UserDataEntry, which writes the working data
 * through mOnlineProfileUser and returns to the title. firstSignUpFlg, editOkFlg and soundFlg
 * persist across enables and control, in turn, which save path runs, whether the fields are
 * editable, and whether button sounds play.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title：プロフィール表示
/// </summary>
public class TitleProfile : MonoBehaviour
{

	// 勝ち負け最大可能数
	public const int MAX_WIN_LOSE = 999999;

	#region プロフィールを登録していないか判別する１回だけ（仮関数）
	public const string DEFINE_PROFILE_EDIT_YEAR = "DEFINE_PROFILE_EDIT_YEAR";
	public const string DEFINE_PROFILE_EDIT_MONTH = "DEFINE_PROFILE_EDIT_MONTH";
	public const string DEFINE_PROFILE_EDIT_DAY = "DEFINE_PROFILE_EDIT_DAY";
	#endregion

	#region Scene_Titleに紐づけられるデータ
	/// <summary>Scene_Title.cs</summary>
	[SerializeField, Header("Scene_Title.cs")]
	private Scene_Title mSceneTitle;
	/// <summary>OnlineProfileUser.cs</summary>
	[SerializeField, Header("OnlineProfileUser.cs")]
	private OnlineProfileUser mOnlineProfileUser;
	#endregion

	// 変更不可フラグ
	private bool editNoFlg = false;

	/// <summary>ERASER</summary>
	private int workEraser;
	/// <summary>COLOR</summary>
	private int workColor;

	/// <summary>編集用バッファ</summary>
	private string workEditData;

	#region 名前
	[SerializeField,Header("名前入力領域")]
	private InputField name;
	#endregion

	#region 性別
	[SerializeField, Header("トグルボタン：男")]
	private Toggle boy;
	[SerializeField, Header("トグルボタン：女")]
	private Toggle girl;
	#endregion
	
	#region 年齢
	[SerializeField, Header("年齢入力領域")]
	private InputField age;
	#endregion
	
	#region 称号
	[SerializeField, Header("称号：前")]
	private Button achieve1;
	[SerializeField, Header("称号：前テキスト")]
	private Text achieve1_Text;
	[SerializeField, Header("称号：後")]
	private Button achieve2;
	[SerializeField, Header("称号：後テキスト")]
	private Text achieve2_Text;
	[SerializeField, Header("称号：接続詞")]
	private Button achieveLink;
	[SerializeField, Header("称号：接続詞テキスト")]
	private Text achieveLink_Text;
	#endregion
	
	#region レート
	[SerializeField, Header("レート")]
	private Text rate_Text;
	#endregion
	
	#region 戦績
	[SerializeField, Header("戦績")]
	private Text battleRecord_Text;
	#endregion

	#region プロフィール編集ダイアログ
	/// <summary>OnlineEditableDialog.cs</summary>
	[SerializeField, Header("OnlineEditableDialog.cs")]
	private OnlineEditableDialog editableDialog;
	#endregion

	// 性別を初めてタッチしたか判別するフラグ
	// このフラグを使うことで性別変更時にかかるSEを一回目だけ処理しないようにしています。
	private bool firstGenderFlg = false;
	// SEフラグ
	private bool soundFlg;

	// 登録ボタンを押したかどうか
	private bool entryFlg = false;

	// 男の子の名前リスト
	private string[] BoyName = new string[] 
										{ "たろう", "じろう", "たかし", "ひろし", "おさむ", "てつや", "つよし", "まこと", "けんじ", "だいすけ",
										  "なおき", "たくや", "すすむ", "しげる", "いちろう", "よしお", "ゆうと", "しょうた", "つばさ", "たくみ",
										  "けんじ", "わたる", "ゆうた", "けいすけ", "かずや", "とものり", "こうへい", "りょうへい", "ひろゆき", "ゆうや",
										  "ともや", "きょうすけ", "けいいち", "えいじ", "ひろと", "あつし", "かずき", "ひろき", "けん", "しゅんすけ" };
	// 女の子の名前リスト
	private string[] GirlName = new string[] 
										{ "はなこ", "さちよ", "かずこ", "ようこ", "あけみ", "まゆみ", "まい", "めぐみ", "あや", "みほ",
										  "さおり", "あい", "みさと", "さくら", "あおい", "はるか", "あゆみ", "ひとみ", "ゆうこ", "ゆい",
										  "あすか", "みどり", "みさき", "ゆみ", "みき", "あかね", "ゆり", "あずさ", "かな", "なな",
										  "ちか", "あかり", "かなこ", "しずか", "しほ", "れいな", "ななこ", "えりか", "りか", "えり" };

	// 初回の登録かフラグ　trueの時は編集数にカウントしない
	bool firstSignUpFlg = true;

	#region 登録OKボタン無効化フラグ
	/// <summary>
	/// Read by Interactable and ChangeBt; this class only ever sets it to true, so the name, gender
	/// and age fields stay editable.
	/// </summary>
	private bool editOkFlg = true;
	#endregion

	#region 起動時処理
	/// <summary>
	/// Runs on every enable, so the displayed rate and record are refreshed from GameSaveData each
	/// time the profile page opens.
	/// </summary>
	private void OnEnable()
	{
		// 編集出来るか判断
		CheckEdit();

		// 操作可能
		Interactable(true);

		//レート表示
		rate_Text.text = GameSaveData.GetUserData_Rate(GameSaveData.UserType.My).ToString();

		//戦績表示
		int _win = GameSaveData.GetUserData_Win(GameSaveData.UserType.My);
		int _lose = GameSaveData.GetUserData_Lose(GameSaveData.UserType.My);
		// 勝ち数上限チェック
		if( _win > MAX_WIN_LOSE ){
			// Clamps only the displayed value, so 1234567 saved wins shows as "999999勝" while the
			// saved count is left unchanged.
			_win = MAX_WIN_LOSE;
		}
		// 負け数上限チェック
		if( _lose > MAX_WIN_LOSE ){
			_lose = MAX_WIN_LOSE;
		}
		battleRecord_Text.text = _win + "勝" + _lose + "敗";

		// パーソナル基本情報が未設定の場合
		if (!GameSaveData.GetProfileSetting())
		{
			// First visit: RandomProfile writes a starter profile to GameSaveData before anything
			// is displayed.
			RandomProfile();
			PlayerPrefs.SetInt(GameSaveData.DEFINE_FIRST_HELP_PROFILE, 1);	// プロフィールページのヘルプを出現させるためのフラグ

			// 全ての称号を開示
			OnlineUserData .DefaultOpenAchieve ();
		}
		else
		{
			// Gender 0 means boy and any other value means girl, matching the list choice in
			// RandomProfile.
			if (GameSaveData.GetUserData_Gender(GameSaveData.UserType.My) == 0)
			{
				boy.isOn = true; girl.isOn = false;
			}
			else
			{
				boy.isOn = false; girl.isOn = true;
			}

			name.text = GameSaveData.GetUserData_Name(GameSaveData.UserType.My);
			age.text = GameSaveData.GetUserData_Age(GameSaveData.UserType.My).ToString();
			achieve1_Text.text = OnlineUserData.AchiveList[GameSaveData.GetUserData_Achive1(GameSaveData.UserType.My), 0] ;			
			achieve2_Text.text = OnlineUserData.AchiveList[GameSaveData.GetUserData_Achive2(GameSaveData.UserType.My), 0] ;				
			achieveLink_Text.text = OnlineUserData.AchiveLinkList[GameSaveData.GetUserData_AchiveLink(GameSaveData.UserType.My)] ;				
			mOnlineProfileUser.achieve1 = GameSaveData.GetUserData_Achive1(GameSaveData.UserType.My) ;
			mOnlineProfileUser.achieve2 = GameSaveData.GetUserData_Achive2(GameSaveData.UserType.My);
			mOnlineProfileUser.achievelink = GameSaveData.GetUserData_AchiveLink(GameSaveData.UserType.My);
						
			// Set only after the toggles are assigned, so on the first enable any sound handler
			// fired by that assignment still sees soundFlg false and stays silent.
			soundFlg = true;
		}

		// 入力をOKに
		InputCheck.EditingFlg = false;
	}
	#endregion

	#region Update
	void Update()
	{
		// Back keys are ignored during a scene fade so the title transition cannot be started
		// twice.
		if (mSceneTitle.NowFadeFlg)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Menu) ||
			Input.GetKeyDown(KeyCode.Escape) ||
			Input.GetKeyDown(KeyCode.Home))
		{
			ClickReturn();
			return;
		}
	}
	#endregion

	#region 操作いじれるかどうか
	/// <summary>
	/// With true, the title buttons are always enabled, but name, gender and age follow editOkFlg;
	/// with false, every control is locked.
	/// </summary>
	public void Interactable(bool flg)
	{
		if (flg)
		{
			if( editOkFlg ){
				name.interactable = true;
				boy.interactable = true;
				girl.interactable = true;
				age.interactable = true;
			} else {
				name.interactable = false;
				boy.interactable = false;
				girl.interactable = false;
				age.interactable = false;
			}

			achieve1.interactable = true;
			achieve2.interactable = true;
			achieveLink.interactable = true;
		}
		else
		{
			name.interactable = false;
			boy.interactable = false;
			girl.interactable = false;
			age.interactable = false;

			achieve1.interactable = false;
			achieve2.interactable = false;
			achieveLink.interactable = false;
		}
	}
	#endregion

	#region 戻るボタン
	public void ClickReturn()
	{
		if (mSceneTitle.NowFadeFlg)
		{
			return;
		}

		// The flag is cleared before BackTitle so the title scene no longer treats the profile
		// page as open.
		mSceneTitle.MsopProfileFlg = false;
		mSceneTitle.BackTitle();

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 , false , 0f , 1 ,1 );

	}
	#endregion

	#region ボタン制御
	/// <summary>
	/// The return value is not used by OnEnable; the call only has an effect while firstSignUpFlg
	/// is true, and then it sets editOkFlg back to true.
	/// </summary>
	private bool CheckEdit()
	{
		// 初めて作成した場合
		if (firstSignUpFlg)
		{
			editOkFlg = true;
			return editOkFlg;
		}

		return editOkFlg;
	}
	public bool GetEditOkFlg()
	{
		return editOkFlg;
	}
	/// <summary>
	/// Only shows the "cannot edit" dialog when editing is locked; otherwise it does nothing.
	/// </summary>
	public void ChangeBt()
	{
		if (!editOkFlg)
		{
			editableDialog.Show(OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_NO);
			return;
		}
	}
	#endregion

	#region 登録
	/// <summary>
	/// Stops if a field is still being edited or the name is empty; neither case plays a sound or
	/// saves anything.
	/// </summary>
	public void ClickEntry()
	{
		if (InputCheck.EditingFlg)
		{
			Debug.Log("編集中");
			return;
		}
		if (name.text.Length < 1)
		{
			Debug.Log("名前が未入力");
			return;
		}

		// The confirm sound plays before the text-error check, so rejected text still gets audible
		// feedback but is not saved.
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 , false , 0f , 1 , 1 );

		if( mOnlineProfileUser.textErrorFlg ){
			return ;
		}

		#region 新規 or 変更
		// 新規ならばそのまま登録　初回のみ変更無し判定はしません。
		if (firstSignUpFlg)
		{
			// The first registration saves without comparing against stored data, because the
			// stored values come from RandomProfile.
			UserDataEntry();
			entryFlg = true;
			return;
		}
		// 変更点があるかのフラグをクリアしておく
		editNoFlg = false;
		// 以前の名前との比較
		if (GameSaveData.GetUserData_Name(GameSaveData.UserType.My) != mOnlineProfileUser.workName)
		{
			editNoFlg = true;
		}
		// 以前の性別との比較
		if (GameSaveData.GetUserData_Gender(GameSaveData.UserType.My) != mOnlineProfileUser.gender)
		{
			editNoFlg = true;
		}
		// 以前の年齢との比較
		if (GameSaveData.GetUserData_Age(GameSaveData.UserType.My) != mOnlineProfileUser.workAge)
		{
			editNoFlg = true;
		}
		// 変更点が無かった場合
		if (!editNoFlg)
		{
			// Both outcomes save; editNoFlg only records whether the name, gender or age differed
			// from the saved values.
			UserDataEntry();
		}
		else
		{
			// OKボタンを押して次へ
			UserDataEntry();
		}
		#endregion
	}
	#endregion

	#region プロフィール情報登録処理
	/// <summary>
	/// SetMyData runs first so the working values are written before the scene goes back to the
	/// title.
	/// </summary>
	public void UserDataEntry()
	{
		mOnlineProfileUser.SetMyData ();


		// プロフィール情報を登録
		if( firstSignUpFlg ){ SignUp(); } else { UpdateData(); }
		
		// Cleared after the branch so the very first save takes SignUp and later saves take
		// UpdateData.
		firstSignUpFlg = false;

		// Marks the profile as saved, so later OnEnable calls load it instead of generating a
		// random one.
		GameSaveData.SetProfileSetting(true);
	}
	#endregion

	#region 決定SE
	/// <summary>
	/// Silent until soundFlg is set by loading or generating a profile.
	/// </summary>
	public void ClickSelect()
	{
		if (!soundFlg)
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0f, 1, 1);
	}
	#endregion

	#region ボタン(Toggle)
	/// <summary>
	/// _no is 0 for the boy toggle and 1 for the girl toggle; the sound plays only when the toggle
	/// that sent the call is now on, not when it turns off.
	/// </summary>
	public void ClickGenderToggleSelect(int _no)
	{

		if (!soundFlg) {
			return;
		}

		if (boy.isOn && _no==0) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0f, 1, 1);
		}
		else if (  girl.isOn  && _no==1){
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0f, 1, 1);
		}

	}
	#endregion

	#region プロフィールランダム生成
	/// <summary>
	/// Builds a complete starter profile in GameSaveData, then copies it into mOnlineProfileUser
	/// and commits it, so the UI and the save data start out the same.
	/// </summary>
	private void RandomProfile()
	{
		// 性別の決定(0=男,1=女)
		GameSaveData.SetUserData_Gender(GameSaveData.UserType.My, Random.Range(0, OnlineUserData.GenderList.Length));

		// 性別によって名前のリストを切り替え
		if (GameSaveData.GetUserData_Gender(GameSaveData.UserType.My) == 0)
		{
			// 名前の決定
			GameSaveData.SetUserData_Name(GameSaveData.UserType.My, BoyName[Random.Range(0, BoyName.Length)]);
		}
		else
		{
			// 名前の決定
			GameSaveData.SetUserData_Name(GameSaveData.UserType.My, GirlName[Random.Range(0, GirlName.Length)]);
		}

		// Random.Range with int arguments excludes the upper bound, so the age is 6 to 22.
		GameSaveData.SetUserData_Age(GameSaveData.UserType.My, Random.Range(6, 23));

		int[] _boyDefaultAchive = {
										1, 2, 3, 4, 5, 6, 7, 8, 9, 10,
										11, 13, 15, 17, 19, 21, 23, 26, 27, 29,
										30, 31, 32, 33, 34, 35, 36, 37, 38, 39,
										40, 41, 42, 43, 44, 45
									 } ;
		int[] _girlDefaultAchive = {
										 1, 2, 3, 4, 5, 6, 7, 9, 10, 12,
										 14, 16, 18, 20, 22, 24, 25, 26, 27, 29,
										 31, 32, 33, 34, 35, 36, 37, 38, 39, 40,
										 41, 42, 43, 44, 45
									};

		// 初めから開いてある称号に指定
		int _index = _boyDefaultAchive[Random.Range(0, _boyDefaultAchive.Length)];

		// 性別が男以外なら
		if (GameSaveData.GetUserData_Gender(GameSaveData.UserType.My) != 0)
		{
			// A boy title is always drawn first and is replaced only when the gender is not 0.
			_index = _girlDefaultAchive[Random.Range(0, _girlDefaultAchive.Length)];
		}
		// 称号称号
		GameSaveData.SetUserData_Achive1 (GameSaveData.UserType.My, _index);
		// もう一つの称号はランダムではなく、ユーザーに決めさせるため、初期値として「なし」を指定。
		GameSaveData.SetUserData_Achive2 (GameSaveData.UserType.My,0);
		// つなぎことば
		GameSaveData.SetUserData_AchiveLink (GameSaveData.UserType.My,0);

		// 勝ち負け
		GameSaveData.SetUserData_Win(GameSaveData.UserType.My,0);
		GameSaveData.SetUserData_Lose(GameSaveData.UserType.My,0);
		// 勝ち負け連続数
		GameSaveData.SetUserData_Streak(GameSaveData.UserType.My ,0);
		// レート
		GameSaveData.SetUserData_Rate(GameSaveData.UserType.My ,1500);
		
		// Enables button sounds once the starter profile exists.
		soundFlg = true;


		// Read back from GameSaveData, so mOnlineProfileUser receives exactly the values that were
		// stored above.
		mOnlineProfileUser.SetName ( GameSaveData.GetUserData_Name(GameSaveData.UserType.My ) );
		mOnlineProfileUser.SetAge ( GameSaveData.GetUserData_Age(GameSaveData.UserType.My) );
		mOnlineProfileUser.gender = GameSaveData.GetUserData_Gender(GameSaveData.UserType.My ) ;
		mOnlineProfileUser.achieve1 = GameSaveData.GetUserData_Achive1(GameSaveData.UserType.My) ;
		mOnlineProfileUser.achieve2 = GameSaveData.GetUserData_Achive2(GameSaveData.UserType.My);
		mOnlineProfileUser.achievelink = GameSaveData.GetUserData_AchiveLink(GameSaveData.UserType.My);
		mOnlineProfileUser.Commit ();
	}
	#endregion

	#region 新規登録
	/// <summary>
	/// SignUp and UpdateData currently do the same thing and differ only in which path
	/// UserDataEntry chooses.
	/// </summary>
	public void SignUp()
	{
		mSceneTitle.BackTitle();
	}
	#endregion

	#region ユーザー情報をアップデート
	public void UpdateData()
	{		
		mSceneTitle.BackTitle();
	}
	#endregion

}
