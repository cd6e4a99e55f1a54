/*
 * Gives UI code a frame time that ignores Time.timeScale; Init must run first, then Update once
 * per frame.
 */
using UnityEngine;

public static class tk2dUITime
{
	public static void Init ()
	{
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}

	public static void Update ()
	{
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// A near-zero scale falls back to real elapsed time, capped at 1/15 s. Otherwise the
		// scaled delta is divided back out, so 0.01 at scale 0.5 gives 0.02.
		if (Time.timeScale < 0.001f) {
			tk2dUITime._deltaTime = Mathf.Min (1f / 15f, (float)(realtimeSinceStartup - tk2dUITime.lastRealTime));
		} else {
			tk2dUITime._deltaTime = Time.deltaTime / Time.timeScale;
		}
		tk2dUITime.lastRealTime = realtimeSinceStartup;
	}

	public static float deltaTime {
		get {
			return tk2dUITime._deltaTime;
		}
	}

	private static float _deltaTime = 0.016666668f;

	private static double lastRealTime;
}
