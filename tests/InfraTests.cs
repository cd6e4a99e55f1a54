using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The sound manager through the game's own classes in this process.
public class InfraTests
{
	public InfraTests()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("infra").FullName;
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
