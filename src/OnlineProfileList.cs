/*
 * Shows a popup list for picking one profile field: address, club, subject, tactics or linking
 * word. Show locks titleProfile, sets the title and list contents from the index and scales the
 * dialog in. It also positions the list near the current choice. ClickList passes the picked index
 * to the matching onlineProfileUser setter and calls Hide. HideInvoke, 0.3 s later, unlocks
 * titleProfile and destroys this GameObject, so each instance serves a single pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineProfileList : MonoBehaviour {

	public enum LIST_TYPE{
		ADDRESS,
		CLUB,
		SUBJECT,
		TACTICS,
		ACHIEVELINK
	}
	public LIST_TYPE StateType;


	//プロフィールの色
	public Color[] ProfileColor;
	public TitleProfile titleProfile;
	public OnlineProfileUser onlineProfileUser;

	[SerializeField]
	private GameObject dialog;

	[SerializeField]
	public ScrollRect scrollRect;
	[SerializeField]
	private GameObject Frame;

	[SerializeField]
	private OnlineSetProfileList profileList;

	[SerializeField]
	private Text titleText;
	/// <summary>
	/// Ordered like LIST_TYPE, so the index passed to Show selects both the type and the title; an
	/// index above 4 throws here.
	/// </summary>
	private string[] titleList = new string[]{
		"出身地を選んでください",
		"部活を選んでください",
		"好きな教科を選んでください",
		"作戦を選んでください",
		"助詞を選んでください",
	};

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// ダイアログを開く
	/// </summary> 
	public void Show( int index ){


		titleProfile.Interactable (false);

		StateType = (LIST_TYPE)index;

		// Tactics and the linking word can always be chosen; the other lists only open when
		// editing is allowed. Otherwise HideInvoke unlocks the title profile and destroys this list.
		if (StateType != LIST_TYPE.TACTICS && StateType != LIST_TYPE.ACHIEVELINK && !titleProfile.GetEditOkFlg ()) {
			HideInvoke ();
			return;
		}

		Frame.SetActive(true);

		titleText.text = titleList [index];

		profileList.SetListType ((LIST_TYPE)index,onlineProfileUser);

		//ダイアログアニメーション

		dialog.transform.localScale = new Vector3(0.0f, dialog.transform.localScale.y,dialog.transform.localScale.z);
		// Grows only the width, from 0 to 0.5, over 0.2 s.
		iTween.ScaleTo(dialog, iTween.Hash("x",0.5f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		// 表示
		dialog.SetActive( true );

		int num = 0;
		int maxnum = 0;
		/*numとmaxnumで縦の長さを測り初期位置を設定する*/
		if (StateType == LIST_TYPE.ADDRESS) {
			num = onlineProfileUser.address;
			maxnum = OnlineUserData.AddressList.Length;
		}
		if(StateType == LIST_TYPE.CLUB){
			// IndexOf finds the first entry equal to ClubList[club], which equals club unless an
			// identical entry comes earlier.
			num = System.Array.IndexOf(OnlineUserData.ClubList,OnlineUserData.ClubList[onlineProfileUser.club]);
			maxnum = OnlineUserData.ClubList.Length;
		}
		if(StateType == LIST_TYPE.SUBJECT){
			num = onlineProfileUser.subject;
			maxnum = OnlineUserData.SubjectList.Length;
		}

		if(StateType == LIST_TYPE.TACTICS){
			num = onlineProfileUser.tactics;
			maxnum = OnlineUserData.TacticsList.Length;
		}
		if(StateType == LIST_TYPE.ACHIEVELINK){
			num = onlineProfileUser.achievelink;
			maxnum = OnlineUserData.AchiveLinkList.Length;
		}
		// Each row is 80 high. With num 3 and 20 rows, setNum is 320, under the cap of 1600 - 710
		// = 890, so it stays 320. With num 15, setNum 1280 is capped to 890, which is over 710, so
		// it becomes 1245.
		float setNum = num * 80.0f + 80;
		float maxScrollPos = (80) * maxnum - 710;

		if(setNum > maxScrollPos){
			setNum = maxScrollPos;
		}
		if(setNum > 710){
			setNum += 355;
		}
		profileList.transform.localPosition = new Vector3(profileList.transform.localPosition.x,setNum,profileList.transform.localPosition.z);
		Debug.Log("profileList.transform.localPosition" + profileList.transform.localPosition);
		
	}

	// ダイアログを開く
	private void ShowInvoke(){

		// スケールアニメーション
		dialog.transform.localScale = new Vector3(0.0f, dialog.transform.localScale.y,dialog.transform.localScale.z);
		iTween.ScaleTo(dialog, iTween.Hash("x",1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		// 表示
		dialog.SetActive( true );
	
	}

	// ダイアログを隠す
	public void Hide(){

		// The sound plays only when seInterval is zero or below; it is then set to 0.2, so another
		// close before seInterval drops back to zero is silent.
		if (onlineProfileUser.seInterval <= 0) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
			onlineProfileUser.seInterval = 0.2f;

		}


		// スケールアニメーション
		iTween.ScaleTo( dialog, iTween.Hash(
			"x",0,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad
		));

		Frame.SetActive(false);

		// 表示コールバック
		Invoke("HideInvoke", 0.3f);

	}

	// 表示の後に
	public void HideInvoke(){
		dialog.SetActive( false );



		titleProfile.Interactable (true);

		// The whole list object is destroyed, so Show cannot be called again on this instance.
		Object.Destroy (gameObject);

	}

	//番号情報
	public void ClickList(int index){

		// The index is passed to the setter unchecked; only the branch matching StateType runs.
		if (StateType == LIST_TYPE.ADDRESS) {
			onlineProfileUser.SetAddrress(index);
		}
		if(StateType == LIST_TYPE.CLUB){
			onlineProfileUser.SetClub(index);
		}
		if(StateType == LIST_TYPE.SUBJECT){
			onlineProfileUser.SetSubject(index);
		}
		if(StateType == LIST_TYPE.TACTICS){
			onlineProfileUser.SetTactics(index);
		}
		if(StateType == LIST_TYPE.ACHIEVELINK){
			onlineProfileUser.SetAchieveLink(index);
		}

		Hide();

	}
}
