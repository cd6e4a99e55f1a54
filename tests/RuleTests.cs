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
	// once, online also at the fourth show, when the ad it would show has not loaded.
	[Theory]
	[InlineData(NetworkReachability.NotReachable)]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork)]
	public void EveryInterstitialCallsBackThoughNoAdShows(NetworkReachability _reachability)
	{
		NetworkReachability before = Application.internetReachability;
		try
		{
			Application.internetReachability = _reachability;
			AdManager ads = null;
			EngineHost.Build(() => ads = new GameObject("AdManager").AddComponent<AdManager>());
			EngineHost.Step(1f / 60f);
			int back = 0;
			for (int i = 0; i < 4; i++) ads.ShowInterstitial(() => back++);
			for (int i = 0; i < 5; i++) EngineHost.Step(1f / 60f);
			Assert.Equal(4, back);
		}
		finally { Application.internetReachability = before; }
	}
}
