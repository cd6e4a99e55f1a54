/*
 * Runs the online profile screen. Show saves the previous scene state and switches to PROFILE,
 * slides three frames in, and fills the shared editor from sceneOnline.myData, first building a
 * random profile for a new user not coming from SELECT. ClickEntry rejects a bad name, asks a new
 * user to confirm, enters at once when no compared field changed, or asks to confirm the edit.
 * Entry copies the editor back with SetMyData, then calls SignUp or UpdateData. editOkFlg decides
 * whether identity fields can be edited, and Interactable(false) locks every control while a
 * dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineProfile : MonoBehaviour {

	public const string DEFINE_PROFILE_EDIT_YEAR = "DEFINE_PROFILE_EDIT_YEAR";
	public const string DEFINE_PROFILE_EDIT_MONTH = "DEFINE_PROFILE_EDIT_MONTH";
	public const string DEFINE_PROFILE_EDIT_DAY = "DEFINE_PROFILE_EDIT_DAY";

	[Header("Scene_Title")]
	[SerializeField]
	private Scene_Title scene_Title;

	[SerializeField]
	private Scene_Online sceneOnline;
	[SerializeField]
	private OnlineMain onlineMain;
	/// <summary>
	/// ClickEntry compares this editor's values against myData, while profileUser is the editor
	/// that SetData fills and Entry reads back.
	/// </summary>
	[SerializeField]
	private OnlineProfileUser sceneProfileUser;

	[SerializeField]
	private GameObject Frame;

	[SerializeField]
	private OnlineProfileUser profileUser;
	/// <summary>
	/// Set in Show: true when save data has no profile setting yet, which means this entry is a
	/// first sign-up.
	/// </summary>
	private bool firstSignUpFlg;

	[SerializeField]
	private GameObject eraserFrame;
	[SerializeField]
	private GameObject profileFrame;
	[SerializeField]
	private GameObject buttonFrame;

	/// <summary>
	/// True means at least one compared field differs from myData, so the edit needs confirming.
	/// </summary>
	private bool editNoFlg = false;

	//作業用
	private int workEraser = 0;
	private int workColor = 0;
	private string workEditData;
	[SerializeField]
	private InputField name;
	[SerializeField]
	private Toggle boy;
	[SerializeField]
	private Toggle girl;
	[SerializeField]
	private InputField age;
	[SerializeField]
	private Button address;
	[SerializeField]
	private Button club;
	[SerializeField]
	private Button subject;
	[SerializeField]
	private Button tactics;
	[SerializeField]
	private Button achieve1;
	[SerializeField]
	private Button achieve2;
	[SerializeField]
	private Button achieveLink;
	[SerializeField]
	private GameObject deleteBt;
	/// <summary>
	/// Lets SePlayGender skip its first call.
	/// </summary>
	private bool firstGenderFlg = false;

	[SerializeField]
	private GameObject changeButtonFrame;

	private bool entryFlg;

	/// <summary>
	/// Starts true, and the shown code only ever sets it to true.
	/// </summary>
	private bool editOkFlg = true;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// With flg true and editOkFlg false, name, gender, age, address, club and subject are locked
	/// while tactics and the achievement buttons stay editable, and changeButtonFrame is shown.
	/// With flg false every control is locked and changeButtonFrame keeps its last state.
	/// </summary>
	public void Interactable( bool flg ){
		if (flg) {
			if (editOkFlg) {
				name.interactable = true;
				boy.interactable = true;
				girl.interactable = true;
				age.interactable = true;
				address.interactable = true;
				club.interactable = true;
				subject.interactable = true;
				tactics.interactable = true;
				achieve1.interactable = true;
				achieve2.interactable = true;
				achieveLink.interactable = true;

				changeButtonFrame.SetActive(false);
			}
			else{

				name.interactable = false;
				boy.interactable = false;
				girl.interactable = false;
				age.interactable = false;
				address.interactable = false;
				club.interactable = false;
				subject.interactable = false;
				tactics.interactable = true;
				achieve1.interactable = true;
				achieve2.interactable = true;
				achieveLink.interactable = true;

				changeButtonFrame.SetActive(true);
			}
		} else {
			//全部ダメ
			name.interactable = false;
			boy.interactable = false;
			girl.interactable = false;
			age.interactable = false;
			address.interactable = false;
			club.interactable = false;
			subject.interactable = false;
			tactics.interactable = false;
			achieve1.interactable = false;
			achieve2.interactable = false;
			achieveLink.interactable = false;
		}
	}

	// タイトルに戻る
	void ClickReturn(){

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		scene_Title.BackTitle();


	}


	// 編集チェック
	private bool CheckEdit(){
		// A first sign-up always allows editing; otherwise the current flag is returned unchanged.
		if(firstSignUpFlg ){

			editOkFlg = true;

			return editOkFlg;
		}

		return editOkFlg;
	}

	public bool GetEditOkFlg(){
		return editOkFlg;
	}

	public void ChangeBt(){


		// Does nothing while help is open, and shows the locked-edit dialog only when editing is
		// not allowed.
		if( sceneOnline.helpDialog.showFlg ){
			return;
		}
		if (!editOkFlg) {
			sceneOnline.editableDialog.Show (OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_NO);

			return;
		}
	}

	public void ClickEntry(){

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);

		//名前チェック
		if (sceneProfileUser.textErrorFlg) {

			sceneOnline.editableDialog.Show (OnlineEditableDialog.DIALOG_TYPE.EDITABLE_TEXT);
			Interactable (false);

			return;
		}

		//新規ならそのままエントリー
		if (firstSignUpFlg) {
			sceneOnline.editableDialog.Show (OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_FIRST_CHECK);
			Interactable (false);

			return;

		}

		// Cleared on each call so an earlier comparison does not carry over.
		editNoFlg = false;

		//プロフィールに変更があったか確認
		if (sceneOnline.myData.name != sceneProfileUser.workName) {
			editNoFlg = true;
		}
		if (sceneOnline.myData.gender != sceneProfileUser.gender) {
			editNoFlg = true;
		}
		if (sceneOnline.myData.age != sceneProfileUser.workAge) {
			editNoFlg = true;
		}
		if (sceneOnline.myData.subject != sceneProfileUser.subject) {
			editNoFlg = true;
		}
		if (sceneOnline.myData.club != sceneProfileUser.club) {
			editNoFlg = true;
		}
		if (sceneOnline.myData.address != sceneProfileUser.address) {
			editNoFlg = true;
		}
		if (!editNoFlg) {
			Entry ();
			return;

		}

		sceneOnline.editableDialog.Show (OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_CHECK);

	

		Interactable (false);
	}

	public void Entry(){
		// The editor is copied into myData before branching, so SignUp and UpdateData both see the
		// edited values.
		profileUser.SetMyData ();

		//新規エントリー
		if (firstSignUpFlg) {
			SignUp ();
		} else {

			UpdateData ();
		}
	}

	private void ClickDelete(){

		if (sceneOnline.helpDialog.showFlg) {
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

		sceneOnline.editableDialog.Show (OnlineEditableDialog.DIALOG_TYPE.EDITABLE_DELETE);

		Interactable (false);
	}

	public void DeleteData(){
		sceneOnline.accessDialog.Show(false,false);
	}

	private void ClickSelect(){
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		sceneOnline.ToSelect (0.5f);
	}


	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	public void Show(){


		Frame.SetActive ( true );



		ShowInit();

		// 表示コールバック
		Invoke("ShowInvoke", 0.5f);

		// The previous state must be saved before it is overwritten, because the branches below
		// test StateTypeBefore.
		sceneOnline.StateTypeBefore = sceneOnline.StateType;
		sceneOnline.StateType = Scene_Online.STATE_TYPE.PROFILE;

		//新規かどうか
		firstSignUpFlg = !GameSaveData.GetProfileSetting();



		deleteBt.SetActive (true);

		//セレクトから来ていない＆アまだ記録がない場合ランダムスパイ情報作成
		if (sceneOnline.StateTypeBefore != Scene_Online.STATE_TYPE.SELECT && firstSignUpFlg) {

			RandomProfile ();
		}

		// Returning from SELECT refreshes only the eraser, so unsaved profile edits survive the
		// trip.
		if (sceneOnline.StateTypeBefore == Scene_Online.STATE_TYPE.SELECT) {
			SetEraser ();
		} else {
			SetData ();

			//消しゴム変更前を保存しておいて、プロフィール編集を押した時に変更されていなければそのままエントリー
			workEraser = sceneOnline.myData.kindEraser;
			workColor = sceneOnline.myData.differentColor;
			workEditData = sceneOnline.myData.editEraser;

		}

		//パスワード入力窓を閉じる
		sceneOnline.accessDialog.Hide();


		// CheckEdit runs before Interactable so a first sign-up is unlocked before the controls
		// are set.
		CheckEdit ();
		Interactable (true);

		//初めて開いたならヘルプを出す
		if (PlayerPrefs.GetInt ("DEFINE_FIRST_HELP_PROFILE", 0) == 0) {
			sceneOnline.helpDialog.Show (OnlineHelpDialog.DIALOG_TYPE.HELP_PROFILE);
			Interactable (false);
			PlayerPrefs.SetInt ("DEFINE_FIRST_HELP_PROFILE", 1);
		}

	}

	private void ShowInit(){
		// The start offsets match Hide's targets, so ShowInvoke, called 0.5 s after Show, slides
		// each frame from off-screen to 0.
		eraserFrame.transform.localPosition = new Vector3 (0, 600, eraserFrame.transform.localPosition.z);
		profileFrame.transform.localPosition = new Vector3 (0, -1100, profileFrame.transform.localPosition.z);
		buttonFrame.transform.localPosition = new Vector3 (0, -300, buttonFrame.transform.localPosition.z);
	}

	private void ShowInvoke(){
		iTween.MoveTo(eraserFrame,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
		iTween.MoveTo(profileFrame,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
		iTween.MoveTo(buttonFrame,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
	}

	public void Hide(float time){
		iTween.MoveTo(eraserFrame,iTween.Hash("x",0,"y",600f,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
		iTween.MoveTo(profileFrame,iTween.Hash("x",0,"y",-1100f,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
		iTween.MoveTo(buttonFrame,iTween.Hash("x",0,"y",-300f,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));

		// The slide takes 0.4 s, so a time below that turns Frame off before the frames finish
		// moving.
		Invoke ("HideInvoke",time);
	}
	private void HideInvoke(){
		Frame.SetActive ( false );
	}

	private void RandomProfile(){

		//性別はランダムに決める
		sceneOnline.myData.gender = Random.Range(0,OnlineUserData.GenderList.Length);

		//名前決め直し

		if (sceneOnline.myData.gender == 0) {
			sceneOnline.myData.name = BoyName [Random.Range (0, BoyName.Length)];
		} else {
			sceneOnline.myData.name = GirlName [Random.Range (0, GirlName.Length)];
		}

		//部活はランダムに決める
		sceneOnline.myData.club = Random.Range(0,OnlineUserData.ClubList.Length);

		//年齢はランダムに決める
		sceneOnline.myData.age = Random.Range(6,23);

		//教科もランダムに決める
		sceneOnline.myData.subject = Random.Range(0,OnlineUserData.SubjectList.Length);
		sceneOnline.myData.address = Random.Range(0,OnlineUserData.AddressList.Length);
		sceneOnline.myData.tactics = Random.Range(0,OnlineUserData.TacticsList.Length);

		//消しゴムはスターター固定
		sceneOnline.myData.kindEraser = 0;
		sceneOnline.myData.differentColor = 0;

		//戦歴はなし
		sceneOnline.myData.win = 0;
		sceneOnline.myData.lose = 0;

		// A fresh profile starts with first achievement 1 and the others 0.
		sceneOnline.myData.achieve1 = 1;
		sceneOnline.myData.achieve2 = 0;
		sceneOnline.myData.achieveLink = 0;

	}

	private void SetData(){



		//プロフィールセット
		profileUser.SetName(sceneOnline.myData.name);
		profileUser.SetGender(sceneOnline.myData.gender);
		profileUser.SetAge(sceneOnline.myData.age);
		profileUser.SetSubject(sceneOnline.myData.subject);
		profileUser.SetClub(sceneOnline.myData.club);
		profileUser.SetAddrress(sceneOnline.myData.address);
		profileUser.SetTactics(sceneOnline.myData.tactics);

		//消しゴムセット
		profileUser.SetEraser(sceneOnline.myData.kindEraser,sceneOnline.myData.differentColor);
		profileUser.SetEditEraser (sceneOnline.myData.editEraser);

		//アチーブ
		profileUser.SetAchieve1(sceneOnline.myData.achieve1);
		profileUser.SetAchieve2(sceneOnline.myData.achieve2);
		profileUser.SetAchieveLink (sceneOnline.myData.achieveLink);

		//アチーヴに反映させる
		profileUser.Commit();
	}

	/// <summary>
	/// 消しゴムだけセットしなおし
	/// </summary>
	private void SetEraser(){
		// Only the eraser and its edit data are reset, leaving the other editor fields as they
		// were.
		profileUser.SetEraser(sceneOnline.myData.kindEraser,sceneOnline.myData.differentColor);
		profileUser.SetEditEraser (sceneOnline.myData.editEraser);
	}

	/// <summary>
	/// エントリー
	/// </summary>
	public void SignUp(){
	
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void UpdateData(){


	
	}

	public void SePlay(){
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void SePlayGender(){
		// The first call after this component is created plays no sound; every later call plays
		// BUTTON_OK01.
		if (!firstGenderFlg) {
			firstGenderFlg = true;
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	/// <summary>
	/// RandomProfile picks uniformly from this list for gender 0.
	/// </summary>
	private string[] BoyName = new string[]{
		"たろう", "じろう", "たかし", "ひろし", "おさむ", 
		"てつや", "つよし", "まこと", "けんじ", "だいすけ", 
		"なおき", "たくや", "すすむ", "しげる", "いちろう",
		"よしお", "ゆうと", "しょうた", "つばさ", "たくみ",
		"けんじ", "わたる", "ゆうた", "けいすけ", "かずや", 
		"とものり", "こうへい", "りょうへい", "ひろゆき", "ゆうや",
		"ともや", "きょうすけ", "けいいち", "えいじ", "ひろと", 
		"あつし", "かずき", "ひろき", "けん", "しゅんすけ"
	};
	private string[] GirlName = new string[]{
		"はなこ", "さちよ", "かずこ", "ようこ", "あけみ",
		"まゆみ", "まい", "めぐみ", "あや", "みほ", 
		"さおり", "あい", "みさと", "さくら", "あおい", 
		"はるか", "あゆみ", "ひとみ", "ゆうこ", "ゆい", 
		"あすか", "みどり", "みさき", "ゆみ", "みき",
		"あかね", "ゆり", "あずさ", "かな", "なな",
		"ちか", "あかり","かなこ", "しずか", "しほ", 
		"れいな", "ななこ", "えりか", "りか","えり"
	};


}
