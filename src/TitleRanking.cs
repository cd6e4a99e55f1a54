/*
 * Loads and shows the online ranking each time the panel is enabled. OnEnable shows a loading
 * text, hides the list and requests the ranking for the saved player rate; GetResult either fills
 * the list through Show or shows a failure text. Show hands the arrays to SetRanking, rebuilds the
 * scroll size, writes the player's own rank and offsets the list by that rank. Show(float),
 * ShowInvoke and DeleteOk allow Hide 0.2 s after the given delay, and Hide then only stops scroll
 * motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleRanking : MonoBehaviour
{
	private Scene_Title mSceneTitle;

	[SerializeField]
	private Text loadText;

	[SerializeField]
	private GameObject rankingObj;

	[SerializeField]
	private SetRanking setRanking;

	[SerializeField]
	public ScrollRect scrollRect;

	private NiftyNetwork.UserData[] userList;

	[SerializeField]
	private Text numText;

	private bool deleteOkFlg;

	[SerializeField]
	private Image imageDialog;

	void OnEnable()
	{
		// Requires the panel to sit directly under the object holding Scene_Title, whose
		// NowFadeFlg and NextSetting ClickCloseButton uses.
		mSceneTitle = transform.parent.GetComponent<Scene_Title>();

		loadText.gameObject.SetActive(true);
		loadText.text = "読み込み中...";

		rankingObj.SetActive(false);

		// ランキング取得
		NiftyNetwork.Instance.CallGetRanking(GameSaveData.GetUserData_Rate(GameSaveData.UserType.My), GetResult);
	}

	void Start()
	{

	}

	private void GetResult(NiftyNetwork.ReturnData _data)
	{
		if (_data.result == NiftyNetwork.RESULT.SUCCESS)
		{
			// 成功

			Show(_data.rankingData.num, _data.rankingData.idList, _data.rankingData.nameList, _data.rankingData.rateDataList);

			loadText.gameObject.SetActive(false);

			// Sets X to 0 to bring the list into place, keeping its Y and Z.
			rankingObj.transform.localPosition = new Vector3(
				0.0f,
				rankingObj.transform.localPosition.y,
				rankingObj.transform.localPosition.z
			);
		}
		else
		{
			Debug.Log("失敗したよ！");
			loadText.text = "読み込みに失敗しました";
		}
	}

	void Update()
	{

	}

	public void Show(int _num, string[] _userId, string[] _userName, long[] _rate)
	{
		rankingObj.SetActive(true);

		// 値設定
		for(int i = 0; i < _userId.Length; ++i){
			setRanking.SetData(_userId, _userName, _rate);
		}
		Show(0.3f);

		// 描画に必要な値を入れて毎回呼ぶ
		setRanking.OnPostSetupItems();

		// 自分が10戦未満なら順位を表示しない
		int allGameNum = GameSaveData.GetUserData_Win(GameSaveData.UserType.My) + GameSaveData.GetUserData_Lose(GameSaveData.UserType.My);
		// Under ten games the rank is hidden, and an unranked player (-1) is also shown as outside
		// the ranking; both set the scroll target to row 1.
		if (allGameNum < 10) {
			numText.text = "10戦すると順位が表示されます";
			numText.fontSize = 37;
			_num = 1;
		} else {
			// 順位描画
			numText.fontSize = 40;
			if (_num == -1) {
				numText.text = "あなたの順位：ランク外";
				_num = 1;
			} else {
				numText.text = "あなたの順位：" + _num + "位";
			}
		}
		// ランキングスクロール
		if (_num > 500) {
			_num = 1;
		}
		setRanking.transform.localPosition = new Vector3 (
			setRanking.transform.localPosition.x,
			_num * 43.2f,
			setRanking.transform.localPosition.z
		);
		scrollRect.decelerationRate = 0.135f;
	}

	public void ShowUser(int index,int number)
	{

	}

	private bool showOkFlg = true;

	public void Show(float time = 0)
	{
		// showOkFlg is set back only in HideInvoke, so later Show(float) calls are ignored until
		// then.
		if (!showOkFlg) {
			return;
		}
		deleteOkFlg = false;
		showOkFlg = false;
		Invoke("ShowInvoke", time);
	}

	public void ShowInvoke()
	{
		Invoke("DeleteOk", 0.2f);
	}

	private void DeleteOk()
	{
		deleteOkFlg = true;
	}

	public void Hide()
	{
		if (!deleteOkFlg) {
			return;
		}
		scrollRect.StopMovement();
	}

	public void HideInvoke()
	{
		showOkFlg = true;
		Destroy(this.gameObject);
	}

	public void ClickPrivacyPolicy() {
		if (NiftyNetwork.Instance.GetAccessFlg()) {
			return;
		}

		Application.OpenURL("https://mb.api.cloud.nifty.com/2013-09-01/applications/YOUR_APPLICATION_ID/publicFiles/agreement_all.html");
	}

	public void ClickCloseButton()
	{
		if (mSceneTitle.NowFadeFlg) {
			return;
		}

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

		mSceneTitle.NextSetting();
	}
}
