/*
 * Connects the game to the MSports SDK as both its general and its PvP delegate. Awake registers
 * the callbacks, and Init checks availability, initializes the SDK and shows its panel. When a PvP
 * match starts, a timer begins and the match ID goes to TitleSelect. Update posts a zero score and
 * returns to the menu if the timer reaches LIMIT_TIME, unless ResetTimer runs first. Other
 * callbacks stop or resume background music around the SDK panel, and post a zero score when the
 * player leaves a running main scene.
 */
using System;
using Playphone.MSports;
using UnityEngine;

public class MsportsManager : SingletonCustom<MsportsManager>, IMSportsDelegate, IMSportsPvpDelegate
{
	private void Awake ()
	{
		MSportsUnity.SetDelegate (this);
		MSportsUnity.SetPvpDelegate (this);
	}

	public void Init ()
	{
		MSportsUnity.IsAvailable ("YOUR_MSPORTS_APP_ID", MSportsEnvironment.Production);
		MSportsUnity.Init ("YOUR_MSPORTS_APP_ID", "YOUR_MSPORTS_SECRET", MSportsEnvironment.Production);
		MSportsUnity.SetDelegate (SingletonCustom<MsportsManager>.Instance);
		MSportsUnity.Show ();
	}

	public void StartTimer ()
	{
		this.mspoTimer = 0f;
		this.matchFlg = true;
	}

	public void ResetTimer ()
	{
		this.mspoTimer = 0f;
		this.matchFlg = false;
	}

	public void SendResult (int _score)
	{
		// Scores are posted only while the MAIN scene is active, and calls from other scenes are
		// dropped.
		if (SingletonCustom<SceneManager>.Instance.GetNowScene () == SceneManager.SCENE_TYPE.MAIN) {
			MSportsUnity.PostScore (_score);
		}
	}

	public void Delete ()
	{
		MSportsUnity.DeInit ();
	}

	public void MSportsPlay ()
	{
		Debug.Log ("MSportsPlay - ignoring");
	}

	public void MSportsStartPvpMatch (string _matchId)
	{
		Debug.Log ("MSportがマッチした ID:" + _matchId);
		this.StartTimer ();
		MSportsUnity.GameStarted ();
		UnityEngine.Object.FindObjectOfType<TitleSelect> ().MSportsStartPvp (_matchId);
	}

	public void MSportsShown ()
	{
		Debug.Log ("MSportsShown - ignoring");
		if (SingletonCustom<AudioManager>.Instance.GetBgmFlg ()) {
			SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.MAX_NUM);
		}
	}

	public void MSportsHidden ()
	{
		Debug.Log ("MSportsHidden - ignoring");
		if (SingletonCustom<AudioManager>.Instance.GetBgmFlg ()) {
			if (SingletonCustom<SceneManager>.Instance.GetNowScene () == SceneManager.SCENE_TYPE.TITLE) {
				SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.TITLE, true, 0f, 0.5f, 1f);
			} else {
				SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.ONLINE_MAIN, true, 0f, 0.5f, 1f);
			}
		}
	}

	/// <summary>
	/// Counts only during an MSports match after StartTimer. With LIMIT_TIME at 40, about 40
	/// seconds after MSportsStartPvpMatch a zero score is posted and rematch is turned off.
	/// ResetTimer then stops any further posts.
	/// </summary>
	private void Update ()
	{
		if (TitleBattleConnect.matchKind != TitleBattleConnect.MATCH_KIND.MSPORTS) {
			return;
		}
		if (this.matchFlg) {
			this.mspoTimer += Time.deltaTime;
			if (this.mspoTimer >= this.LIMIT_TIME) {
				Debug.Log ("---------一定時間たったのでスコアを送信");
				MSportsUnity.PostScore (0.0);
				this.ResetTimer ();
				GameSaveData.SetRematchFlg (false);
				UnityEngine.Object.FindObjectOfType<TitleBattleConnect> ().ClickReturnButton ();
			}
		}
	}

	public void MSportsPostScore ()
	{
		Debug.Log ("---------MSportsPostScore");
		if (SingletonCustom<SceneManager>.Instance.GetNowScene () == SceneManager.SCENE_TYPE.MAIN) {
			Debug.Log ("---------スコア0を送信");
			MSportsUnity.PostScore (0.0);
			GameSaveData.SetRematchFlg (false);
			// Goes to the title and tears down the Photon objects and connection, so the match is
			// abandoned after the zero score.
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
			PhotonNetwork.DestroyAll ();
			PhotonNetwork.Disconnect ();
		}
	}

	public void MSportsError (string message)
	{
		// Any SDK error closes the application.
		Application.Quit ();
	}

	private void OnApplicationPause (bool pauseStatus)
	{
		// Checks only on resume, when pauseStatus is false. A zero score is posted if the
		// connection dropped during the pause.
		if (pauseStatus) {
			return;
		}
		Debug.Log ("---------OnApplicationPause");
		if (TitleBattleConnect.matchKind == TitleBattleConnect.MATCH_KIND.MSPORTS && SingletonCustom<SceneManager>.Instance.GetNowScene () == SceneManager.SCENE_TYPE.MAIN) {
			if (!PhotonNetwork.connected && !PhotonNetwork.connecting) {
				Debug.Log ("---------復帰時にスコアを送信");
				MSportsUnity.PostScore (0.0);
			} else {
				Debug.Log ("---------復帰時に接続が切れていなかったので送信しない");
			}
		}
	}

	private float LIMIT_TIME = 40f;

	private float mspoTimer;

	private bool matchFlg;
}
