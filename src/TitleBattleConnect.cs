using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Title：対戦接続画面（マッチング）
/// Connects through Photon, joins a random room (QUICK) or the room named by ROOM_PASSWORD
/// (FRIEND, MSPORTS), and shows the practice mini game until a rival is in the room. The two
/// profiles are then exchanged by RPC; the master client (PLAYER_1) picks the stage, the first
/// turn and the eraser and sends them with both profiles, so both clients set the same values
/// before going to MAIN.
/// </summary>
public class TitleBattleConnect : Photon.PunBehaviour
{
	/// <summary>
	/// 対戦の種類
	/// </summary>
	public enum MATCH_KIND
	{
		QUICK,			// ランダム対戦
		FRIEND,			// 合言葉で友達と対戦
		MSPORTS,		// MSポーツの対戦（IDを合言葉に使う）
	}

	// 接続状態
	private enum STATE
	{
		NONE,
		CONNECT,		// サーバーに接続中
		JOIN,			// ルームに入室中
		WAIT,			// 対戦相手を待っている（ミニゲーム表示中）
		EXCHANGE,		// プロフィール交換中
		START,			// 対戦開始（MAINへ遷移中）
		FAILED,			// 通信失敗
		RETURN,			// 戻るボタンが押された
	}

	#region 定数
	/// <summary>
	/// BattleResult and MainEraserManager write 0 when an online battle ends; nothing reads it.
	/// </summary>
	public const string PREF_BATTLE_FLG = "PREF_BATTLE_FLG";

	/// <summary>
	/// Exclusive upper bounds sent in the profile (OnlineState.PLAYER_DATA.toString) and used by the
	/// master to pick the battle. Eraser: PuckStatusManager's status table (36 rows). Stage:
	/// MainStageManager.CAMERA_POS and the StageObj_0..25 prefabs (26). Small and big objects:
	/// counts of PhotonObjManager.mCreateSmallObjPrefName / mCreateBigObjPrefName, which
	/// PhotonObjManager clamps to the lengths of those arrays.
	/// </summary>
	public const int MAX_ERASER_NO = 36;
	public const int MAX_STAGE_NO = 26;
	public const int MAX_SMALL_OBJECT_NO = 21;
	public const int MAX_BIG_OBJECT_NO = 3;

	// Photonのゲームバージョン（同じ値のクライアント同士がマッチする）
	private const string GAME_VERSION = "1.0";

	// 1ルームの人数
	private const byte ROOM_MAX_PLAYERS = 2;
	#endregion

	#region static
	/// <summary>対戦の種類</summary>
	public static MATCH_KIND matchKind = MATCH_KIND.QUICK;
	/// <summary>FRIEND/MSPORTS で入るルーム名</summary>
	public static string ROOM_PASSWORD = string.Empty;
	#endregion

	#region Scene_Titleに紐づけられるデータ
	/// <summary>Scene_Title.cs</summary>
	[SerializeField, Header("Scene_Title.cs")]
	private Scene_Title mSceneTitle;
	#endregion

	[SerializeField, Header("ミニゲーム画面(Scene_Titleと同じオブジェクト。表示のたびに複製する)")]
	private GameObject mMiniGameWindow;
	// 表示中のミニゲーム（mMiniGameWindow の複製）
	private GameObject mMiniGame;

	[SerializeField, Header("接続状態テキスト")]
	private TextMesh mStatusText;

	[SerializeField, Header("通信失敗ダイアログ")]
	private OnlineAccessFailedDialog mAccessFailedDialog;

	private STATE mState = STATE.NONE;

	// 切断後に接続し直すフラグ
	private bool mReconnectFlg = false;

	// 自分のプロフィール文字列
	private string mMyProfile = null;
	// 相手のプロフィール文字列（マスターのみ受け取る）
	private string mRivalProfile = null;
	// 対戦開始を送信したか（マスターのみ）
	private bool mSendStartFlg = false;

	#region 起動時処理
	private void OnEnable()
	{
		mState = STATE.CONNECT;
		mMyProfile = null;
		mRivalProfile = null;
		mSendStartFlg = false;
		mReconnectFlg = false;

		// The mini game is shown once this client waits alone in a room (OnJoinedRoom).
		mStatusText.text = "サーバーに接続しています";

		// A connection left over from the last battle is closed first and then made again.
		if( PhotonNetwork.connected || PhotonNetwork.connecting )
		{
			mReconnectFlg = true;
			PhotonNetwork.Disconnect();
		}
		else
		{
			PhotonNetwork.ConnectUsingSettings( GAME_VERSION );
		}
	}

	private void OnDisable()
	{
		// The practice goes with this window, whichever way it is left.
		HideMiniGame();
		// Hidden while still matching: the connection is not left open in the background.
		if( mState == STATE.CONNECT || mState == STATE.JOIN || mState == STATE.WAIT || mState == STATE.EXCHANGE )
		{
			mReconnectFlg = false;
			LeavePhoton();
		}
		mState = STATE.NONE;
	}
	#endregion

	#region Update
	private void Update()
	{
		if( mSceneTitle.NowFadeFlg )
		{
			return;
		}
		if( Input.GetKeyDown( KeyCode.Menu ) ||
			Input.GetKeyDown( KeyCode.Escape ) ||
			Input.GetKeyDown( KeyCode.Home ) )
		{
			ClickReturnButton();
			return;
		}
	}
	#endregion

	#region 戻るボタン
	/// <summary>
	/// Leaves the room, disconnects and goes back to the MULTIPLAY window when the match was entered
	/// from there (PrevMultiPlay), otherwise to the title. MsportsManager also calls this when an
	/// MSports match times out.
	/// </summary>
	public void ClickReturnButton()
	{
		if( mSceneTitle.NowFadeFlg )
		{
			return;
		}
		// 対戦開始後は戻れない
		if( mState == STATE.START || mState == STATE.RETURN )
		{
			return;
		}
		mState = STATE.RETURN;
		GameSaveData.SetRematchFlg( false );

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0f, 1, 1 );

		// ミニゲームの一時停止を解除
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );

		LeavePhoton();

		if( mSceneTitle.PrevMultiPlay )
		{
			mSceneTitle.NextMultiPlay();
		}
		else
		{
			mSceneTitle.BackTitle();
		}
	}
	#endregion

	#region Photonコールバック
	public override void OnConnectedToMaster()
	{
		if( mState != STATE.CONNECT )
		{
			return;
		}
		mState = STATE.JOIN;
		mStatusText.text = "対戦相手を探しています";

		if( matchKind == MATCH_KIND.QUICK )
		{
			PhotonNetwork.JoinRandomRoom();
		}
		else
		{
			// 合言葉のルームはランダム入室で見つからないように非表示
			PhotonNetwork.JoinOrCreateRoom( ROOM_PASSWORD, new RoomOptions { MaxPlayers = ROOM_MAX_PLAYERS, IsVisible = false, IsOpen = true }, TypedLobby.Default );
		}
	}

	public override void OnPhotonRandomJoinFailed( object[] codeAndMsg )
	{
		if( mState != STATE.JOIN )
		{
			return;
		}
		// 空いているルームが無いので自分で作って待つ
		PhotonNetwork.CreateRoom( null, new RoomOptions { MaxPlayers = ROOM_MAX_PLAYERS, IsVisible = true, IsOpen = true }, TypedLobby.Default );
	}

	public override void OnPhotonCreateRoomFailed( object[] codeAndMsg )
	{
		Failed();
	}

	public override void OnPhotonJoinRoomFailed( object[] codeAndMsg )
	{
		// 合言葉のルームが満員
		Failed();
	}

	public override void OnJoinedRoom()
	{
		if( mState != STATE.JOIN )
		{
			return;
		}
		mState = STATE.WAIT;

		// 対戦相手が来るまでミニゲームで練習
		if( PhotonNetwork.playerList.Length < ROOM_MAX_PLAYERS )
		{
			ShowMiniGame();
		}
		CheckRival();
	}

	public override void OnPhotonPlayerConnected( PhotonPlayer newPlayer )
	{
		CheckRival();
	}

	public override void OnPhotonPlayerDisconnected( PhotonPlayer otherPlayer )
	{
		// 対戦開始前に相手が抜けた
		if( mState == STATE.EXCHANGE )
		{
			Failed();
		}
	}

	public override void OnFailedToConnectToPhoton( DisconnectCause cause )
	{
		Failed();
	}

	public override void OnConnectionFail( DisconnectCause cause )
	{
		Failed();
	}

	public override void OnDisconnectedFromPhoton()
	{
		if( mReconnectFlg )
		{
			mReconnectFlg = false;
			PhotonNetwork.ConnectUsingSettings( GAME_VERSION );
			return;
		}
		// A late notice of an earlier disconnect can arrive while connecting; only a drop after the
		// connection was made counts as a failure.
		if( mState == STATE.JOIN || mState == STATE.WAIT || mState == STATE.EXCHANGE )
		{
			Failed();
		}
	}
	#endregion

	#region マッチング
	/// <summary>
	/// Once a rival is in the room: hide the mini game and send this client's profile to the master
	/// (StartBattle_RPC fixes the player numbers).
	/// </summary>
	private void CheckRival()
	{
		if( mState != STATE.WAIT )
		{
			return;
		}
		if( !PhotonNetwork.inRoom || PhotonNetwork.playerList.Length < ROOM_MAX_PLAYERS )
		{
			return;
		}
		mState = STATE.EXCHANGE;
		// 二人そろったルームには誰も入れない（対戦後に残った相手のルームにも）
		PhotonNetwork.room.IsOpen = false;

		HideMiniGame();
		mStatusText.text = "対戦相手が見つかりました";

		mMyProfile = new OnlineState.PLAYER_DATA().toString();

		if( PhotonNetwork.isMasterClient )
		{
			// 相手のプロフィールが先に届いていれば開始
			if( mRivalProfile != null )
			{
				SendStartBattle();
			}
		}
		else
		{
			photonView.RPC( "SendProfile_RPC", PhotonTargets.Others, mMyProfile );
		}
	}

	[PunRPC]
	private void SendProfile_RPC( string _profile )
	{
		mRivalProfile = _profile;
		if( PhotonNetwork.isMasterClient && mState == STATE.EXCHANGE )
		{
			SendStartBattle();
		}
	}

	/// <summary>
	/// Master only: picks the stage, the first turn and the eraser below the smaller of both
	/// players' bounds and sends them with both profiles to every client.
	/// </summary>
	private void SendStartBattle()
	{
		if( mSendStartFlg )
		{
			return;
		}
		mSendStartFlg = true;

		int _rivalId = PhotonNetwork.otherPlayers[0].ID;
		OnlineState.PLAYER_DATA _myData = new OnlineState.PLAYER_DATA();
		_myData.SetData( PhotonNetwork.player.ID, mMyProfile.Split( '區' ) );
		OnlineState.PLAYER_DATA _rivalData = new OnlineState.PLAYER_DATA();
		_rivalData.SetData( _rivalId, mRivalProfile.Split( '區' ) );

		int _maxEraser = Mathf.Min( MAX_ERASER_NO, Mathf.Min( _myData.maxEraserNo, _rivalData.maxEraserNo ) );
		int _maxStage = Mathf.Min( MAX_STAGE_NO, Mathf.Min( _myData.maxStageNo, _rivalData.maxStageNo ) );

		int _eraserNo = Random.Range( 0, Mathf.Max( _maxEraser, 1 ) );
		int _stageNo = Random.Range( 0, Mathf.Max( _maxStage, 1 ) );
		int _startTurn = Random.Range( 0, 2 );

		photonView.RPC( "StartBattle_RPC", PhotonTargets.AllViaServer,
			PhotonNetwork.player.ID, mMyProfile, _rivalId, mRivalProfile, _stageNo, _startTurn, _eraserNo );
	}

	/// <summary>
	/// Every client: stores both profiles (index 0 = PLAYER_1 = master), the stage and the first
	/// turn, clears the drop flags, spawns the pieces and goes to MAIN.
	/// </summary>
	[PunRPC]
	private void StartBattle_RPC( int _player1Id, string _player1Profile, int _player2Id, string _player2Profile, int _stageNo, int _startTurn, int _eraserNo )
	{
		if( mState != STATE.WAIT && mState != STATE.EXCHANGE )
		{
			return;
		}
		mState = STATE.START;
		HideMiniGame();
		// The rematch flag that opened this window (Scene_Title.OnEnable) is used up.
		GameSaveData.SetRematchFlg( false );
		mStatusText.text = "対戦を開始します";

		OnlineState.PLAYER_DATA _player1 = new OnlineState.PLAYER_DATA();
		_player1.SetData( _player1Id, _player1Profile.Split( '區' ) );
		OnlineState.PLAYER_DATA _player2 = new OnlineState.PLAYER_DATA();
		_player2.SetData( _player2Id, _player2Profile.Split( '區' ) );
		OnlineState.playerDataList.Clear();
		OnlineState.playerDataList.Add( _player1 );
		OnlineState.playerDataList.Add( _player2 );

		OnlineState.SetMyPlayerNum( PhotonNetwork.player.ID == _player1Id ? OnlineState.PLAYER_NUM.PLAYER_1 : OnlineState.PLAYER_NUM.PLAYER_2 );

		GameSaveData.SetStageNo( _stageNo );
		GameSaveData.SetStartTurnPlayer( _startTurn );

		OnlineState.disconnectStartFlg = false;
		OnlineState.disconnectLoseFlg = false;

		PlayerPrefs.Save();

		// MSポーツのタイムアウトを止める
		if( matchKind == MATCH_KIND.MSPORTS && SingletonCustom<MsportsManager>.Instance != null )
		{
			SingletonCustom<MsportsManager>.Instance.ResetTimer();
		}

		SingletonCustomPhoton<PhotonObjManager>.Instance.EraserCreate( _eraserNo );

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
	}
	#endregion

	#region 共通処理
	/// <summary>
	/// Connection failure or a rival lost before the battle: leave Photon and show the title's
	/// access-failed dialog. The return button then goes back.
	/// </summary>
	private void Failed()
	{
		if( mState == STATE.NONE || mState == STATE.START || mState == STATE.FAILED || mState == STATE.RETURN )
		{
			return;
		}
		mState = STATE.FAILED;
		mReconnectFlg = false;

		HideMiniGame();
		mStatusText.text = "通信に失敗しました";

		LeavePhoton();

		mAccessFailedDialog.Show( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
	}

	/// <summary>
	/// The practice is made anew from the window each time (as SceneManager makes a screen from its
	/// prefab), so a second showing, or the pause menu's Retry, starts it from the beginning.
	/// </summary>
	public void ShowMiniGame()
	{
		HideMiniGame();
		mMiniGame = Instantiate( mMiniGameWindow, mMiniGameWindow.transform.parent );
		mMiniGame.SetActive( true );
	}

	private void HideMiniGame()
	{
		Destroy( mMiniGame );
		// A practice game paused from its menu must not leave the pause on.
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
	}

	private void LeavePhoton()
	{
		if( PhotonNetwork.inRoom )
		{
			PhotonNetwork.LeaveRoom();
		}
		if( PhotonNetwork.connected || PhotonNetwork.connecting )
		{
			PhotonNetwork.Disconnect();
		}
	}
	#endregion
}
