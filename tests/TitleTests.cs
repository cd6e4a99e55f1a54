using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The title's jobs, through the program itself (Host.dll on a script), checked in what `show` and Debug.Log print.
public class TitleTests
{
	const string ToSettings = "wait 1\nclick Settings\nwait 1.5\n";

	/// <summary>An NCMB store file in data with this ServerData row, a Rate row (these counts, 0 elsewhere) and these Ranking rows.</summary>
	static string Store(string data, int version, int status, string message, string rankingRows = "", Dictionary<int, int> rateCounts = null)
	{
		string rate = "\"999\":0";
		for (int bucket = 1000; bucket <= 2000; bucket += 50) rate += ",\"" + bucket + "\":" + (rateCounts != null && rateCounts.ContainsKey(bucket) ? rateCounts[bucket] : 0);
		return HostRun.Store(Path.Combine(data, "store.json"), version, status, message, rate, rankingRows);
	}

	// Issue 8, run 3.
	[Fact]
	public void SoundTurnedOffInSettingsIsStillOffAfterARestart()
	{
		string data = HostRun.NewData();
		List<string> first = HostRun.Shows(HostRun.Run(data, ToSettings + "show\nclick Sound\nshow\n"));
		Assert.Contains("SettingWindow/Sound/Label text=\"ON\"", first[0]);
		Assert.Contains("SettingWindow/Sound/Label text=\"OFF\"", first[1]);
		List<string> second = HostRun.Shows(HostRun.Run(data, ToSettings + "show\n"));
		Assert.Contains("SettingWindow/Sound/Label text=\"OFF\"", second[0]);
	}

	// Run 1, and the version check's other answers from the ServerData row: a notice, a newer version.
	[Fact]
	public async Task TheTitleComesUpAfterTheVersionCheckReadsTheServerDataRow()
	{
		string plain = HostRun.NewData(), notice = HostRun.NewData(), newer = HostRun.NewData();
		const string script = "wait 1\nshow\n";
		Task<string> runPlain = HostRun.RunAsync(plain, script);
		Task<string> runNotice = HostRun.RunAsync(notice, script, "--ncmb", Store(notice, 3, 1, "メンテナンスのお知らせ"));
		Task<string> runNewer = HostRun.RunAsync(newer, script, "--ncmb", Store(newer, 4, 0, ""));

		string output = await runPlain;
		Assert.Contains("通信成功", output);
		string title = HostRun.Shows(output)[0];
		foreach (string button in new[] { "Battle", "MultiPlay", "Profile", "Settings", "Help" })
			Assert.Contains("Scene_Title/TitleWindow/" + button + " [button]", title);
		Assert.DoesNotContain("ServerDialog", title);

		Assert.Contains("ServerDialog/MessageDialog/Message text=\"メンテナンスのお知らせ\"", HostRun.Shows(await runNotice)[0]);
		Assert.Contains("ServerDialog/VersionDialog/Store [button]", HostRun.Shows(await runNewer)[0]);
	}

	// Run 2: each window opens by its button and goes back; the back key on the bare title asks to quit.
	[Fact]
	public void EachTitleWindowOpensByItsButtonAndReturnsAndTheBackKeyAsksToQuit()
	{
		string output = HostRun.Run(HostRun.NewData(),
			"wait 1\nclick Profile\nwait 1.5\nshow\nclick Register\nwait 1.5\n" +
			"click MultiPlay\nwait 0.3\nclick Close\nwait 1.5\nshow\nclick Return\nwait 1.5\n" +	// the first help, then multi-play
			"click Help\nwait 0.3\nshow\nclick Close\nwait 0.5\n" +
			"click Settings\nwait 1.5\nshow\n" +
			"click Rate\nwait 1.5\nshow\nclick Close\nwait 1.5\n" +
			"click Ranking\nwait 1.5\nshow\nclick Close\nwait 1.5\n" +
			"click Message\nwait 1.5\nshow\nclick Close\nwait 1.5\n" +
			"click Close\nwait 1.5\nshow\n" +
			"key Escape\nwait 0.3\nshow\nclick Cancel\nwait 0.3\nshow\n");
		string[] windows = { "ProfileWindow", "MultiPlayWindow", "HelpWindow", "SettingWindow", "RateWindow", "RankingWindow", "MessageWindow" };
		string[] shown = { "ProfileWindow/Register", "MultiPlayWindow/Password", "HelpWindow/Page1", "SettingWindow/Sound",
			"RateWindow/MyRate", "RankingWindow(Clone)/MyRank", "MessageWindow/MessageInput", "TitleWindow/Battle" };
		List<string> shows = HostRun.Shows(output);
		Assert.Equal(10, shows.Count);
		for (int i = 0; i < shown.Length; i++)
		{
			Assert.Contains("Scene_Title/" + shown[i], shows[i]);
			foreach (string window in windows)
				if (!shown[i].StartsWith(window)) Assert.DoesNotContain("Scene_Title/" + window, shows[i]);
		}
		Assert.Contains("QuitDialog/Cancel [button]", shows[8]);
		Assert.DoesNotContain("QuitDialog", shows[9]);
		Assert.Contains("Scene_Title/TitleWindow/Battle", shows[9]);
	}

	// The profile: the typed name is cleaned by InputCheck (blanks, listed words, characters outside the list) and kept
	// with the titles picked from the lists (rows reached by a drag at the screen's centre) through a restart and a
	// second registration.
	[Fact]
	public void TheRegisteredProfileKeepsTheCleanedNameAndItsTitleThroughARestart()
	{
		string data = HostRun.NewData();
		const string open = "wait 1\nclick Profile\nwait 1.5\n";
		const string scroll = "drag 375 567 375 867 0.5\n";
		const string pick = "click AchieveLink\nwait 1\n" + scroll + "click Word7\nwait 1\nclick Achieve1\nwait 1\nclick Tab2\nwait 0.5\n" + scroll + "click Title5\nwait 1\n";
		List<string> first = HostRun.Shows(HostRun.Run(data, open + "show\ntype Name Ta robaka\t1é\nshow\n" + pick + "click Register\nwait 1.5\n"));
		Assert.Contains("ProfileWindow/Name [input] text=\"Taro1\"", first[1]);

		List<string> second = HostRun.Shows(HostRun.Run(data, open + "show\ntype Name Jiro\nclick Register\nwait 1.5\nclick Profile\nwait 1.5\nshow\n"));
		Assert.Contains("ProfileWindow/Name [input] text=\"Taro1\"", second[0]);
		Assert.Contains("ProfileWindow/Name [input] text=\"Jiro\"", second[1]);
		foreach (string shown in second)
		{
			Assert.Contains("ProfileWindow/Achieve1/Text text=\"魔法\"", shown);
			Assert.Contains("ProfileWindow/AchieveLink/Text text=\"の\"", shown);
		}
	}

	// An emptied age field throws nothing, neither each frame nor on Register, which saves the profile with the age 0.
	[Fact]
	public void AnEmptyAgeThrowsNothingAndTheProfileIsSavedWithTheAgeZero()
	{
		const string open = "wait 1\nclick Profile\nwait 1.5\n";
		string output = HostRun.Run(HostRun.NewData(), open + "type Name Jiro\ntype Age\nwait 0.5\nclick Register\nwait 1.5\n" + open + "show\n");
		Assert.DoesNotContain("Exception", output);
		string shown = HostRun.Shows(output)[0];
		Assert.Contains("ProfileWindow/Name [input] text=\"Jiro\"", shown);
		Assert.Contains("ProfileWindow/Age [input] text=\"0\"", shown);
	}

	// The ranking window lists the store's Ranking rows by rate, highest first. It opens with the player's own row
	// (rank 6 of six, after ten games) in the viewport and rank 1 above it; a drag down over the list brings rank 1 in.
	[Fact]
	public void TheRankingWindowOpensAtThePlayersRowAndADragDownBringsRankOne()
	{
		string data = HostRun.NewData();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "s\tPREF_USER_ID\tme\ni\tPREF_MY_USER_DATA_WIN\t7\ni\tPREF_MY_USER_DATA_LOSE\t5\n");
		string rows = "";
		foreach (string[] row in new[] { new[] { "u4", "しろう", "1700" }, new[] { "u1", "はなこ", "1900" }, new[] { "me", "わたし", "1560" },
			new[] { "u3", "さぶ", "1750" }, new[] { "u5", "ごろう", "1650" }, new[] { "u2", "ジロウ", "1800" } })
			rows += (rows == "" ? "" : ",") + "{\"userId\":\"" + row[0] + "\",\"userName\":\"" + row[1] + "\",\"rate\":" + row[2] + "}";
		List<string> shows = HostRun.Shows(HostRun.Run(data, ToSettings + "click Ranking\nwait 1.5\nshow\ndrag 375 700 375 450\nshow\n",
			"--ncmb", Store(data, 3, 0, "", rows)));
		Assert.Contains("MyRank text=\"あなたの順位：6位\"", shows[0]);
		Assert.Contains("/Rank/Name text=\"わたし\"", shows[0]);
		Assert.DoesNotContain("はなこ", shows[0]);
		foreach (string[] rank in new[] { new[] { "rank_gold", "はなこ", "1900" }, new[] { "rank_silver", "ジロウ", "1800" }, new[] { "rank_bronze", "さぶ", "1750" } })
		{
			string row = Regex.Match(shows[1], @"(Row\d+)/Rank/Medal sprite=" + rank[0]).Groups[1].Value;
			Assert.NotEqual("", row);
			Assert.Contains(row + "/Rank/Name text=\"" + rank[1] + "\"", shows[1]);
			Assert.Contains(row + "/Rank/Rate text=\"" + rank[2] + "\"", shows[1]);
		}
	}

	// The rate graph: each bucket's bar is its count / the largest count x 39 wide, the player's own bucket (a new
	// player's rate, 1500) pink and the others light blue.
	[Fact]
	public void TheRateGraphShowsEachBucketsBarAndMarksThePlayersOwn()
	{
		string data = HostRun.NewData();
		var counts = new Dictionary<int, int> { { 1000, 2 }, { 1100, 8 }, { 1200, 16 }, { 1300, 24 }, { 1400, 30 },
			{ 1500, 40 }, { 1600, 20 }, { 1700, 12 }, { 1800, 4 }, { 1900, 10 } };
		string graph = HostRun.Shows(HostRun.Run(data, ToSettings + "click Rate\nwait 4\nshow\n", "--ncmb", Store(data, 3, 0, "", "", counts)))[0];
		foreach (KeyValuePair<int, int> bucket in counts)
			Assert.Contains("RateWindow/Gauge" + bucket.Key + "/Bar sprite=rate_bar size=" + (bucket.Value * 39f / 40f).ToString("0.##", CultureInfo.InvariantCulture)
				+ "x1 color=" + (bucket.Key == 1500 ? "RGBA(1.000, 0.150, 0.550, 1.000)" : "RGBA(0.150, 0.640, 1.000, 1.000)"), graph);
		Assert.Single(Regex.Matches(graph, @"RGBA\(1\.000, 0\.150"));
	}

	// A click reaches only what is on screen: the access-failed pop-up, closed (shrunk, not yet switched off), takes no
	// second OK.
	[Fact]
	public void AClosedPopUpTakesNoClick()
	{
		string output = HostRun.Run(HostRun.NewData(), "wait 1\nclick Battle\nwait 1.5\nclick Register\nwait 2\n"
			+ "click Battle\nwait 2\nclick Close\nwait 2\nclick OK\nwait 0.25\nclick OK\n", "--relay", "127.0.0.1:" + HostRun.FreePort());
		Assert.Contains("> click OK\n> wait 0.25\n> click OK\nno active object named OK", output);
	}

	// The message window: empty text shows the size dialog; a text sent online is thanked for, cleared and stored in the
	// backend, offline it fails, stays and is not stored.
	[Fact]
	public async Task TheMessageWindowChecksTheSizeAndSendsOnlyOnline()
	{
		const string script = ToSettings + "click Message\nwait 1.5\nclick Send\nwait 0.5\nshow\nwait 2.2\n"
			+ "type MessageInput hello\nclick Send\nwait 2.6\nshow\nwait 3\nclick Message\nwait 1.5\ntype MessageInput 机から落ちない\nclick Send\nwait 0.5\n";
		string onlineData = HostRun.NewData(), offlineData = HostRun.NewData();
		Task<string> online = HostRun.RunAsync(onlineData, script), offline = HostRun.RunAsync(offlineData, script, "--offline");
		List<string> sent = HostRun.Shows(await online), failed = HostRun.Shows(await offline);
		Assert.Contains("TextSizeDialog/Frame/Text text=\"※現在:0文字\"", sent[0]);
		Assert.Contains("SendDialog/Frame/Text text=\"送信が完了しました。", sent[1]);
		Assert.Contains("MessageInput [input] text=\"\"", sent[1]);
		Assert.Equal(new[] { "hello", "机から落ちない" }, Regex.Matches(File.ReadAllText(Path.Combine(onlineData, "ncmb.json")), "\"message\": \"([^\"]*)\"")
			.Select(m => m.Groups[1].Value));
		Assert.Contains("SendDialog/Frame/Text text=\"送信に失敗しました。\"", failed[1]);
		Assert.Contains("MessageInput [input] text=\"hello\"", failed[1]);
		Assert.False(File.Exists(Path.Combine(offlineData, "ncmb.json")));
	}

	// Multi-play: no password, a password not in hiragana, and a hiragana one that opens the connect window, whose
	// failure shows when no relay answers.
	[Fact]
	public void MultiPlayChecksThePasswordAndConnectsWithAHiraganaOne()
	{
		string output = HostRun.Run(HostRun.NewData(),
			"wait 1\nclick MultiPlay\nwait 1.5\nclick Register\nwait 1.5\nclick MultiPlay\nwait 0.3\nclick Close\nwait 1.5\n" +
			"click Battle\nwait 0.3\nshow\nwait 1.3\n" +
			"type Password abc\nclick Battle\nwait 0.3\nshow\nwait 1.3\n" +
			"type Password あいう\nclick Battle\nwait 2\nshow\n", "--relay", "127.0.0.1:" + HostRun.FreePort());
		List<string> shows = HostRun.Shows(output);
		Assert.Contains("MultiDialog/Frame/None text=", shows[0]);
		Assert.DoesNotContain("MultiDialog/Frame/Kana", shows[0]);
		Assert.Contains("MultiDialog/Frame/Kana text=", shows[1]);
		Assert.DoesNotContain("MultiDialog/Frame/None", shows[1]);
		Assert.Contains("ConnectWindow/AccessFailedDialog/Dialog/Frame/Message text=\"通信に失敗しました\"", shows[2]);
		Assert.DoesNotContain("MultiPlayWindow", shows[2]);
	}

	[Fact]
	public void BattleWithoutAConnectionShowsTheNoConnectionPopUp()
	{
		string shown = HostRun.Shows(HostRun.Run(HostRun.NewData(), "wait 1\nclick Battle\nwait 0.5\nshow\n", "--offline"))[0];
		Assert.Contains("TitleWindow/NoAccessDialog/Frame/Message text=", shown);
	}
}
