/*
 * String, number and enum constants shared across the game. They include GameObject tag names,
 * PlayerPrefs keys, layer indices, camera sizes, point values, number format strings and network
 * settings. Each value is reached through the type name, and the class holds no instance state.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, but every member is const, static or a nested enum, so code reads it
/// as Define.NAME and never needs an instance.
/// </summary>
public class Define : MonoBehaviour
{
    // Tag
    //=====================================

    // ゴール用チェック判定
    public const string TAG_GOAL_CHECK = "GoalCheck";

    // 消しゴムのストック用パック
    public const string TAG_STOCK_PACK = "StockPack";

    // フィールドのTag文字列 ゴムが残る部分、ける消しゴム消しゴム君では消えない
    public const string TAG_FIELD = "Field";

    // 減速用チェック判定
    public const string TAG_SLOWDOWN_CHECK = "SlowdownCheck";

    // ターゲット用のパック(マテリアル)
    public const string TAG_TARGET_PACK = "TargetPack";

    // 範囲外の壁のTag文字列 基本はドロップゴール(ターゲットパックのみ落下)
    public const string TAG_FIELD_WALL = "FieldWall";

    // バンパー用Tag
    public const string TAG_BUMPER = "Bumper";

    // 消しゴムの素材
    public const string TAG_MY_PACK = "MyPack";

    // ワープゾーン用
    public const string TAG_WARP_ZONE = "WarpZone";

    // トンネルチェック用(すり抜ける)
    public const string TAG_TUNNEL_CHECK = "TunnelCheck";

    // ジャンプ台
    public const string TAG_JUMP = "Jump";

    // ゲーム開始時のテキスト
    public const string TAG_START_TEXT = "StartText";

    // ターゲットにする蹴り消しゴム君(タップで選択)
    public const string TAG_KESHIGOMU_KUN = "Keshigomu-kun";

    //--------------------------------
    // オブジェクト素材
    //--------------------------------

    //------
    // そこら辺
    //------
    public const string TAG_OBJ_NORMAL = "NormalObj";

    //------
    // プラスチック - ゴム系
    //------
    public const string TAG_OBJ_PLASTIC = "PlasticObj";

    //------
    // 木
    //------
    public const string TAG_OBJ_WOODEN = "WoodenObj";

    //------
    // 金属
    //------
    public const string TAG_OBJ_METAL = "MetalObj";

    //------
    // 重い
    //------
    public const string TAG_OBJ_HEAVY = "HeavyObj";

    //------
    // 軽い
    //------
    public const string TAG_OBJ_LIGHT = "LightObj";


    //=====================================

    // PlayerPrefs keys
    //=====================================
    // シングルモードかどうか
    public const string SINGLE_MODE_FLG = "SINGLE_MODE_FLG";
    /// <summary>
    /// Like the other keys in this block, the PlayerPrefs key text equals the constant's name.
    /// Renaming the value would orphan data already saved under the old key.
    /// </summary>
    public const string JALNEREL_MODE_FLG = "JALNEREL_MODE_FLG";

    // レビューフラグ
    public const string SAVE_REVIEW_FLG = "SAVE_REVIEW_FLG";
    // レビュー表示カウント
    public const string SAVE_REVIEW_COUNT = "SAVE_REVIEW_COUNT";
    // チャレンジモードでのレビュー表示カウント
    public const string SAVE_CHALLENGE_REVIEW_COUNT = "SAVE_CHALLENGE_REVIEW_COUNT";
    // アプリバージョンとレビューを表示したバージョンが違えば、再度レビューを表示するためのもの
    public const int REVIEW_VERSION_NO = 0;


    // ボリューム
    public const float BGM_VOLUME = 0.5f;

    // ステージモードをにするか通常モードにするかの状態を保存
    public const string SELECT_NORMAL_FLG = "SELECT_NORMAL_FLG";

    // ステージクリア時のポイントを定義
    public const int POINT_STAGE_CLEAR = 10;

    // ハードモードのステージクリア時のポイント
    public const int POINT_HARD_STAGE_CLEAR = 10;

    // 動画視聴時でのポイントを定義
    public const int POINT_MOVIE_AD = 100;

    // FREE BOX動画視聴時にフラグを保存
    public const string MOVIE_AD_FLG = "MOVIE_AD_FLG";

    // FREE BOX動画視聴時に時間を保存
    public const string MOVIE_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";

    // FREE 再表示可能時間 -> 5時間
    public const double MOVIE_TIME_SPAN = 5;

    // クリアしているエリア数
    public const string AREA_CLEAR_NUM = "AREA_CLEAR_NUM";


    public static bool IsEnglishLanguage()
    {
        var deviceLanguage = Application.systemLanguage.ToString();

        return false;
    }

    //========================
    // 数値フォーマット
    //========================

    public static readonly string FORMAT_ZERO_1 = "{0:0}";
    /// <summary>
    /// These are composite format strings for string.Format. "{0:00}" pads to at least two digits:
    /// 7 becomes "07", while 123 stays "123" and is not cut. "{0:0}" rounds, so 7.6 becomes "8".
    /// </summary>
    public static readonly string FORMAT_ZERO_2 = "{0:00}";
    /// <summary>
    /// Three-digit version: 5 becomes "005".
    /// </summary>
    public static readonly string FORMAT_ZERO_3 = "{0:000}";
    /// <summary>
    /// Four-digit version: 42 becomes "0042".
    /// </summary>
    public static readonly string FORMAT_ZERO_4 = "{0:0000}";


    /// <summary>
    /// These counts are static readonly rather than const, so they are read at run time and not
    /// copied into callers when compiled.
    /// </summary>
    public static readonly int AREA_NUM = 3;

    /// <summary>
    /// Stage count next to AREA_NUM. Code that sizes arrays or loops from these must stay in step
    /// with them.
    /// </summary>
    public static readonly int STAGE_NUM = 30;

    //=====================
    // ステージ数
    //=====================

    // 次のステージを開けるためのスターの数
    public static readonly int NEXT_OPEN_NEED_STAR = 60;

    //=====================
    // 角速度最大値
    //=====================
    public static readonly float MAX_ANGULAR_VELOCITY = 50f;
    //=====================
    // カメラサイズ関連
    //===================== 
    // デフォルトのカメラサイズ
    public static readonly float CAMERA_DEF_SIZE = 60f;
    // 最大のカメラサイズ
    public static readonly float CAMERA_MAX_SIZE = 5.0f;
    // 最小のカメラサイズ
    public static readonly float CAMERA_MIN_SIZE = 2.5f;


    //=====================
    // レイヤー
    //=====================
    // 通常のオブジェクトレイヤー
    public static readonly int LAYER_OBJECT = 11;
    // 自分の消しゴム用レイヤー(自分自身はあたったとみなす)
    public static readonly int LAYER_MY_ERASER = 12;
    // ターゲットのレイヤー(次のターゲットは蹴っても消さない)
    public static readonly int LAYER_TARGET_OBJ = 13;
    // 交わらない判定用レイヤー
    public static readonly int LAYER_NONINTERVENTION = 14;
    // バンパー用レイヤー
    public static readonly int LAYER_BUMPER = 15;
    // ストック用パック
    public static readonly int LAYER_STOCK_PACK = 16;
    // ミラー場専用のフィールド(Physic Material(ミラー処理のみ))
    public static readonly int LAYER_FIELD_MILLER = 17;
    // フィールド用のレイヤー(ゴムが残る部分)
    public static readonly int LAYER_FIELD = 18;

    /// <summary>
    /// This is the only field here that is neither const nor readonly, so any code can reassign the
    /// suffix at run time.
    /// </summary>
    public static string TEXTURE_ENGLISH_NAME = "_english";


    //=====================================

    // SharedPrefarencceのキー
    //=====================================

    //=================
    // クリアしたモードによって個別に記録していく必要がある
    //=================

    // 消しゴムの位置
    public const string SAVE_ERASER_POSITION        = "SAVE_ERASER_POSITION";
    // 消しゴムの回転
    public const string SAVE_ERASER_ROTATION = "SAVE_ERASER_ROTATION";
    // 消しゴムの速度
    public const string SAVE_ERASER_VELOCITY = "SAVE_ERASER_VELOCITY";
    // 消しゴムの回転速度
    public const string SAVE_ERASER_ANGULARVELOCITY = "SAVE_ERASER_ANGULARVELOCITY";
    // 消しゴムの動いているかないかの状態
    public const string SAVE_ERASER_STATE = "SAVE_ERASER_STATE";
    // 消しゴムの種類
    public const string SAVE_ERASER_TYPE = "SAVE_ERASER_TYPE";
    // 消しゴムストック
    public const string SAVE_ERASER_STOCK = "SAVE_ERASER_STOCK";
    // 消しゴムの動きフラグ
    public const string SAVE_ERASER_MOVEFLG         = "SAVE_ERASER_MOVEFLG";
    // 消しゴムの落下フラグ
    public const string SAVE_ERASER_DROPFLG = "SAVE_ERASER_DROPFLG";
    // 消しゴム全体のフラグ
    public const string SAVE_ALLERASER_STOPFLG      = "SAVE_ALLERASER_STOPFLG";
    // 消しゴム全体のドロップフラグ
    public const string SAVE_ALLERASER_DROPFLG      = "SAVE_ALLERASER_DROPFLG";
    // 消しゴム(ステータス) 移動の速度
    public const string SAVE_STATUS_SPEED           = "SAVE_STATUS_SPEED";
    // 消しゴム(ステータス) 移動の角速度
    public const string SAVE_STATUS_ROT             = "SAVE_STATUS_ROT";
    // 消しゴム(色)
    public const string SAVE_ERASER_COLOR_TYPE      = "SAVE_ERASER_COLOR_TYPE";
    //---------------------
    // 投げる障害物の情報
    //---------------------
    // 投げる障害物の位置
    public const string SAVE_OBJECT_POSITION        = "SAVE_OBJECT_POSITION";
    // 投げる障害物の回転
    public const string SAVE_OBJECT_ROTATION = "SAVE_OBJECT_ROTATION";
    // 投げる障害物の速度
    public const string SAVE_OBJECT_VELOCITY        = "SAVE_OBJECT_VELOCITY";
    // 投げる障害物の回転速度
    public const string SAVE_OBJECT_ANGULARVELOCITY = "SAVE_OBJECT_ANGULARVELOCITY";
    // 投げる障害物の種類
    public const string SAVE_OBJECT_TYPE = "SAVE_OBJECT_TYPE";

    // ターンの保存
    public const string SAVE_PLAYER_TURN = "SAVE_PLAYER_TURN";

    // 敵専用の動いているかないかの状態(敵があたった時にフラグが変わり、入っている敵を排出する処理を終えた時にフラグが戻る)
    public const string SAVE_ENEMY_MOVEFLG          = "SAVE_ENEMY_MOVEFLG";

    // ゲーム開始時のアニメーションのスキップの有無(個別で状態を管理できるように)
    public const string SAVE_START_FLG = "SAVE_START_FLG";

    // カウント値
    public const string SAVE_TURN_TIMECOUNT = "SAVE_TURN_TIMECOUNT";

    // 個別保存(清算用) 消しゴムを投げた数
    public const string SAVE_OBJECT_NUM = "SAVE_OBJECT_NUM";

    // 続きから始めるのかどうか
    public const string CONTINUE_FLG = "CONTINUE_FLG";

    //=================
    // どのモードでもリセット
    //=================

    // 個別保存(清算用) ステージポイント
    public const string SAVE_STAGE_POINT = "SAVE_STAGE_POINT";


    //==============================
    // JALNEREL COMMON  SETTING
    //==============================
    // 大会情報云々は取得してすぐに使うので保存しない

    // バージョン
    public const int NETWORK_ANDROID_VERSION = 20;
    /// <summary>
    /// Kept as a separate constant from NETWORK_ANDROID_VERSION, so the two platforms can report
    /// different numbers.
    /// </summary>
    public const int NETWORK_iOS_VERSION = 20;

    //==============================
    // JALNEREL SETTING
    //==============================
    // URL
    public const string JALNEREL_URL = "http://service.example/proto";
    // アプリID
    public const string JALNEREL_APP_ID = "YOUR_APP_ID";
    /// <summary>
    /// This version code is a string, unlike the two integer network versions above.
    /// </summary>
    public const string JALNEREL_APPLI_VERSION_CODE = "1";

    /// <summary>
    /// The underlying values are NORMAL = 0 and ENDLESS = 1. Reordering the members changes which
    /// saved number maps to which mode.
    /// </summary>
    public enum SINGLE_MODE { NORMAL, ENDLESS }	// SINGLE_MODE_FLG の値
    /// <summary>
    /// NUM is last, so its value, 4, equals the number of players before it. For example, a loop up
    /// to (int)PLAYER.NUM covers ONE to FOUR.
    /// </summary>
    public enum PLAYER { ONE, TWO, THREE, FOUR, NUM }
    /// <summary>
    /// The underlying values are CPU = 0 and PLAYER = 1.
    /// </summary>
    public enum BATTLE { CPU, PLAYER }	// DEFINE_BATTLE の値

}
