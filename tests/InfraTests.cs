using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The sound and ad managers through the game's own classes in this process.
public class InfraTests
{
	public InfraTests()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("infra").FullName;
	}

	// On Android 8 and later the i-mobile full-screen ad stands in for AdMob's: the fourth request shows it, and when it
	// fails (no ad is ready) the game waiting for its close must still go on.
	[Fact]
	public void TheFourthInterstitialOnAndroid8CallsBackWhenTheAdFails()
	{
		NetworkReachability reachability = Application.internetReachability;
		int sdk = AndroidJavaClass.SdkInt;
		try
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			AndroidJavaClass.SdkInt = 26;
			AdManager ads = null;
			EngineHost.Build(() => ads = new GameObject("AdManager").AddComponent<AdManager>());
			EngineHost.Step(1f / 60f);
			int back = 0;
			for (int i = 0; i < 4; i++) ads.ShowInterstitial(() => back++);
			for (int i = 0; i < 5; i++) EngineHost.Step(1f / 60f);
			Assert.Equal(4, back);
		}
		finally
		{
			Application.internetReachability = reachability;
			AndroidJavaClass.SdkInt = sdk;
		}
	}

	// A track queued in AudioManager's play list with looping asked for loops once its wait runs out.
	[Fact]
	public void AQueuedLoopingTrackLoopsWhenItStarts()
	{
		AudioManager audio = null;
		EngineHost.Build(() =>
		{
			audio = new GameObject("AudioManager").AddComponent<AudioManager>();
			typeof(AudioManager).GetField("mBgmResourcesName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(audio, new string[(int)AudioManager.BGM_INDEX.MAX_NUM]);
		});
		Array list = (Array)typeof(AudioManager).GetField("mTagPlayLists", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audio);
		object entry = list.GetValue(0);
		entry.GetType().GetMethod("tagBgmPlayList").Invoke(entry, new object[] { AudioManager.BGM_INDEX.TITLE, true, 0.1f, true, 0f, 1f });
		list.SetValue(entry, 0);

		for (int i = 0; i < 12; i++) EngineHost.Step(1f / 60f);
		AudioSource source = audio.transform.Find("TITLE").GetComponent<AudioSource>();
		Assert.True(source.loop);
	}
}
