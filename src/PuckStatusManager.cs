/*
 * Static store for puck stats and saved selections. Awake fills the static status table, and
 * GetPuckStatus indexes it either by a given number or by the puck number saved in PlayerPrefs, so
 * Awake must run before any lookup. The other methods wrap PlayerPrefs keys for the chosen puck,
 * the eraser colour, two online colours chosen by a flag, per-player eraser numbers for four
 * players and the rival's custom eraser string. Every setter except the rival one calls
 * PlayerPrefs.Save.
 */
using UnityEngine;

public class PuckStatusManager : MonoBehaviour {

    private static string PREF_PACK_TYPE = "PREF_PACK_TYPE";
    private static string PREF_ERASER_COLOR_TYPE = "PREF_ERASER_COLOR_TYPE";
    /// <summary>
    /// Base key; a 0 or 1 suffix picks one of two stored colours.
    /// </summary>
    private static string PREF_ONLINE_ERASER_COLOR_TYPE = "PREF_ONLINE_ERASER_COLOR_TYPE";    // プレイヤー達のエレイザーカラー

    // イレイザー個別の色情報
    private static string ERASER_TYPE_PLAYER1 = "ERASER_TYPE_PLAYER1";
    private static string ERASER_TYPE_PLAYER2 = "ERASER_TYPE_PLAYER2";
    private static string ERASER_TYPE_PLAYER3 = "ERASER_TYPE_PLAYER3";
    private static string ERASER_TYPE_PLAYER4 = "ERASER_TYPE_PLAYER4";

    public static float PUCK_SPEED_MIN = 100f;
    public static float PUCK_SPEED_MAX = 200f;
    public static float PUCK_POWER_MIN = 1f;
    public static float PUCK_POWER_MAX = 10f;
    public static float PUCK_STOCK_MIN = 150f;
    public static float PUCK_STOCK_MAX = 200f;
    
    private static string PREF_RIVAL_CUSTOM_ERASER = "PREF_RIVAL_CUSTOM_ERASER"; // オンライン時のカスタムイレイザーのデータを格納しておく変数

    // ステータス情報
    private static PuckStatus[] mPuckStatus;
    /// <summary>
    /// Built when the class is first used rather than in Awake; its price takes the constructor
    /// default of 0.
    /// </summary>
    private static PuckStatus customEraserStatus = new PuckStatus( 150f, 0.19f, 32f, 1, 0, 150f, true );   // オンラインカスタムエレイザーカラーのステータス

    // 特殊能力
    public enum SPECIAL_ABILITY
    {
        NONE = 0,
        SPIN_SHOT = 1,      // スピンショット
        MINIMUM,            // ミニマム
        INVALIDITY_WARP,    // 無効化＆ワープ
        BREAK_CLYSTAL,      // 結晶崩壊
        HEAL_STOCK,         // stock回復
    }

    /// <summary>
    /// 初期化
    /// </summary>
	void Awake () {

        // ステータスに格納
        mPuckStatus = new PuckStatus[] {
            // PuckStatus(Speed, Mass, Rot, Stock, SpecialAbilityNo, EnemySpeed, EnemyRotFlg)
            new PuckStatus( 150f,  0.10f,  50f, 1,  0, 150f, true ),   // スタンダードパック
            new PuckStatus( 150f,  0.10f,  50f, 1,  1, 150f, true ),   // スタンダードプラスパック
            new PuckStatus( 150f,  0.10f,  50f, 1,  3, 150f, true ),   // ピュアパック

            new PuckStatus( 140f,  0.2f,  35f, 1,  8, 120f, true ),   // ミニパック[8]
            new PuckStatus( 130f,  0.2f,  30f, 1,  11, 110f, true ),   // ミニパックⅢ[11]
            new PuckStatus( 140f,  0.2f,  15f, 1,  14, 90f, true ),   // ミニマムパック[14]
            new PuckStatus( 120f,  0.36f,  20f, 1,  17, 70f, false ),   // オネストパック[17]
            new PuckStatus( 130f,  0.2f,  30f, 1,  129, 110f, true ),   // カルミアパック[129]

            new PuckStatus( 150f,  0.16f,  30f, 1,  22, 100f, true ),  // スラッシュパック[22]
            new PuckStatus( 145f,  0.15f,  30f, 1,  19, 130f, true ),  // ペンタパック[19]

            new PuckStatus( 120f,  0.18f,  45f, 1,  24, 100f, true ),   // フォークパック[24]
            new PuckStatus( 140f,  0.12f,  40f, 1,  63, 120f, true ),   // フリックパック[63]
            new PuckStatus( 130f,  0.18f,  45f, 1,  75, 120f, true ),   // リーフパック[75]
            new PuckStatus( 140f,  0.12f,  40f, 1,  86, 90f, true ),   // ラウンドパック[86]
            new PuckStatus( 140f,  0.16f,  40f, 1,  93, 90f, true ),   // ブイパック[93]
            new PuckStatus( 140f,  0.17f,  50f, 1,  95, 120f, true ),   // チャージパック[95]
            new PuckStatus( 140f,  0.16f,  40f, 1,  118, 90f, true ),   // ブーメランパック[118]
            new PuckStatus( 140f,  0.21f,  50f, 1,  122, 155f, true ),   // アタッカーパック[122]
            new PuckStatus( 140f,  0.18f,  35f, 1,  172, 90f, true ),   // メガトンパック[172]

            new PuckStatus( 150f,  0.20f,  40f, 1,  50, 130f, true ), // ステディパック[50]
            new PuckStatus( 140f,  0.15f,  45f, 1,  56, 100f, true ),  // スリムパック[56]
            new PuckStatus( 120f,  0.17f,  45f, 1,  66, 80f, true ),  // ウエストパック[66]
            new PuckStatus( 140f,  0.13f,  40f, 1,  69, 90f, true ),  // ショットパック[69]
            new PuckStatus( 140f,  0.22f,  40f, 1,  72, 120f, true ),  // ビックスパック[72]
            new PuckStatus( 135f,  0.17f,  45f, 1,  108, 90f, true ),  // フラットパック[108]
            new PuckStatus( 140f,  0.18f,  35f, 1,  153, 90f, true ),  // オーガニックパック[153]

            new PuckStatus( 150f,  0.16f,  40f, 1,  2, 125f, true ),  // ボーパック[2]
            new PuckStatus( 120f,  0.2f,  30f, 1,  9, 80f, true ),  // ロングパック[9]
            new PuckStatus( 150f,  0.17f,  30f, 1,  23, 100f, true ),  // プラスパック[23]
            new PuckStatus( 150f,  0.19f,  43f, 1,  41, 90f, true ),  // ファッジパック[41]

            new PuckStatus( 150f,  0.10f,  50f, 1,  0, 150f, true ),   // 待機中傘
            new PuckStatus( 150f,  0.10f,  50f, 1,  1, 150f, true ),   // 待機中電傘
            new PuckStatus( 150f,  0.10f,  50f, 1,  0, 150f, true ),   // オプション待機中パック
            new PuckStatus( 150f,  0.10f,  50f, 1,  0, 150f, true ),   // 決戦傘
            new PuckStatus( 145f,  0.10f,  50f, 1,  0, 150f, true ),   // オプション決戦傘
            new PuckStatus( 150f,  0.10f,  50f, 1,  0, 150f, true ),  // キャンパス地図

        };
    }

    /// <summary>
    /// ステータス情報をInstanceでもらう
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static PuckStatus GetPuckStatus(int _no = -1) {

        // ナンバーが指定されていなかったら使用しているパックのステータスを返す
        if (_no == -1) {
            // -1 is the marker for the saved puck, so it cannot be requested as an index.
            _no = GetUsePuckNo();
        }

        // Returns the shared record itself, so changes to its fields show up in later lookups.
        return mPuckStatus[_no];
    }

    /// <summary>
    /// セーブデータから使用しているパックのナンバーを取得
    /// </summary>
    /// <returns></returns>
    public static int GetUsePuckNo() {
        // Defaults to 0, the first table entry, when no puck has been saved.
        return PlayerPrefs.GetInt(PREF_PACK_TYPE, 0);
    }

    /// <summary>
    /// パックの使用設定保存
    /// </summary>
    public static void SetUsePuckNo( int _no ) {
        PlayerPrefs.SetInt( PREF_PACK_TYPE, _no );
        // Writes the change to disk right away.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 使用しているイレイザーカラーの取得
    /// </summary>
    /// <returns></returns>
    public static int GetUseEraserColor() {
        // Defaults to colour 0 when nothing has been saved.
        return PlayerPrefs.GetInt(PREF_ERASER_COLOR_TYPE, 0);
    }

    /// <summary>
    /// 使用しているイレイザーカラーの保存
    /// </summary>
    public static void SetUseEraserColor( int _type ) {
        PlayerPrefs.SetInt( PREF_ERASER_COLOR_TYPE, _type );
        PlayerPrefs.Save();
    }

    /// <summary>
    /// オンラインのエレイザーの色情報を取得
    /// </summary>
    /// <returns></returns>
    public static int GetOnlineUseEraserColor( bool myFlg ) {
        // Convert.ToInt64 turns the flag into 1 or 0 and concatenation appends it, so true reads
        // PREF_ONLINE_ERASER_COLOR_TYPE1 and false reads PREF_ONLINE_ERASER_COLOR_TYPE0; the
        // default is 0.
        return PlayerPrefs.GetInt( PREF_ONLINE_ERASER_COLOR_TYPE + System.Convert.ToInt64( myFlg ) , 0);
    }
    
    /// <summary>
    /// オンラインのエレイザーの色情報を保存
    /// </summary>
    /// <param name="_type"></param>
    public static void SetOnlineUseEraserColor( int _type, bool myFlg )
    {
        // Uses the same suffix rule as the getter, so each flag value keeps its own slot.
        PlayerPrefs.SetInt(PREF_ONLINE_ERASER_COLOR_TYPE + System.Convert.ToInt64( myFlg ), _type);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 使用しているエレイザーのナンバーを取得
    /// </summary>
    /// <returns></returns>
    public static int GetMultiUseEraserNo( int _playerNo )
    {
        int eraserNo = 0;

        // Players 0 to 3 map to their own keys; any other number returns 0 without reading
        // PlayerPrefs.
        switch( _playerNo )
        {
            case 0:
                eraserNo = PlayerPrefs.GetInt( ERASER_TYPE_PLAYER1, 0 );
                break;
            case 1:
                eraserNo = PlayerPrefs.GetInt(ERASER_TYPE_PLAYER2, 0);
                break;
            case 2:
                eraserNo = PlayerPrefs.GetInt(ERASER_TYPE_PLAYER3, 0);
                break;
            case 3:
                eraserNo = PlayerPrefs.GetInt(ERASER_TYPE_PLAYER4, 0);
                break;
        }

        return eraserNo;
    }



    /// <summary>
    /// 使用しているエレイザーのナンバーを保存する
    /// </summary>
    public static void SetMultiUseEraserNo(int _playerNo, int _eraserNo )
    {
        // Numbers outside 0 to 3 store nothing, though Save still runs.
        switch (_playerNo)
        {
            case 0:
                PlayerPrefs.SetInt( ERASER_TYPE_PLAYER1, _eraserNo );
                break;
            case 1:
                PlayerPrefs.SetInt( ERASER_TYPE_PLAYER2, _eraserNo );
                break;
            case 2:
                PlayerPrefs.SetInt(ERASER_TYPE_PLAYER3, _eraserNo);
                break;
            case 3:
                PlayerPrefs.SetInt(ERASER_TYPE_PLAYER4, _eraserNo);
                break;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// 相手プレイのオンライン時のカスタムエレイザー情報を取得する
    /// </summary>
    /// <returns></returns>
    public static string GetOnlineRivalCustomData()
    {
        // Falls back to string.Empty when nothing is stored.
        return PlayerPrefs.GetString(PREF_RIVAL_CUSTOM_ERASER, string.Empty );
    }


    /// <summary>
    /// オンライン時の相手プレイヤーのカスタムエレイザー情報を保存する
    /// </summary>
    public static void SetOnlineRivalCustomData(string _data)
    {
        // Unlike the other setters, this one does not call PlayerPrefs.Save.
        PlayerPrefs.SetString(PREF_RIVAL_CUSTOM_ERASER, _data );
    }



}
