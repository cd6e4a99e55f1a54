/*
 * Shows the result dialog after online battles, with one panel per DIALOG_TYPE taken from the
 * dialog array by the enum's integer value. Show runs the matching Init method, which adds eraser
 * points through GameSaveData, fills the panel's texts and, for the left and win cases, adds
 * achievement counts. Only if that method returns true does it turn on Frame and, 0.3 seconds
 * later, ShowInvoke pops the panel in and plays a sound. Hide shrinks the same panel, and 0.3
 * seconds later HideInvoke turns every panel off and asks mRewardManager for its reward dialog.
 * dialogType is the state that links Show, the delayed calls and Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineBattleDialog : MonoBehaviour
{
	/// <summary>
	/// Each value is used as an index into dialog, so the enum order must match the order of the
	/// panels in the inspector array.
	/// </summary>
	public enum DIALOG_TYPE
	{
		BATTLE_WIN	= 0,
		BATTLE_LOSE	,
		BATTLE_LEFT	,
	}

	[SerializeField]private Scene_Online sceneOnline;

	[SerializeField]private GameObject[] dialog;

	[SerializeField]private Text battleLeftNum;
	[SerializeField]private Text battleLeftResult;
	[SerializeField]private Text battleLeftReward;

	[SerializeField]private Text battleWinResult;
	[SerializeField]private Text battleWinReward;

	[SerializeField]private Text battleLoseResult;
	[SerializeField]private Text battleLoseReward;

	[SerializeField]private GameObject Frame;

	[SerializeField]
	private OnlineRewardManager		mRewardManager;

	/// <summary>
	/// Hide and both delayed methods act on this value, so it must still hold the shown type when
	/// the dialog closes.
	/// </summary>
	public DIALOG_TYPE dialogType = DIALOG_TYPE.BATTLE_LEFT;

	// Use this for initialization
	void Start ()
	{
		//現在Showでアクティヴ切り替えしているのでここではしない
	}

	/// <summary>
	/// ダイアログ指定表示
	/// </summary>
	public void Show( DIALOG_TYPE type )
	{
		// Stays true unless the chosen Init method reports that nothing was earned.
		bool flg = true;
		dialogType = type;

		if( dialogType == DIALOG_TYPE.BATTLE_LEFT ) {
			flg = InitBattleLeft();
		}

		if( dialogType == DIALOG_TYPE.BATTLE_WIN ) {
			flg = InitBattleWin();
		}

		if( dialogType == DIALOG_TYPE.BATTLE_LOSE ) {
			flg = InitBattleLose();
		}

		// When false, the texts have been set and the achievements counted, but neither Frame nor
		// the panel is shown.
		if( flg ) {
			Frame.SetActive( true );
			// Invoke finds the method by its name string, so renaming ShowInvoke breaks the
			// delayed show without a compile error.
			Invoke( "ShowInvoke" , 0.3f );
		}
	}

	public void ShowFrame()
	{
		Frame.SetActive( true );
	}

	/// <summary>
	/// ↑のSHOWの遅延処理
	/// </summary>
	public void ShowInvoke()
	{
		// x and y start at zero and z is kept, so the 0.2 second local tween grows the panel from
		// nothing to full size.
		dialog[(int)dialogType].transform.localScale = new Vector3( 0,0,dialog[(int)dialogType].transform.localScale.z );
		iTween.ScaleTo( dialog[(int)dialogType] , iTween.Hash( "x", 1, "y", 1, "time", 0.2f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog[(int)dialogType].SetActive( true );

		if( dialogType == DIALOG_TYPE.BATTLE_WIN ){
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ONLINE_WIN );
		}

		if( dialogType == DIALOG_TYPE.BATTLE_LOSE ){
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ONLINE_LOSE );
		}
	}

	/// <summary>
	/// ボタンリスナー
	/// OKで閉じる
	/// </summary>
	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		Hide();

		// GetInt returns 0 for a missing key, so the review dialog appears only once this key has
		// been stored as 1.
		if (PlayerPrefs.GetInt("DEFINE_BATTLE_RESULT") == 1) {
			AdManager.Instance.ShowReviewDialog();
		}
	}

	/// <summary>
	/// 閉じる時の演出的な
	/// </summary>
	public void Hide()
	{
		// Frame goes off at once, while the 0.3 second wait before HideInvoke outlasts the 0.2
		// second shrink.
		iTween.ScaleTo( dialog[(int)dialogType] , iTween.Hash( "x", 0, "y", 0, "time", 0.2f,"islocal",true, "easetype", iTween.EaseType.easeOutQuad ) );
		Frame.SetActive( false );
		Invoke( "HideInvoke", 0.3f );
	}

	public void HideInvoke()
	{
		// Every panel is turned off, not just the one shown.
		for( int i = 0 ; i < dialog.Length ; i++ ) {
			dialog[i].SetActive( false );
		}

		// リワードダイヤログ表時
		mRewardManager.ShowRewardDialog();
	}

	/// <summary>
	/// 残り対戦数のリザルト演出
	/// </summary>
	public bool InitBattleLeft()
	{
		bool flg = true;
		// 保持しているの勝敗情報を取得
		int beforeWin =PlayerPrefs.GetInt( "DEFINE_BEFORE_WIN" , 0 );
		int beforeLose = PlayerPrefs.GetInt( "DEFINE_BEFORE_LOSE" , 0 );
		// Results since the stored values count as the battles this dialog reports; this method
		// reads those values but does not update them.
		int nowWin = sceneOnline.myData.win;
		int nowLose = sceneOnline.myData.lose;

		// 対戦数 = リザルト対戦数
		int battleWin = (nowWin-beforeWin);
		int battleLose = (nowLose-beforeLose);
		int eachBattle = battleWin+battleLose;

		// Example: with stored values of 3 wins and 2 losses and current values of 5 and 3,
		// battleWin is 2, battleLose is 1, eachBattle is 3 and the reward is 2*50+1*10 = 110. With
		// no new battles the reward is 0, nothing is added and flg becomes false.
		int eraserPoint = (battleWin*50) + (battleLose*10);
		// 加算しようとポイントが０以下ならリターン
		if( eraserPoint <= 0 ) {
			flg = false;
		} else {
			GameSaveData.AddEraserPoint( eraserPoint );
		}

		// The color tags are Unity rich text that turn the count red.
		string num = "<color=#ff0000ff>"+eachBattle+"人</color>"+"と対戦して\n";
		string result = battleWin+"勝"+battleLose+"敗";
		string reward = "報酬として\n　<color=#ff0000ff>"+eraserPoint+"Pointを</color>\n　　　獲得しました！";

		// テキスト反映
		battleLeftNum.text = num;
		battleLeftResult.text = result;
		battleLeftReward.text = reward;

		// 実績処理
		AchieveEraser( battleWin );
		return flg;
	}

	/// <summary>
	/// ９勝したときのリザルト演出
	/// 現状９勝したら150POINT
	/// </summary>
	public bool InitBattleWin()
	{
		bool flg = true;
		int nowWin = sceneOnline.myData.win;
		int nowLose = sceneOnline.myData.lose;
		// The reward is fixed at 150, so this method always adds the points and returns true.
		int eraserPoint = 150;
		// 加算しようとポイントが０以下ならリターン
		if( eraserPoint <= 0 ) {
			flg = false;
		} else {
			GameSaveData.AddEraserPoint( eraserPoint );
		}

		string result = "戦績 "+nowWin+"勝"+nowLose+"敗";
		string reward = "報酬として\n　<color=#ff0000ff>"+eraserPoint+"Pointを</color>\n　　　獲得しました！";

		// テキスト反映
		battleWinResult.text = result;
		battleWinReward.text = reward;

		// 実績処理
    	AchieveEraser( 1 );

		return flg;
	}

	/// <summary>
	/// ９連敗したときのリザルト演出
	/// 現状９敗したら50POINT
	/// </summary>
	public bool InitBattleLose()
	{
		bool flg = true;
		int nowWin = sceneOnline.myData.win;
		int nowLose = sceneOnline.myData.lose;
		// Unlike the other two Init methods, this one does not call AchieveEraser.
		int eraserPoint = 50;
		// 加算しようとポイントが０以下ならリターン
		if( eraserPoint <= 0 ) {
			flg = false;
		} else {
			GameSaveData.AddEraserPoint( eraserPoint );
		}

		string result = "戦績 "+nowWin+"勝"+nowLose+"敗";
		string reward = "報酬として\n　<color=#ff0000ff>"+eraserPoint+"Pointを</color>\n　　　獲得しました！";

		// テキスト反映
		battleLoseResult.text = result;
		battleLoseReward.text = reward;

		return flg;
	}

	// 実績判定
	private void AchieveEraser( int win )
	{
		// Each list below adds win to one achievement when the held kind is in that list. Kinds 17
		// and 130 are in two lists, so they add to both WIN_ROBO and WIN_NORMAL_COMBO_ERASER. From
		// InitBattleLeft, win can be 0.
		int eraser = sceneOnline.myData.kindEraser;

		if( eraser == 107 ||
    		eraser == 108 ||
       		eraser == 109 ||
       		eraser == 110 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_INSECT , win );
  		}

  		if( eraser == 7 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_SUSHI , win );
  		}

  		if( eraser == 6 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_CAKE , win );
  		}

  		if( eraser == 17 ||
    		eraser == 130 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_ROBO , win );
  		}

  		if( eraser == 1 ||
    		eraser == 48 ||
       		eraser == 49 ||
       		eraser == 50 ||
       		eraser == 98 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_CAR , win );
  		}

  		if( eraser == 51 ||
    		eraser == 52 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_AIRPLANE , win );
  		}

  		if( eraser == 5 ||
    		eraser == 8 ||
       		eraser == 9 ||
       		eraser == 10 ||
       		eraser == 11 ||
       		eraser == 12 ||
       		eraser == 13 ||
       		eraser == 14 ||
       		eraser == 15 ||
       		eraser == 16 ||
       		eraser == 17 ||
       		eraser == 20 ||
       		eraser == 25 ||
       		eraser == 26 ||
       		eraser == 27 ||
       		eraser == 28 ||
       		eraser == 29 ||
       		eraser == 30 ||
       		eraser == 31 ||
       		eraser == 32 ||
       		eraser == 33 ||
       		eraser == 42 ||
       		eraser == 43 ||
       		eraser == 44 ||
       		eraser == 45 ||
       		eraser == 46 ||
       		eraser == 47 ||
       		eraser == 128 ||
       		eraser == 129 ||
       		eraser == 130 ) {
    		OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.WIN_NORMAL_COMBO_ERASER , win );
  		}
	}
}
