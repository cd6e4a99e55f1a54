/*
 * Keeps one Everyplay recorder that lasts across scene loads: it starts, stops, pauses and resumes
 * recording, and replays the last recording. mState tracks which of these happened last. In debug
 * mode the three debug sprites show the button that fits the current state: record while idle or
 * stopped, stop while recording, and replay once a recording has stopped.
 */
using UnityEngine;
using SocialConnector;

public class RepryManager : SingletonCustom<RepryManager>
{
	[SerializeField][Header("デバッグ用：録画")]
	private tk2dSprite mDebug_PlayRecord;
	[SerializeField][Header("デバッグ用：停止")]
	private tk2dSprite mDebug_StopRecord;
	[SerializeField][Header("デバッグ用：リプレイ")]
	private tk2dSprite mDebug_Repry;

	private RecordState mState;

	public enum RecordState
	{
		NONE,
		REC,
		STOP,
		PAUSE,
	}

	[SerializeField][Header("デバッグモード")]
	private bool DebugMode = false;

	private void Awake()
	{
		mState = RecordState.NONE;
		
		if(DebugMode){
			mDebug_PlayRecord.gameObject.SetActive (true);
			mDebug_StopRecord.gameObject.SetActive (false);
			mDebug_Repry.gameObject.SetActive (false);
		}
		
		// Kept across scene changes so that recording started during a battle can still be
		// replayed from the result screen.
		DontDestroyOnLoad (this.gameObject);
	}

	public void PlayRecording()
	{
		Everyplay.StartRecording ();
		mState = RecordState.REC;
		if(DebugMode){
			mDebug_PlayRecord.gameObject.SetActive (false);
			mDebug_StopRecord.gameObject.SetActive (true);
			mDebug_Repry.gameObject.SetActive (false);
		}
	}
	
	public void StopRecording()
	{
		Everyplay.StopRecording ();
		mState = RecordState.STOP;
		if(DebugMode){
			mDebug_PlayRecord.gameObject.SetActive (true);
			mDebug_StopRecord.gameObject.SetActive (false);
			mDebug_Repry.gameObject.SetActive (true);
		}
	}
	
	public void PauseRecording()
	{
		Everyplay.PauseRecording ();
		mState = RecordState.PAUSE;
	}
	
	public void ResumeRecording()
	{
		Everyplay.ResumeRecording ();
		mState = RecordState.REC;
	}
	
	/// <summary>
	/// Takes a thumbnail, then sets the target texture height and width from the arguments.
	/// </summary>
	private void CreateThumbnail(int _height, int _width)
	{
		//サムネイルを撮る
		Everyplay.TakeThumbnail ();
		Everyplay.SetThumbnailTargetTextureHeight(_height);
		Everyplay.SetThumbnailTargetTextureWidth(_width);
	}
	
	public void ClickRepryButton()
	{
		Everyplay.PlayLastRecording ();
	}
}
