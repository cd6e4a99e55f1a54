using System.IO;
using UnityEngine;
using Xunit;

// The online screens' titles, through the game's own classes in this process.
public class OnlineDataTests
{
	public OnlineDataTests()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("onlinedata").FullName;
		OnlineUserData.LoadNewAchieve();
	}

	// The AchiveList row that OpenAchieveType opened for this type and index (its word, its condition), "" if none.
	static string Opened(OnlineUserData.ACHIEVE_TYPE type, int index = 0)
	{
		int before = OnlineUserData.newAchieveList.Count;
		OnlineUserData.OpenAchieveType(type, index);
		if (OnlineUserData.newAchieveList.Count == before) return "";
		int row = OnlineUserData.newAchieveList[before];
		return OnlineUserData.AchiveList[row, 0] + OnlineUserData.AchiveList[row, 1];
	}

	// Each count title opens the row that names its count, as BattleOpenAchieve does; each other title opens its word,
	// one of the titles open from the start, so for a player who has those it opens nothing.
	[Fact]
	public void EachTitleTypeOpensTheRowOfItsCondition()
	{
		Assert.Equal("見習い[対戦を10回行う]", Opened(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 0));
		Assert.Equal("最高神[対戦を10000回行う]", Opened(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 8));
		Assert.Equal("ラッキー[対戦で777勝]", Opened(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 6));
		Assert.Equal("逆境[対戦で10敗]", Opened(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 0));
		Assert.Equal("死神[対戦で1000敗]", Opened(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 6));
		Assert.Equal("ホームラン[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.HORMRUN));
		Assert.Equal("先手必勝[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.FIRST_ATTACK_NUM));
		Assert.Equal("虫取り[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.WIN_INSECT));
		Assert.Equal("板前[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.WIN_SUSHI));
		Assert.Equal("パティシエ[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.WIN_CAKE));
		Assert.Equal("メカニック[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.WIN_ROBO));
		Assert.Equal("レーサー[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.WIN_CAR));
		Assert.Equal("パイロット[最初から選択可]", Opened(OnlineUserData.ACHIEVE_TYPE.WIN_AIRPLANE));

		EngineHost.DataPath = Directory.CreateTempSubdirectory("onlinedata").FullName;
		OnlineUserData.DeleteNewAchieve();
		OnlineUserData.DefaultOpenAchieve();
		foreach (OnlineUserData.ACHIEVE_TYPE type in new[] { OnlineUserData.ACHIEVE_TYPE.DROP_OBJECT, OnlineUserData.ACHIEVE_TYPE.WIN_SUSHI,
			OnlineUserData.ACHIEVE_TYPE.WIN_CAKE, OnlineUserData.ACHIEVE_TYPE.WIN_NORMAL_COMBO_ERASER, OnlineUserData.ACHIEVE_TYPE.WIN_ROBO,
			OnlineUserData.ACHIEVE_TYPE.WIN_CAR, OnlineUserData.ACHIEVE_TYPE.WIN_AIRPLANE, OnlineUserData.ACHIEVE_TYPE.WIN_INSECT,
			OnlineUserData.ACHIEVE_TYPE.SNAP_NUM, OnlineUserData.ACHIEVE_TYPE.FIRST_ATTACK_NUM, OnlineUserData.ACHIEVE_TYPE.HORMRUN })
			Assert.Equal("", Opened(type));
	}
}
