// Stand-in for the Everyplay Unity plug-in: keeps the recording state and prints each call; nothing is recorded or played.
using UnityEngine;

public static class Everyplay
{
	static bool recording;
	static bool paused;
	static bool hasRecording;

	public static void StartRecording()
	{
		recording = true;
		paused = false;
		Debug.Log("[Everyplay] start recording");
	}

	public static void StopRecording()
	{
		if (recording) hasRecording = true;
		recording = false;
		paused = false;
		Debug.Log("[Everyplay] stop recording");
	}

	public static void PauseRecording()
	{
		if (recording) paused = true;
		Debug.Log("[Everyplay] pause recording");
	}

	public static void ResumeRecording()
	{
		paused = false;
		Debug.Log("[Everyplay] resume recording");
	}

	public static void TakeThumbnail()
	{
		Debug.Log("[Everyplay] take thumbnail" + (recording && !paused ? "" : " (not recording)"));
	}

	public static void SetThumbnailTargetTextureHeight(int height)
	{
		Debug.Log("[Everyplay] thumbnail height " + height);
	}

	public static void SetThumbnailTargetTextureWidth(int width)
	{
		Debug.Log("[Everyplay] thumbnail width " + width);
	}

	/// <summary>
	/// This only logs, where Everyplay opens its player on the last recorded video.
	/// </summary>
	public static void PlayLastRecording()
	{
		Debug.Log("[Everyplay] play last recording" + (hasRecording ? "" : ": none recorded"));
	}
}
