using UnityEngine;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// Singleton ad front end; the first instance survives scene loads and later copies destroy
/// themselves, so all calls should go through Instance.
/// </summary>
public class AdManager : MonoBehaviour {
	//バナーポジション
	public enum BANNER_POS : int {
		BOTTOM,
		MIDDLE,
		TOP
	}
	//ネイティブハウス広告
	public enum NATIVE_HOUSE_AD_TYPE : int {
		DROP_ERASER, // けしかす
		ERASER_PARTY, // パーティー
		SHOGI_ON_DESK, // 将棋
		BASKETBALL_ON_DESK, // バスケ
		SOCCER_ON_DESK_SWITCH, // サッカー
		DROP_ERASER_SWITCH, // けしかすswitch
	}


	private bool	isAdInit = false;	//広告初期化フラグ
	public Texture2D[] imNativeHouseAd;	// 宣伝画像
	public AppQuitDialog appQuitDialog;
	//バナーID
	private BannerView adMobBannerView;
	private string DFP_UNIT_BANNER_ID;
	public string DFP_UNIT_BANNER_ID_ANDROID;
	public string DFP_UNIT_BANNER_ID_IOS;
	//インステ
	private InterstitialAd adMobInterstitialAd;
	private string DFP_UNIT_INST_ID;
	public string DFP_UNIT_INST_ID_ANDROID;
	public string DFP_UNIT_INST_ID_IOS;
	private BannerView adMobRectangleView;
	private bool		isLoadedAdMobRectangleView = false;
	private bool		isShowAdMobRectangleView = false;
	private string DFP_UNIT_REC_ID;
	public string DFP_UNIT_REC_ID_ANDROID;
	public string DFP_UNIT_REC_ID_IOS;
	/// <summary>
	/// The full-screen ad is shown only after this many skipped requests, so every fourth call
	/// shows one; the count is kept in PlayerPrefs and carries across restarts.
	/// </summary>
	private const int INST_SKIP_NUM = 3;
	private const string DEFINE_INST_SKIP_AD = "DEFINE_INST_SKIP_AD";
	private System.Action instClosedCallback = null;
	//IM
	public string	IM_MEDIA_ID_ANDROID;
	public string	IM_FULLSCREEN_ID_ANDROID;
	public string	IM_PUBLISHER_ID = "IM_PUBLISHER_ID_PLACEHOLDER" ;
	private bool	IsCanNetwork = true;
	private static AdManager	instance = null;
	private static float	mGameScreenWidth;
	private static float    mGameScreenHeight;
	/// <summary>
	/// Defaults to 16 so that if the SDK level is never read, the Android 8 (API 26) branches stay
	/// off.
	/// </summary>
	private int androidVersion = 16;//Jelly Beanまでは引っかからないように
	//宣伝画像URL
	public static readonly string[] IM_NATIVE_HOUSE_AD_URL = new string[]{
		"market://details?id=com.example.droperaser&hl=ja",
		"market://details?id=com.example.eraserparty&hl=ja",
		"market://details?id=com.example.shogiondesk&hl=ja",
		"market://details?id=com.example.basketballondesk&hl=ja",
		"https://ec.nintendo.com/JP/ja/titles/70010000009648",
		"https://ec.nintendo.com/JP/ja/titles/70010000015193",
	};

	//ネイティブハウス広告
	private string[,]	IM_NATIVE_HOUSE_AD_TITLE = new string[,]{
		{ "消しゴム落とし", "消しゴム落とし"},
		{ "消しゴムパーティ", "消しゴムパーティ" },
		{ "机で将棋", "机で将棋" },
		{ "机でバスケ", "机でバスケ" },
		{ "机でサッカー for Nintendo Switch", "机でサッカー for Nintendo Switch" },
		{ "ボクらの消しゴム落とし", "ボクらの消しゴム落とし"},
	};
	private string[,]	IM_NATIVE_HOUSE_AD_DESC = new string[,]{
		{ "弾いて！ぶつけて！突き落とせ！ 懐かしの消しゴム落としが人気ゲームアプリで登場！ 敵の消しゴムを机の外へ弾き飛ばせ！", "弾いて！ぶつけて！突き落とせ！ 懐かしの消しゴム落としが人気ゲームアプリで登場！ 敵の消しゴムを机の外へ弾き飛ばせ！"},
		{ "あの大ヒットアプリ「消しゴム落とし」が今度はパーティー版になって帰ってきた！！ 多人数プレイに特化した消しゴム落とし「消しゴムパーティー」ついに登場！", "あの大ヒットアプリ「消しゴム落とし」が今度はパーティー版になって帰ってきた！！ 多人数プレイに特化した消しゴム落とし「消しゴムパーティー」ついに登場！" },
		{ "話題の将棋がスマホアプリになって登場！　お手軽将棋で対戦しよう！目指せ名人！", "話題の将棋がスマホアプリになって登場！　お手軽将棋で対戦しよう！目指せ名人！"},
		{ "机の上がバスケコートに！スーパーダンクを決めよう！", "机の上がバスケコートに！スーパーダンクを決めよう！" },
		{ "みんなで楽しい！ハチャメチャサッカー、キックオフ！", "みんなで楽しい！ハチャメチャサッカー、キックオフ！" },
		{ "なつかしの遊び『消しゴム落とし』一人でじっくり、みんなでワイワイ盛り上がれ！", "なつかしの遊び『消しゴム落とし』一人でじっくり、みんなでワイワイ盛り上がれ！"},
	};

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static AdManager Instance {
		get { return instance; }
	}

	/// <summary>
	/// Sets the width of the game screen.
	/// </summary>
	/// <param name="_width">Width.</param>
	public static void SetGameScreenWidth(float _width) {
		mGameScreenWidth = _width;
	}

	/// <summary>
	/// Gets the width of the game screen.
	/// </summary>
	/// <returns>The game screen width.</returns>
	public static float GetGameScreenWidth() {
		return mGameScreenWidth;
	}
	
	/// <summary>
	/// Sets the height of the game screen.
	/// </summary>
	/// <param name="_height">Height.</param>
	public static void SetGameScreenHeight(float _height) {
		mGameScreenHeight = _height;
	}

	/// <summary>
	/// Gets the height of the game screen.
	/// </summary>
	/// <returns>The game screen height.</returns>
	public static float GetGameScreenHeight() {
		return mGameScreenHeight;
	}
	// ===========================================================
	// プライベート関数
	// -----------------------------------------------------------
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		//Jelly Bean等のバージョンを引っ掛ける
		AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION");
		// Reads Build.VERSION.SDK_INT through JNI; this only works on an Android device, so this
		// call runs on every platform Awake runs on.
		androidVersion = version.GetStatic<int>("SDK_INT");
		Debug.Log("androidVersion " + androidVersion);

		// IDs must be set before Start, which builds the AdMob views from these fields.
		SetID();
		switch(Application.internetReachability){
		case NetworkReachability.NotReachable:
			Debug.Log("ネットワークには到達不可");
			// Reachability is sampled once here; if the app starts offline, IsAdActive stays false
			// for the whole session even after the network returns.
			IsCanNetwork = false;
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			Debug.Log("キャリアデータネットワーク経由で到達可能");
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			Debug.Log("Wifiまたはケーブル経由で到達可能");
			break;
		}

		if (null == instance) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if (instance != this) {
			// A duplicate from a reloaded scene destroys itself, but Awake has already overwritten
			// the static screen and ID state above.
			Destroy(this.gameObject);
		}
	}

	//IDのセット
	private void SetID() {
		//Android
		if (Application.platform == RuntimePlatform.Android) {
			DFP_UNIT_BANNER_ID = DFP_UNIT_BANNER_ID_ANDROID;
			DFP_UNIT_INST_ID = DFP_UNIT_INST_ID_ANDROID;
			DFP_UNIT_REC_ID = DFP_UNIT_REC_ID_ANDROID;
		}
		//それ以外
		else {
			DFP_UNIT_BANNER_ID = DFP_UNIT_BANNER_ID_IOS;
			DFP_UNIT_INST_ID = DFP_UNIT_INST_ID_IOS;
			DFP_UNIT_REC_ID = DFP_UNIT_REC_ID_IOS;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start() {
		if(IsCanNetwork){
			TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
			TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;

			//AdMobバナー要求
			AdMobRequestBanner();
			//AdMobインステ要求
			AdMobRequestInterstitial();
			//Admob rectanble request
			AdMobRequestRectangle();

			// Handlers are attached only here and in ShowAdMobInterstitial; on API 26+ no AdMob
			// interstitial is created, so this is skipped.
			if(adMobInterstitialAd != null){
				//ロード時にイベントを送出する
				adMobInterstitialAd.OnAdLoaded += HandleAdMobInterstitialLoaded;
				//ロードに失敗したらイベントを送出する
				adMobInterstitialAd.OnAdFailedToLoad += HandleAdMobInterstitialFailedToLoad;
				//広告が画面を覆ったときにイベントを送出する
				adMobInterstitialAd.OnAdOpening += HandleAdMobInterstitialOpening;
				//広告を閉じたときにイベントを送出する
				adMobInterstitialAd.OnAdClosed += HandleAdMobInterstitialClosed;
				//ユーザーが広告をクリックしてアプリから移る際にイベントを送出する
				adMobInterstitialAd.OnAdLeavingApplication += HandleAdMobInterstitialLeavingApplication;
			}

			//ネイティブ広告要求
			if(IsMoreThanAndroid8()) {
				IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID_ANDROID, IM_FULLSCREEN_ID_ANDROID);
				IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);
				IMobileSdkAdsUnityPlugin.start(IM_FULLSCREEN_ID_ANDROID);
			}

			// Set only when the network was reachable, so every public show call shows nothing when
			// offline.
			isAdInit = true;
		}
		// Runs even when offline so the quit dialog always has house ad images and URLs; the two
		// arrays are indexed in parallel and must be the same length.
		appQuitDialog.SetHouseAdData(imNativeHouseAd, IM_NATIVE_HOUSE_AD_URL);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy() {
		// Only the registered singleton that finished init unhooks and destroys the native ad
		// objects; a destroyed duplicate must not touch them.
		if(instance == this && isAdInit){
			TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
			TapjoyUnity.Tapjoy.OnConnectFailure -= HandleConnectFailure;

			if(adMobBannerView != null){
				adMobBannerView.Destroy();
			}
			if(adMobInterstitialAd != null){
				adMobInterstitialAd.OnAdLoaded -= HandleAdMobInterstitialLoaded;
				adMobInterstitialAd.OnAdFailedToLoad -= HandleAdMobInterstitialFailedToLoad;
                adMobInterstitialAd.OnAdOpening -= HandleAdMobInterstitialOpening;
                adMobInterstitialAd.OnAdClosed -= HandleAdMobInterstitialClosed;
                adMobInterstitialAd.OnAdLeavingApplication -= HandleAdMobInterstitialLeavingApplication;
                adMobInterstitialAd.Destroy();
			}
			if(adMobRectangleView != null){
				adMobRectangleView.Destroy();
			}
		}
	}
	
	// ===========================================================
	// パブリック関数
	// -----------------------------------------------------------
	/// <summary>
	/// バナーの表示非表示
	/// </summary>
	public void ShowBanner(BANNER_POS _pos, bool _show) {
		// Before init or when offline, nothing is shown and _pos is not used; the banner is always
		// at the bottom.
		if(IsAdActive() == false){
			return;
		}

		if(_show){
			//AdMob バナー表示
			ShowAdMobBanner();
			Debug.Log("バナー広告表示");
		}
		else {
			//AdMob バナー非表示
			HideAdMobBanner();
			Debug.Log("バナー広告非表示");
		}
	}

	/// <summary>
	/// インステの表示
	/// </summary>
	/// <param name="_closedCallback"></param>
	public void ShowInterstitial(Action _closedCallback = null) {
		if(IsAdActive() == false){
			if (_closedCallback != null) { _closedCallback(); }
			return;
		}

		// Overwrites any earlier pending callback, so only the latest caller is resumed.
		instClosedCallback = _closedCallback;

		if(IsMoreThanAndroid8()) {
			// IMインステ表示
			ShowImInterstitial();
		}else{
			// AdMobインステ表示
			ShowAdMobInterstitial();
		}

	}

	/// <summary>
	/// ゲームオーバー時 アプリ告知広告
	/// </summary>
	public void ShowRectangle(bool _value) {
		if(IsAdActive() == false){
			return;
		}
		else {
			if(_value){
				// レクタングル表示
				ShowAdMobRectangle();
			}
			else {
				// レクタングル非表示する
				HideAdMobRectangle();
			}
		}
	}

	public void HandleConnectSuccess()
	{
		Debug.Log("C#: Handle Connect Success");
	}

	public void HandleConnectFailure()
	{
		Debug.Log("C#: Handle Connect Failure");
		
		// Connect again after some time or based on user action
		TapjoyUnity.Tapjoy.Connect();
	}

	/// <summary>
	/// Shows the app quit dialog.
	/// </summary>
	/// <returns><c>true</c>, if app quit dialog was shown, <c>false</c> otherwise.</returns>
	public bool ShowAppQuitDialog(){
		// Always returns true; the dialog itself ignores the call if the 0.1 s debounce is still
		// running.
		appQuitDialog.Show(true);
		return true;
	}

	/// <summary>
	/// Admob バナー
	/// </summary>
	private void AdMobRequestBanner() {
		// The view is made once and reused; each later call only loads a new request into it.
		if (adMobBannerView == null) {
			string adUnitId = DFP_UNIT_BANNER_ID;

			// Create a 320x50 banner at the bottom of the screen.
			adMobBannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		}
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		adMobBannerView.LoadAd(request);
	}

	public void ShowAdMobBanner() {
		if (adMobBannerView != null) {
			adMobBannerView.Show();
		}

	}

	public void HideAdMobBanner() {
		if (adMobBannerView != null){
			adMobBannerView.Hide();
		}
	}
	/// <summary>
	/// AdMobインステ要求
	/// </summary>
	private void AdMobRequestInterstitial() {
		// On API 26+ the i-mobile ad is used instead, so adMobInterstitialAd stays null.
		if(IsMoreThanAndroid8()) {
			return;
		}
		string adUnitId = DFP_UNIT_INST_ID;
		// Create an interstitial.
		adMobInterstitialAd = new InterstitialAd(adUnitId);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		adMobInterstitialAd.LoadAd(request);
	}

	public void ShowAdMobInterstitial() {
		// Load the interstitial with the request.
		if(adMobInterstitialAd != null && !adMobInterstitialAd.IsLoaded()) {
			// Check the loading state and any errors.
			// Create an empty ad request.
			string adUnitId = DFP_UNIT_INST_ID;
			adMobInterstitialAd.Destroy();
			adMobInterstitialAd = new InterstitialAd(adUnitId);
			adMobInterstitialAd.OnAdLoaded += HandleAdMobInterstitialLoaded;
			adMobInterstitialAd.OnAdFailedToLoad += HandleAdMobInterstitialFailedToLoad;
			adMobInterstitialAd.OnAdOpening += HandleAdMobInterstitialOpening;
			adMobInterstitialAd.OnAdClosed += HandleAdMobInterstitialClosed;
			adMobInterstitialAd.OnAdLeavingApplication += HandleAdMobInterstitialLeavingApplication;
			AdRequest newRequest = new AdRequest.Builder().Build();
            adMobInterstitialAd.LoadAd(newRequest);
		}

		//広告をスキップする回数
		int skipNum = PlayerPrefs.GetInt(DEFINE_INST_SKIP_AD, 0);
		// At three or more skips, the ad is shown only if it is loaded; otherwise the counter is
		// left as is, so the next call tries again.
		if(skipNum >= INST_SKIP_NUM) {
			if(adMobInterstitialAd != null) {
				//広告が読込み済みだったら広告を表示して終了
				if(adMobInterstitialAd.IsLoaded()) {
					adMobInterstitialAd.Show();
					skipNum = 0;
					PlayerPrefs.SetInt(DEFINE_INST_SKIP_AD, skipNum);
					Debug.Log("インステ広告表示");
					// Returning here leaves instClosedCallback pending until
					// HandleAdMobInterstitialClosed runs it.
					return;
				}
			}
		}else{
			// Counts 0→1→2→3; the call that finds 3 is the one that shows.
			skipNum++;
			PlayerPrefs.SetInt(DEFINE_INST_SKIP_AD, skipNum);
		}
		//Admobの読み込んでいない時にコールバックが不発になってゲームが進まないことがある
		if (instClosedCallback != null) {
			instClosedCallback();
			instClosedCallback = null;
			Debug.Log("インステコールバック");
		}
	}
	/// <summary>
	/// 途中終了した場合など、広告をスキップするタイミングが変わるようにリセットする
	/// </summary>
	public void InitInterstitialCount() {
		// Resetting to 0 means the next ad comes after three more requests.
		PlayerPrefs.SetInt(DEFINE_INST_SKIP_AD, 0);
	}

	/// <summary>
	/// Admob rectangle
	/// </summary>
	private void AdMobRequestRectangle() {
		if (adMobRectangleView == null) {
			string adUnitId = DFP_UNIT_REC_ID;
			// Create a rectangle.
			adMobRectangleView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Bottom);

			isLoadedAdMobRectangleView = false;
			isShowAdMobRectangleView   = false;
			// The first load hides the view because a BannerView appears on load; later reloads
			// keep whatever visibility Show/Hide set.
			adMobRectangleView.OnAdLoaded += (object sender, EventArgs args) => {
				if(!isLoadedAdMobRectangleView) {
					adMobRectangleView.Hide();
				}
				isLoadedAdMobRectangleView = true;
				Debug.Log("isLoadedAdMobRectangleView = " + isLoadedAdMobRectangleView);
			};
			adMobRectangleView.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
				Debug.Log("adMobRectangleView.OnAdFailedToLoad");
			};
		}
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the rectangle with the request.
		adMobRectangleView.LoadAd(request);
	}

	public void ShowAdMobRectangle() {
		if(!IsAdActive()) {
			return;
		}

		// Showing needs a completed load and is ignored if already shown, so repeated calls do not
		// hide the banner again.
		if (IsLoadedAdMobRectangle() == false
			|| IsShowAdMobRectangle() == true){
			return;
		}
		else {
			if (adMobRectangleView != null) {
				isShowAdMobRectangleView = true;
				adMobRectangleView.Show();
				// The rectangle and the banner both sit at the bottom, so the banner is hidden
				// while the rectangle is up.
				Instance.ShowBanner(BANNER_POS.BOTTOM, false);
			}
		}
		//表示したので読み込み再開
		AdMobRequestBanner();
	}

	public void HideAdMobRectangle() {
		if(!IsAdActive()) {
			return;
		}
		if (IsLoadedAdMobRectangle() == false
			|| IsShowAdMobRectangle() == false){
			return;
		}
		else {
			if (adMobRectangleView != null){
				isShowAdMobRectangleView = false;
				adMobRectangleView.Hide();
				// Brings the bottom banner back once the rectangle is gone.
				Instance.ShowBanner(BANNER_POS.BOTTOM, true);
			}
		}
		//非表示にしたので広告の読み込みを開始する
		AdMobRequestRectangle();
	}

	/// <summary>
	/// 広告のロード状態
	/// </summary>
	public bool IsLoadedAdMobRectangle() {
		return isLoadedAdMobRectangleView;
	}

	/// <summary>
	/// 広告の表示状態
	/// </summary>
	public bool IsShowAdMobRectangle() {
		return isShowAdMobRectangleView;
	}

	/// <summary>
    /// インタースの読み込みが完了したときに呼ばれます
    /// </summary>
    public void HandleAdMobInterstitialLoaded(object sender, EventArgs args) {
		Debug.Log("HandleAdMob InterstitialLoaded event received.");
	}
	/// <summary>
	/// インタースがロードに失敗したら呼ばれます
	/// </summary>
	public void HandleAdMobInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("HandleAdMob InterstitialFailedToLoad event received. " + args.Message);
	}
	/// <summary>
	///  インタースがオープンしたときに呼ばれます
	/// </summary>
	public void HandleAdMobInterstitialOpening(object sender, EventArgs args) {
		Debug.Log("HandleAdMob InterstitialOpening event received.");
	}
	/// <summary>
	/// インタースが閉じられたときに呼ばれます
	/// </summary>
	public void HandleAdMobInterstitialClosed(object sender, EventArgs args) {
		Debug.Log("HandleAdMob InterstitialClosed event received.");
		if (instClosedCallback != null) {
			instClosedCallback();
			instClosedCallback = null;
			Debug.Log("インステコールバック");
		}
    }
    /// <summary>
	/// インステ広告をタップしてアプリが非アクティブになったときに呼ばれます
	/// </summary>
	public void HandleAdMobInterstitialLeavingApplication(object sender, EventArgs args) {
		print("HandleAdMob InterstitialLeavingApplication event received.");
	}

	public void ShowImInterstitial() {
		if(IsAdActive() == false) {
			return;
		}

		//広告をスキップする回数
		int skipNum = PlayerPrefs.GetInt(DEFINE_INST_SKIP_AD, 0);
		if(skipNum >= INST_SKIP_NUM) {
			//広告が読込み済みだったら広告を表示して終了
			IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_ANDROID);
			skipNum = 0;
			PlayerPrefs.SetInt(DEFINE_INST_SKIP_AD, skipNum);
			Debug.Log("インステ広告表示");
			return;
		}else{
			skipNum++;
			PlayerPrefs.SetInt(DEFINE_INST_SKIP_AD, skipNum);
		}
		//広告の読み込みが間に合わない時はそのままコールバックを返すことも必要
		if (instClosedCallback != null) {
			instClosedCallback();
			instClosedCallback = null;
			Debug.Log("インステコールバック");
		}
	}

	private void imobileSdkAdsSpotDidReady(string value) {
		Debug.Log("imobileSdkAdsSpotDidReady " + value);
	}

	private void imobileSdkAdsSpotDidShow(string value) {
		Debug.Log("imobileSdkAdsSpotDidShow " + value);
	}

	private void imobileSdkAdsSpotDidClick(string value) {
		Debug.Log("imobileSdkAdsSpotDidClick " + value);
	}

	private void imobileSdkAdsSpotDidClose(string value) {
		Debug.Log("imobileSdkAdsSpotDidClose " + value);
		// Resumes the game when the i-mobile ad closes; a failure resumes it too.
		if (instClosedCallback != null) {
			instClosedCallback();
			instClosedCallback = null;
			Debug.Log("インステコールバック");
		}
	}

	private void imobileSdkAdsSpotDidFail(string spotIdAndFailReason) {
		// spotIdAndFailReasonはスポットIDと失敗理由が入ったstring型のimobileSdkAdsSpotDidFail
		Debug.Log("imobileSdkAdsSpotDidFail " + spotIdAndFailReason);
		if (instClosedCallback != null) { instClosedCallback(); instClosedCallback = null; }
	}

	/// <summary>
	/// Determines whether this instance is vertically long aspect ratio.
	/// </summary>
	/// <returns><c>true</c> if this instance is longitudinal aspect ratio; otherwise, <c>false</c>.</returns>
	/// <param name="width">Width.</param>
	/// <param name="height">Height.</param>
	private bool IsVerticallyLongAspectRatio(float width = 4.0f, float height = 3.0f) {
		float __setWidth  = 0.0f;
		float __setHeight = 0.0f;
		__setWidth  = getDensitySize(Screen.width);
		__setHeight = getDensitySize(Screen.height);
		// A 4:3 target gives 1.333; a 1080×1920 portrait screen gives 0.5625 and a ratio of about
		// 0.42, so it counts as vertically long.
		float __targetRatio = width / height;
		float __screenRatio = __setWidth * 1.0f / __setHeight;
		float __ans = __screenRatio / __targetRatio;
		if (__ans <= 1.0f) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the size of the density.
	/// </summary>
	/// <returns>The density size.</returns>
	/// <param name="size">Size.</param>
	private static int getDensitySize(int size){
		AndroidJavaObject displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = windowManager.Call<AndroidJavaObject> ("getDefaultDisplay");
		display.Call("getMetrics", displayMetrics);
		float density = displayMetrics.Get<float>("density");

		// Converts pixels to dp, rounded; for example, 1080 px at density 3.0 gives 360.
		return (int)(size / density + 0.5f);
	}

	/// <summary>
	/// Determines whether this instance is ad active.
	/// </summary>
	/// <returns><c>true</c> if this instance is ad active; otherwise, <c>false</c>.</returns>
	public bool IsAdActive() {
		return (isAdInit && IsCanNetwork);
	}

	/// <summary>
	/// Determines whether this instance is english language.
	/// </summary>
	/// <returns><c>true</c> if this instance is english language; otherwise, <c>false</c>.</returns>
	public bool IsEnglishLanguage() {
		return false;
	}

	/// <summary>
	/// Determines whether this instance is iphone x.
	/// </summary>
	/// <returns><c>true</c> if this instance is iphone x; otherwise, <c>false</c>.</returns>
	private bool IsiPhoneX() {
		int __setWidth  = 0;
		int __setHeight = 0;
		return false;
	}

	private bool IsMoreThanAndroid8() {
		// API level 26 is Android 8.0.
		return androidVersion >= 26;
	}

	public void ShowReviewDialog() {
	}
}
