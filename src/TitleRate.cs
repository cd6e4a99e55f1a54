/*
 * Shows how players are spread across rate brackets as a set of gauges, with the player's own
 * bracket highlighted. OnEnable resets the gauges, shows the player's saved rate and asks
 * NiftyNetwork for the per-bracket counts, with GetResult as the callback. When the request
 * succeeds, GetResult scales each count against the largest one and passes the result to the gauge
 * at the same index.
 */
using UnityEngine;

public class TitleRate : MonoBehaviour {

	#region Scene_Titleに紐づけられるデータ
	/// <summary>Scene_Title.cs</summary>
	[SerializeField, Header("Scene_Title.cs")]
	private Scene_Title mSceneTitle;
	#endregion
	
	// 閉じるボタンが押された際に処理されるデリゲート
	private System.Action mCallBack;

    // 各段階のランク達成率
	public RateGauge[] rateGaugeList;

	// 各ランクのデータ格納用
	private float[] rateDataPerList;

	public TextMesh rateText;

    // 起動時処理
	void OnEnable()
    {
		// Sized from the gauge array; GetResult later writes one entry per returned count into it.
		rateDataPerList = new float[rateGaugeList.Length];

        // ゲージをすべて0に
		for (int i = 0; i < rateGaugeList.Length; i++) {
			rateGaugeList[i].Reset ();
        }

		// インターネットに接続し、自分の生存領域の勝ち負け総数を取得
		SingletonCustom<NiftyNetwork>.Instance.CallGetRate( new NiftyNetwork.CallBackData(GetResult) );

		// 現在の自分のレートを表示
		rateText.text = "" + GameSaveData.GetUserData_Rate( GameSaveData.UserType.My );

    }

	// レート情報の取得後、コールバックで呼ばれる。
	void GetResult( NiftyNetwork.ReturnData _data ){

		if (_data.result == NiftyNetwork.RESULT.SUCCESS) {

			// 一時格納用
			long[] _rateTempList = new long[_data.rateData.rateDataList.Length];
			float[] _rateWaitTimeList = new float[_data.rateData.rateDataList.Length];

			// 取得したレートの数値をランクごとの達成数一時配列にコピー。上位が少ない人数になる配列に詰める。
			for (int i = 0; i < _data.rateData .rateDataList.Length; i++) {
				_rateTempList[i] = _data.rateData.rateDataList[i];

				// ゲージの伸びる時間を設定
				_rateWaitTimeList [i] = 0.7f - i * 0.04f;

				if (_rateWaitTimeList [i] < 0.3f) {
					_rateWaitTimeList [i] = 0.3f;
				}

			}

			// 一時格納用をソート
			for (int i = 0; i < _rateTempList.Length - 1; i++) {

				// A descending bubble sort, so afterwards _rateTempList[0] holds the largest
				// count, which is used as the scale for every gauge.
				for (int j = _rateTempList.Length - 1; j > i; j--) {
					if (_rateTempList[j] > _rateTempList[j - 1]  ) {
						long _temp = _rateTempList[j];
						_rateTempList[j] = _rateTempList[j - 1];
						_rateTempList[j - 1] = _temp;
					}
				}
			}

			// ソート処理が終わったら取得したレートの数値をランクごとの達成数配列にコピー。逆置換。
			for( int i = 0 ; i < _rateTempList.Length ; i ++ ){
				if (i != 0) {
					// 0番目は除く

					// 配列数がいっぱいの状態で配列Aから配列Bにデータを移管してしまうと、データが充填されていない配列Aの値を0に書き換える処理が発生する。データが欠損する。
					// 欠損を防ぐためにkeyと添字を一時保存する配列を定義しておく。
					int _tempBell = 0;
					for (int j = 0; j < _data.rateData.rateDataList.Length; j++) {
						if (_rateTempList[i] == _data.rateData.rateDataList [j]) {
							_tempBell = j;
							break;
						}
					}

					// 配列Bの値が0の場合は移管処理を行わない。
					if (_data.rateData.rateDataList[_tempBell] != 0) {
						_data.rateData.rateDataList [_tempBell] = _rateTempList [i];
					}
				}
			}

			// 自分より少ない領域数
			int _myBell = SingletonCustom < NiftyNetwork > .Instance.CheckRateIndex( GameSaveData.GetUserData_Rate( GameSaveData.UserType.My ) );

			// An index of 0 is raised to 1, so the first gauge is never marked as the player's
			// own.
			if ( _myBell == 0 ) {
				_myBell = 1;
			}

			for (int i = 0; i < _data.rateData .rateDataList.Length; i++) {					
				// 勝利数によるゲージ部分計算
				double _num = _data.rateData .rateDataList [i];
				// Counts {20, 50, 10} give ratios 0.4, 1.0 and 0.2; a zero count stays 0 without
				// any division being done.
				double _bell = _rateTempList [0];
				double _work = 0d;
				if (_num != 0) {
					_work = _num / _bell;
				}
				rateDataPerList [i] = (float)_work;

				// 自分のランク
				bool _myRank = false;
				if( i == _myBell ){
					_myRank = true;
				}

				// 小ゲージ呼び出し
				rateGaugeList[i].SetGauge( rateDataPerList [i] , _myRank);

			}
		} else {
			Debug.Log("失敗！");
		}

	}

    // 操作時処理
    void Update()
    {

		if (Input.GetKeyDown(KeyCode.Menu) ||
			Input.GetKeyDown(KeyCode.Escape) ||
			Input.GetKeyDown(KeyCode.Home))
		{
			ClickCloseButton();
            return;
        }
    }

    // コールバック設定
	public void SetCallBack(System.Action _callback)
	{
		mCallBack = _callback;
	}

	// 閉じるボタンが押された時の処理
	public void ClickCloseButton()
	{
		if (mSceneTitle.NowFadeFlg)
		{
			return;
		}

		// 音を鳴らす
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 , false , 0f , 1 , 1 );

		// Unlike the profile screen, closing here calls NextSetting rather than BackTitle.
		mSceneTitle .NextSetting ();

	}
}
