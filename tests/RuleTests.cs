using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Rules the online jobs rest on, through the game's own classes in this process.
public class RuleTests
{
	public RuleTests()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("rules").FullName;
	}

	// The profile two players exchange before a battle (TitleBattleConnect): written by toString, read by SetData.
	[Fact]
	public void TheExchangedProfileKeepsTheBattleBoundsAndAnUnknownTitleFallsBackToTheWinCountTitle()
	{
		GameSaveData.SetUserData_Name(GameSaveData.UserType.My, "Taro");
		OnlineState.PLAYER_DATA mine = new OnlineState.PLAYER_DATA();
		mine.SetData(1, new OnlineState.PLAYER_DATA().toString().Split('區'));
		Assert.Equal("Taro", mine.name);
		Assert.Equal(new[] { TitleBattleConnect.MAX_ERASER_NO, TitleBattleConnect.MAX_STAGE_NO, TitleBattleConnect.MAX_SMALL_OBJECT_NO, TitleBattleConnect.MAX_BIG_OBJECT_NO },
			new[] { mine.maxEraserNo, mine.maxStageNo, mine.maxSmallObjectNo, mine.maxBigObjectNo });

		// An older app's profile: ten fields, a title index past the table, 30 wins.
		OnlineState.PLAYER_DATA rival = new OnlineState.PLAYER_DATA();
		rival.SetData(2, new[] { "Jiro", "9999", "0", "0", "0", "12", "30", "3", "1500", "0" });
		Assert.Equal(new[] { 26, 23, 21, 3 }, new[] { rival.maxEraserNo, rival.maxStageNo, rival.maxSmallObjectNo, rival.maxBigObjectNo });
		Assert.Equal("[対戦で30勝]", OnlineUserData.AchiveList[rival.achieve1, 1]);
		Assert.Equal(OnlineUserData.AchiveList[rival.achieve1, 0], rival.achieve);
	}

	static NiftyNetwork Network()
	{
		NiftyNetwork network = null;
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("NiftyNetwork");
			network = go.AddComponent<NiftyNetwork>();
			typeof(NiftyNetwork).GetField("ncmbSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(network, go.AddComponent<NCMB.NCMBSettings>());
		});
		return network;
	}

	static NiftyNetwork.ReturnData Answer(Action<NiftyNetwork.CallBackData> call)
	{
		NiftyNetwork.ReturnData? answer = null;
		call(data => answer = data);
		for (int i = 0; i < 60 && answer == null; i++) EngineHost.Step(1f / 60f);
		Assert.True(answer.HasValue, "no answer from the store");
		return answer.Value;
	}

	static void Store(string rate, string ranking)
	{
		HostRun.Store(Path.Combine(EngineHost.DataPath, "ncmb.json"), 3, 0, "", rate, ranking);
	}

	// The ranking window asks again each time it opens: rows added since the last look are listed too.
	[Fact]
	public void EachRankingFetchListsEveryRowByRate()
	{
		NiftyNetwork network = Network();
		string rows = "{\"userId\":\"a\",\"userName\":\"A\",\"rate\":1600},{\"userId\":\"b\",\"userName\":\"B\",\"rate\":1700}";
		Store("", rows);
		Assert.Equal(2, Answer(back => network.CallGetRanking(1500, back)).rankingData.max);
		Store("", rows + ",{\"userId\":\"c\",\"userName\":\"C\",\"rate\":1650}");
		NiftyNetwork.ReturnData.RankingData ranking = Answer(back => network.CallGetRanking(1500, back)).rankingData;
		Assert.Equal(3, ranking.max);
		Assert.Equal(new[] { "B", "C", "A" }, ranking.nameList[..3]);
	}

	// An access that fails offline can be retried: Retry sends the same request again once the network is back.
	[Fact]
	public void ARetryAfterAFailedAccessSendsTheRequestAgain()
	{
		NetworkReachability before = Application.internetReachability;
		try
		{
			NiftyNetwork network = Network();
			Store("", "{\"userId\":\"a\",\"userName\":\"A\",\"rate\":1600}");
			NiftyNetwork.ReturnData? answer = null;
			Application.internetReachability = NetworkReachability.NotReachable;
			network.CallGetRanking(1500, data => answer = data);
			Assert.Equal(NiftyNetwork.RESULT.FALSE, answer.Value.result);

			answer = null;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			network.Retry();
			for (int i = 0; i < 60 && answer == null; i++) EngineHost.Step(1f / 60f);
			Assert.Equal(NiftyNetwork.RESULT.SUCCESS, answer.Value.result);
			Assert.Equal("A", answer.Value.rankingData.nameList[0]);
		}
		finally { Application.internetReachability = before; }
	}

	// A player ranked below the 500 rows listed gets the number of rows rated at or above it, its own row among them.
	[Fact]
	public void APlayerBelowTheListIsRankedByTheRowsAtOrAboveItsRate()
	{
		NiftyNetwork network = Network();
		var rows = new List<string> { "{\"userId\":\"" + NiftyNetwork.userId + "\",\"userName\":\"Me\",\"rate\":1500}" };
		for (int i = 0; i < 501; i++) rows.Add("{\"userId\":\"r" + i + "\",\"userName\":\"R\",\"rate\":" + (1600 + i) + "}");
		Store("", string.Join(",", rows));
		Assert.Equal(502, Answer(back => network.CallGetRanking(1500, back)).rankingData.num);
	}

	// The rate graph's buckets come from the Rate row by NiftyNetwork.fieldList; bucket 999 counts in 1000, negatives as 0.
	[Fact]
	public void TheRateGraphReadsTheRateRowIntoItsBuckets()
	{
		NiftyNetwork network = Network();
		var counts = new Dictionary<int, int> { { 999, 2 }, { 1000, 1 }, { 1050, -1 }, { 1500, 7 }, { 2000, 4 } };
		Store(string.Join(",", Array.ConvertAll(NiftyNetwork.fieldList, f => "\"" + f + "\":" + counts.GetValueOrDefault(f))), "");
		long[] buckets = Answer(back => network.CallGetRate(back)).rateData.rateDataList;
		Assert.Equal(NiftyNetwork.fieldList.Length, buckets.Length);
		Assert.Equal(new long[] { 0, 3, 0, 7, 4 }, new[] { buckets[0], buckets[1], buckets[2], buckets[Array.IndexOf(NiftyNetwork.fieldList, 1500)], buckets[^1] });
	}

	// BattleResult waits for the interstitial's close to go on: a show that cannot happen must still call back, offline at
	// once, online also at the fourth show, when the ad it would show has not loaded (AdMob's, or from Android 8 on the
	// i-mobile full-screen ad, whose failure must call back too).
	[Theory]
	[InlineData(NetworkReachability.NotReachable, 16)]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, 16)]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, 26)]
	public void EveryInterstitialCallsBackThoughNoAdShows(NetworkReachability _reachability, int _sdk)
	{
		NetworkReachability before = Application.internetReachability;
		int sdk = AndroidJavaClass.SdkInt;
		try
		{
			Application.internetReachability = _reachability;
			AndroidJavaClass.SdkInt = _sdk;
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
			Application.internetReachability = before;
			AndroidJavaClass.SdkInt = sdk;
		}
	}

	// The title's eraser achievements count each unlocked eraser once, whatever its category.
	[Fact]
	public void AnUnlockedEraserCountsOnceInTheOpenEraserTotal()
	{
		GlobalEraserManager erasers = null;
		EngineHost.Build(() => Host.Prefabs.Register(erasers = new GameObject("GlobalEraserManager").AddComponent<GlobalEraserManager>(),
			new GameObject("PhotonObjManager").AddComponent<PhotonObjManager>()));
		GameSaveData.OpenEraser(164);
		Assert.Equal(1, erasers.GetOpenEraserCount(GlobalEraserManager.EraserType.ALL));
		Assert.Equal(1, erasers.GetOpenEraserCount(GlobalEraserManager.EraserType.SPECIAL) + erasers.GetOpenEraserCount(GlobalEraserManager.EraserType.DELUXE));
	}

	// A remote client's PhotonObjManager before the battle: the master spawned two field objects, of which one has
	// arrived at the first search. The client waits for the master's ReadyObj (sent after its last spawn) and takes
	// both; the battle's gate opens only when both clients' ReadyObj have come.
	[Fact]
	public void ARemoteClientTakesEveryFieldObjectAndWaitsForBothReadyMessages()
	{
		PhotonObjManager objects = null;
		EngineHost.Build(() =>
		{
			objects = new GameObject("PhotonObjManager").AddComponent<PhotonObjManager>();
			objects.gameObject.AddComponent<PhotonView>().viewID = 1;
			Host.Prefabs.Register(new GameObject("GlobalEraserManager").AddComponent<GlobalEraserManager>(), objects);
		});
		objects.EraserCreate(0);
		for (int i = 0; i < 2; i++) ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Eraser/Normal/Normal_000"))).GetComponent<MainObjectEraser>().SetPlayerNum(i);
		UnityEngine.Object.Instantiate(Resources.Load(objects.mCreateSmallObjPrefName[0]));
		for (int i = 0; i < 70; i++) EngineHost.Step(1f / 60f);
		UnityEngine.Object.Instantiate(Resources.Load(objects.mCreateBigObjPrefName[0]));
		MethodInfo readyObj = typeof(PhotonObjManager).GetMethod("ReadyObj_RPC", BindingFlags.NonPublic | BindingFlags.Instance);
		readyObj.Invoke(objects, null);
		Assert.False(objects.readyObjOkFlg);
		for (int i = 0; i < 70; i++) EngineHost.Step(1f / 60f);
		Assert.True(objects.setEraserFlg && objects.setObjectFlg);
		Assert.Equal(2, objects.GetObject().Length);
		readyObj.Invoke(objects, null);
		Assert.True(objects.readyObjOkFlg);
	}

	// The point banner slides in and out (2.75 s); a second one replaces the first. Neither stays in the scene.
	[Fact]
	public void PointBannersLeaveTheSceneWhenDoneOrReplaced()
	{
		CutInManager cutIn = null;
		EngineHost.Build(() =>
		{
			new GameObject("GlobalCameraManager").AddComponent<GlobalCameraManager>();
			cutIn = new GameObject("CutInManager").AddComponent<CutInManager>();
			cutIn.mPointAddObject = Host.Prefabs.PointAdd();
		});
		EngineHost.Step(1f / 60f);
		cutIn.ShowCutIn();
		EngineHost.Step(1f / 60f);
		cutIn.ShowCutIn(50);
		for (int i = 0; i < 200; i++) EngineHost.Step(1f / 60f);
		Assert.DoesNotContain(EngineHost.AllObjects(), go => go != null && go.name.StartsWith("PointAddDialog("));
	}
}
