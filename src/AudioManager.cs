/*
 * Plays background music and sound effects by enum index. On first use of an index it creates a
 * child GameObject with an AudioSource and loads its clip from the Resources folder "BGM/" or
 * "SE/", using the name stored at the same position in the serialized name arrays. Awake must run
 * before any other call, because it reads the on/off flags from PlayerPrefs and allocates the
 * object and slot arrays. Play calls return early while the matching flag is 0; stop, pitch,
 * volume and query calls are not gated. Update counts down a fixed set of reservation slots and
 * turns each due slot into a play or stop call.
 */
using UnityEngine;

///  オーディオ関係の処理をこのクラス内で実装するようにして下さい
public class AudioManager : SingletonCustom<AudioManager> {

  /// <summary>
  /// One reservation slot holds which sound it targets, whether to play or stop it, and the delay
  /// and playback settings that Update passes on once the delay runs out. An mType of NONE marks
  /// the slot as free.
  /// </summary>
  private struct tagPlayList {
    public AUDIO_TYPE mType ;
    public SE_INDEX   mSeIndex ;
    public BGM_INDEX  mBgmIndex;
    public bool       mActive ;
    public float      mWaitTime ;
    public bool       mLoopFlg;
    public float      mSetTime;
    public float      mVolume;
    //-----------------------------------------
    // コンストラクタ
    //-----------------------------------------
    public tagPlayList( AUDIO_TYPE _type) {
      // A new slot starts free, with type NONE and both indices at MAX_NUM, so Update skips it
      // until one of the two fill methods sets a real type.
      mType           = AUDIO_TYPE.NONE;
      mSeIndex        = SE_INDEX.MAX_NUM;
      mBgmIndex       = BGM_INDEX.MAX_NUM;
      mActive         = true;
      mWaitTime       = 0f;
      mLoopFlg        = false;
      mSetTime        = 0f;
      mVolume         = 0f;
    }

    //-----------------------------------------
    // SEの情報を登録する
    //-----------------------------------------
    public void tagSePlayList(SE_INDEX _index, bool _active = true, float _waitTime = 0f, bool _loop = false, float _setTime = 0f, float _volume = 1.0f) {
      // Filling the slot as SE leaves mBgmIndex untouched, because Update reads only the index
      // that matches mType. Passing _active false makes Update call SeStop instead of SePlay.
      mType        = AUDIO_TYPE.SE;
      mSeIndex     = _index;
      mActive      = _active;
      mWaitTime    = _waitTime;
      mLoopFlg     = _loop;
      mSetTime     = _setTime;
      mVolume      = _volume;
    }

    //-----------------------------------------
    // BGMの情報を登録する
    //-----------------------------------------
    public void tagBgmPlayList(BGM_INDEX _index, bool _active = true, float _waitTime = 0f, bool _loop = false, float _setTime = 0f, float _volume = 1.0f) {
      // Works like the SE variant; an mType of BGM routes the slot to BgmPlay or BgmStop.
      mType        = AUDIO_TYPE.BGM;
      mBgmIndex    = _index;
      mActive      = _active ;
      mWaitTime    = _waitTime ;
      mLoopFlg     = _loop;
      mSetTime     = _setTime;
      mVolume      = _volume;
    }
      
  }	// tagPlayList ここまで

  //============================================================================
  // メンバ変数
  //============================================================================

  // PlayerPrefs用キー
  public const string PREF_BGM_FLG = "PREF_BGM_FLG";
  /// <summary>
  /// Both keys hold 1 for on and 0 for off. Awake falls back to 1 when no value has been saved yet,
  /// so audio starts enabled.
  /// </summary>
  public const string PREF_SE_FLG = "PREF_SE_FLG";

  /// <summary>
  /// Stored as an int to match PlayerPrefs.GetInt. The play methods skip only when the value is 0,
  /// while GetBgmFlg reads only exactly 1 as on.
  /// </summary>
  private int mBgmFlg;                  // BGM用フラグ
  private int mSeFlg;                   // SE用フラグ

  /// <summary>
  /// There is one entry per enum value, filled lazily by the play methods. An empty entry means
  /// that sound has never been played.
  /// </summary>
  private GameObject[]  mBgmObjs;        // BGMのオブジェクト
  private GameObject[]  mSeObjs;         // SEのオブジェクト

  /// <summary>
  /// Must list file names in the same order as BGM_INDEX, with at least MAX_NUM entries, because
  /// BgmPlay indexes this array with the enum value and prefixes the name with "BGM/".
  /// </summary>
  [SerializeField]
  private string[]      mBgmResourcesName;  // BGMリソース名
  /// <summary>
  /// Follows the same ordering and length rule for SE_INDEX; each name is prefixed with "SE/".
  /// </summary>
  [SerializeField]
  private string[]      mSeResourcesName;   // SEリソース名

  //------------------------------------------------
  // enum
  //------------------------------------------------
  public enum AUDIO_TYPE {
    SE = 0,
    BGM,
    NONE,

    MAX,
  }

  /// <summary>
  /// Each entry's numeric value is its position in mSeObjs and mSeResourcesName. Inserting an entry
  /// in the middle therefore shifts every later sound onto a different resource name.
  /// </summary>
  public enum SE_INDEX{
    BUTTON_OK01 = 0,
    GAME_CLEAR,
    GAME_OVER,
    ERASER_FLIP,
    ERASER_ROT,
    ERASER_HIT,
    ERASER_DEATH,
    OBJ_HIT01,
    OBJ_HIT02,
    OBJ_HIT03,
    OBJ_HIT04,
    OBJ_HIT05,
    OBJ_HIT06,
    OBJ_HIT07,
    OBJ_HIT08,
    BUTTON_OK02,
    ERASER_APPER,
    SCHOOL_CHIME,
    NEXT_AREA,
    BOSS_WARNING,
    CHALLENGE_CLEAR,
    CHALLENGE_FAILED,
    BASEBALL_HIT,
    BASEBALL_HOMERUN,
    BASEBALL_OUT,
    ONLINE_WIN,
    ONLINE_LOSE,
    ONLINE_VS,
    ONLINE_EFFECT1,
    ONLINE_EFFECT2,
    ONLINE_TARGET1,
    ONLINE_TARGET2,
    ONLINE_ACCESSS,
    MULTI_LOSE,
    SWITCH_PUSH,
    SWITCH_PUSH_EFFECT,
    CUP_IN,
    ERASER_JUMP,
    ERASER_JUMP2,
    CRACKER,
    WHISTLE,
    CHEER,
    APPEAR_RESULT,
    FIREWORKS_SHOT_UP,
    FIREWORKS_EXPLO,
    GOLD_FALLING,
    ONLINE_DRAW,
    MATCHING,
    TITLE_LOGO_SLIDE_IN,

    /// <summary>
    /// Counts the real entries and sizes mSeObjs. Passed as an argument, it fails the range checks
    /// and only logs.
    /// </summary>
    MAX_NUM,
  }
  
  /// <summary>
  /// Follows the same index rule as SE_INDEX. MAX_NUM also means "every BGM" for BgmStop and
  /// SetBgmVolume.
  /// </summary>
  public enum BGM_INDEX{
    TITLE = 0,
    ONLINE_MAIN,
    ONLINE_MENU,

    MAX_NUM,
  }

  // このクラスで作れるplayList数
  private int         AUDIO_LIST_NUM  = 100;

  /// <summary>
  /// Holds AUDIO_LIST_NUM slots created in Awake. Any slot whose type is not NONE is pending.
  /// </summary>
  private tagPlayList[]     mTagPlayLists;
  //============================================================================
  // ここまでメンバ変数
  //============================================================================





  //----------------------------------------------------------------------------
  // Name     : Awake
  // Article  : 最初に一度だけ呼ばれる関数
  //----------------------------------------------------------------------------
  public void Awake() {
    // PlayerPrefsからフラグ読み込み
    mSeFlg  = PlayerPrefs.GetInt( PREF_SE_FLG , 1 );
    // Read before any play call can happen, so a saved off setting applies from the first frame.
    mBgmFlg = PlayerPrefs.GetInt( PREF_BGM_FLG , 1 );

    // 再生予約のListを生成し初期化
    mTagPlayLists = new tagPlayList[AUDIO_LIST_NUM];
    // Every slot starts free, so Update does nothing until a slot is filled.
    for (int i = 0; i < AUDIO_LIST_NUM; i++) { mTagPlayLists[i] = new tagPlayList(AUDIO_TYPE.NONE); }

    // 再生するオブジェクトのインスタンスの宣言
    mBgmObjs = new GameObject[ (int)BGM_INDEX.MAX_NUM ];      //!< バッファ数が異なる場合は変えて下さい
    // Sized from the enum counts, so adding an enum entry grows these arrays automatically. The
    // serialized name arrays must be extended by hand to match.
    mSeObjs  = new GameObject[ (int)SE_INDEX.MAX_NUM ];      //!< バッファ数が異なる場合は変えて下さい
  }

  //----------------------------------------------------------------------------
  // Name     : Update
  // Article  : 毎フレーム行われる
  //----------------------------------------------------------------------------
  public void Update() {
    // Scans every slot each frame. Slots that come due in the same frame fire in array order.
    for (int i = 0; i < AUDIO_LIST_NUM; i++) {
      if (mTagPlayLists[i].mType != AUDIO_TYPE.NONE) {
        // タイマー減少
        mTagPlayLists[i].mWaitTime -= Time.deltaTime;
        // Because the check is <= 0, a slot filled with a zero or negative wait fires on its first
        // pass.
        if (mTagPlayLists[i].mWaitTime <= 0f) {

          // 音を再生する
          switch (mTagPlayLists[i].mType) {
            case AUDIO_TYPE.SE: {
                // Pitch is not stored in the slot, so reserved plays always use the default pitch
                // of 1.0.
                if (mTagPlayLists[i].mActive) { SePlay(mTagPlayLists[i].mSeIndex,mTagPlayLists[i].mLoopFlg,mTagPlayLists[i].mSetTime,mTagPlayLists[i].mVolume); }
                else { SeStop(mTagPlayLists[i].mSeIndex); }
                break;
              }
            case AUDIO_TYPE.BGM: {
                if (mTagPlayLists[i].mActive) { BgmPlay(mTagPlayLists[i].mBgmIndex,mTagPlayLists[i].mLoopFlg,mTagPlayLists[i].mSetTime,mTagPlayLists[i].mVolume); }
                else { BgmStop(mTagPlayLists[i].mBgmIndex); }
                break;
              }
          }
          // 初期化
          mTagPlayLists[i].mWaitTime = 0f;
          mTagPlayLists[i].mType = AUDIO_TYPE.NONE;
        }
      }
    }
  }	// Update() ここまで

  //----------------------------------------------------------------------------
  // Name     : BgmPlay
  // Article  : BGM再生を行うAPI
  // _bgmIndex    : BGM番号
  // _loop        : ループするか
  // _setTime     : 再生開始時間
  // _volume      : 音量指定(0~1(初期値))
  // _pitch       : 音程(高さ指定 (0.5~1.5))
  //----------------------------------------------------------------------------
  public void BgmPlay(BGM_INDEX _bgmIndex, bool _loop = false, float _setTime = 0f, float _volume = 1.0f, float _pitch = 1.0f) {
    // BGM フラグが false なら飛ばす
    if (mBgmFlg == 0) { return; }

    // 規定の範囲内か
    if ((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM) {
      // オブジェクトが未作成なら作成する
      if (!mBgmObjs[(int)_bgmIndex]) {
        // The check above relies on UnityEngine.Object's bool conversion, so a destroyed child
        // also counts as missing and is rebuilt here. The new object is named after the enum value
        // and parented to the manager, so it is destroyed along with the manager.
        mBgmObjs[(int)_bgmIndex] = new GameObject(_bgmIndex.ToString());

        // 親に設定
        mBgmObjs[(int)_bgmIndex].transform.parent = transform;
        // The AudioSource and its clip are set up only once per index, and later calls reuse them.
        // Resources.Load returns null when no asset exists at that path, which leaves the source
        // without a clip.
        mBgmObjs[(int)_bgmIndex].AddComponent<AudioSource>();

        // 音声再設定
        mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().clip = Resources.Load("BGM/" + mBgmResourcesName[(int)_bgmIndex]) as AudioClip;
      }

      // 再生する
      mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().time   = _setTime;
      // Every call resets start time, volume and pitch from its own arguments (defaults 0, 1.0,
      // 1.0). This replaces any earlier SetBgmVolume or ChangeBgmPitch setting.
      mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().volume = _volume;
      mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().pitch  = _pitch;
      // Play restarts the source from the assigned time even if it is already playing.
      mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().Play();
      mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().loop = _loop;
    } else {
      // Reached for MAX_NUM; nothing is created or played.
      Debug.Log("Over Index");
    }
  }	// BgmPlay() ここまで

  //----------------------------------------------------------------------------
  // Name     : SePlay
  // Article  : SE再生を行うAPI
  // _seIndex     : SE番号
  // _loop        : ループするか
  // _setTime     : 再生開始時間
  // _volume      : 音量指定(0~1(初期値))
  // _pitch       : 音程(高さ指定 (0.5~1.5))
  //----------------------------------------------------------------------------
  public void SePlay(SE_INDEX _seIndex, bool _loop = false, float _setTime = 0f, float _volume = 1.0f, float _pitch = 1.0f) {
    // SE フラグが false なら飛ばす
    if (mSeFlg == 0) { return; }

    // 規定の範囲内か
    if ((int)_seIndex < (int)SE_INDEX.MAX_NUM) {
      // オブジェクトが未作成なら作成する
      if (!mSeObjs[(int)_seIndex]) {
        // Uses the same lazy creation as BgmPlay, loading from the "SE/" folder.
        mSeObjs[(int)_seIndex]      = new GameObject( _seIndex.ToString() );

        // 親に設定
        mSeObjs[(int)_seIndex].transform.parent = transform;
        mSeObjs[(int)_seIndex].AddComponent<AudioSource>();

        // 音声再設定
        mSeObjs[(int)_seIndex].GetComponent<AudioSource>().clip = Resources.Load("SE/" + mSeResourcesName[(int)_seIndex]) as AudioClip;
      }

      // 再生する
      mSeObjs[(int)_seIndex].GetComponent<AudioSource>().time   = _setTime;
      mSeObjs[(int)_seIndex].GetComponent<AudioSource>().volume = _volume;
      mSeObjs[(int)_seIndex].GetComponent<AudioSource>().pitch  = _pitch;
      // PlayOneShot layers the clip over any shot still sounding from this source, so rapid
      // repeats of one SE overlap instead of cutting each other off.
      mSeObjs[(int)_seIndex].GetComponent<AudioSource>().PlayOneShot(mSeObjs[(int)_seIndex].GetComponent<AudioSource>().clip);
      mSeObjs[(int)_seIndex].GetComponent<AudioSource>().loop = _loop;
    } else {
      Debug.Log("Over Index");
    }
  }	// SePlay() ここまで

  //----------------------------------------------------------------------------
  // Name     : BgmStop
  // Article  : BGM停止を行うAPI
  // _bgmIndex    : BGM番号 
  //                MAX_NUMが指定された場合全てのBGMストップ
  //----------------------------------------------------------------------------
  public void BgmStop(BGM_INDEX _bgmIndex = BGM_INDEX.MAX_NUM) {
    // MAX_NUM, the default, stops every BGM object created so far; indices never played have no
    // object and are skipped.
    if (_bgmIndex == BGM_INDEX.MAX_NUM) {
      // 全BGMを停止
      for (int i = 0; i < mBgmObjs.Length; i++) {
        if (mBgmObjs[i]) {
          // 停止する
          mBgmObjs[i].GetComponent<AudioSource>().Stop();
        }
      }
    } else {
      // 規定の範囲内か
      if ((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM) {
        // An index that was never played has no object, so the stop does nothing.
        if (mBgmObjs[(int)_bgmIndex]) {
          // 停止する
          mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().Stop();
        }
      } else {
        Debug.Log("Over Index");
      }
    }
  }	// BgmStop() ここまで

  //----------------------------------------------------------------------------
  // Name     : SeStop
  // Article  : SE停止を行うAPI
  // _seIndex     : SE番号 
  //----------------------------------------------------------------------------
  public void SeStop(SE_INDEX _seIndex) {
    // 規定の範囲内か
    if ((int)_seIndex < (int)SE_INDEX.MAX_NUM) {
      // Unlike BgmStop, there is no stop-all form here; passing MAX_NUM only logs.
      if (mSeObjs[(int)_seIndex]) {
        // 停止する
        mSeObjs[(int)_seIndex].GetComponent<AudioSource>().Stop();
      }
    } else {
      Debug.Log("Over Index");
    }
  }	// SeStop() ここまで

  //----------------------------------------------------------------------------
  // Name     : IsBgmPlaying
  // Article  : BGMが再生中かどうか調べるAPI
  // _bgmIndex    : BGM番号 
  // Return   :   再生中ならばtrue 再生中でないならばfalse
  //----------------------------------------------------------------------------
  public bool IsBgmPlaying(BGM_INDEX _bgmIndex) {
    // 規定の範囲内か
    if ((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM) {
      // A never-played index reports false without creating its object.
      if (!mBgmObjs[(int)_bgmIndex]) { return false; }
      else { return mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().isPlaying; }
    } else {
      Debug.Log("Over Index");
      return false;
    }
  }	// IsBgmPlaying() ここまで

  //----------------------------------------------------------------------------
  // Name     : IsSePlaying
  // Article  : SEが再生中かどうか調べるAPI
  // _seIndex     : SE番号 
  // Return   :   再生中ならばtrue 再生中でないならばfalse
  //----------------------------------------------------------------------------
  public bool IsSePlaying(SE_INDEX _seIndex) {
    // 規定の範囲内か
    if ((int)_seIndex < (int)SE_INDEX.MAX_NUM) {
      // Reads the source's own playing state; as above, an index with no object is never created
      // here.
      if (!mSeObjs[(int)_seIndex]) { return false; }
      else {
      return mSeObjs[(int)_seIndex].GetComponent<AudioSource>().isPlaying;
      }
    } else {
      Debug.Log("Over Index");
      return false;
    }
  }	// IsSePlaying() ここまで

  //======================================================================
  // 音声の再生フラグセット
  //======================================================================
  public void SetBgmFlg( bool _flg ){
    // Saved to disk immediately. Turning a flag off only blocks later play calls; sounds already
    // playing keep going until stopped.
    mBgmFlg = _flg? 1:0;
    PlayerPrefs.SetInt( PREF_BGM_FLG , mBgmFlg );
    PlayerPrefs.Save();
  }
  public void SetSeFlg( bool _flg ){
    // Follows the same rule for SE: later SePlay calls return early, while current sounds
    // continue.
    mSeFlg = _flg ? 1 : 0;
    PlayerPrefs.SetInt( PREF_SE_FLG , mSeFlg );
    PlayerPrefs.Save();
  }
  //======================================================================
  // 音声の再生フラグ取得
  //======================================================================
  public bool GetBgmFlg(){
    // Any stored value other than 1 reads as off here.
    if( mBgmFlg == 1 ){ return true; }
    return false;
  }
  public bool GetSeFlg(){
    if( mSeFlg == 1 ){ return true; }
    return false;
  }

  //////////////////////////////////////////////////////////////////////
  // Name   : reverseBgmFlg
  // Article: BGM停止フラグ切り替え
  //////////////////////////////////////////////////////////////////////
  public void ReverseBgmFlg() {
    // 0 becomes 1 and any other value becomes 0, then the result is saved.
    mBgmFlg = mBgmFlg == 0 ? 1 : 0;
    PlayerPrefs.SetInt( PREF_BGM_FLG , mBgmFlg );
    PlayerPrefs.Save();
  }

  //////////////////////////////////////////////////////////////////////
  // Name   : reverseSeFlg
  // Article: SE停止フラグ切り替え
  //////////////////////////////////////////////////////////////////////
  public void ReverseSeFlg() {
    // Toggles the SE flag the same way: 0 becomes 1, anything else becomes 0.
    mSeFlg = mSeFlg == 0 ? 1 : 0;
    PlayerPrefs.SetInt( PREF_SE_FLG , mSeFlg );
    PlayerPrefs.Save();
  }

  //////////////////////////////////////////////////////////////////////
  // Name     : changeBgmPitch
  // Article  : BGMのピッチを切り替えるAPI
  // _bgmIndex     : BGM番号
  // _pitch        : ピッチ値
  //////////////////////////////////////////////////////////////////////
  public void ChangeBgmPitch(BGM_INDEX _bgmIndex, float _pitch) {
    // 規定の範囲内か
    if ((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM) {
      // Affects only an object that already exists, and lasts only until the next BgmPlay for this
      // index resets pitch.
      if (mBgmObjs[(int)_bgmIndex]) {
        mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().pitch = _pitch;
      }
    } else {
      Debug.Log("Over Index");
    }
  }	// changeBgmPitch() ここまで

  //////////////////////////////////////////////////////////////////////
  // Name     : changeSePitch
  // Article  : SEのピッチを切り替えるAPI
  // _seIndex      : SE番号
  // _pitch        : ピッチ値
  //////////////////////////////////////////////////////////////////////
  public void ChangeSePitch(SE_INDEX _seIndex, float _pitch) {
    // 規定の範囲内か
    if ((int)_seIndex < (int)SE_INDEX.MAX_NUM) {
      // SePlay assigns pitch before every shot, so this value holds only until the next SePlay for
      // this index.
      if (mSeObjs[(int)_seIndex]) {
        mSeObjs[(int)_seIndex].GetComponent<AudioSource>().pitch = _pitch;
      }
    } else {
      Debug.Log("Over Index");
    }
  }	// changeSePitch() ここまで

  /// <summary>
  /// With MAX_NUM, the default, sets every BGM object created so far. BGM not yet played is
  /// unaffected, and BgmPlay overwrites volume with its own argument, so a lasting change must also
  /// be passed to later BgmPlay calls.
  /// </summary>
  public void SetBgmVolume(float _volume , BGM_INDEX _bgmIndex = BGM_INDEX.MAX_NUM) {
    // 全BGMの音量を設定
    if (_bgmIndex == BGM_INDEX.MAX_NUM) {
      for (int i = 0; i < mBgmObjs.Length; i++) {
        if (mBgmObjs[i]) {
          mBgmObjs[i].GetComponent<AudioSource>().volume = _volume;
        }
      }
    } else {
      // 規定の範囲内か
      if ((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM) {
        if (mBgmObjs[(int)_bgmIndex]) {
          mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().volume = _volume;
        }
      } else {
        Debug.Log("Over Index");
      }
    }
  }




};
