using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The title's jobs, through the program itself (Host.dll on a script), checked in what `show` and Debug.Log print.
public class TitleTests
{
	const string ToSettings = "wait 1\nclick Settings\nwait 1.5\n";

	/// <summary>An NCMB store file in data with this ServerData row, an empty Rate row and these Ranking rows.</summary>
	static string Store(string data, int version, int status, string message, string rankingRows = "")
	{
		string path = Path.Combine(data, "store.json");
		string rate = "\"999\":0";
		for (int bucket = 1000; bucket <= 2000; bucket += 50) rate += ",\"" + bucket + "\":0";
		File.WriteAllText(path, "{\"ServerData\":[{\"android_version\":" + version + ",\"android_message\":\"" + message + "\",\"android_status\":" + status
			+ "}],\"Rate\":[{" + rate + "}],\"Ranking\":[" + rankingRows + "]}");
		return path;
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
	// with the saved title through a restart and a second registration.
	[Fact]
	public void TheRegisteredProfileKeepsTheCleanedNameAndItsTitleThroughARestart()
	{
		string data = HostRun.NewData();
		const string open = "wait 1\nclick Profile\nwait 1.5\n";
		List<string> first = HostRun.Shows(HostRun.Run(data, open + "show\ntype Name Ta robaka\t1é\nshow\nclick Register\nwait 1.5\n"));
		Assert.Contains("ProfileWindow/Name [input] text=\"Taro1\"", first[1]);
		string title = Regex.Match(first[0], "ProfileWindow/Achieve1/Text text=\".+\"").Value;
		Assert.NotEqual("", title);

		List<string> second = HostRun.Shows(HostRun.Run(data, open + "show\ntype Name Jiro\nclick Register\nwait 1.5\nclick Profile\nwait 1.5\nshow\n"));
		Assert.Contains("ProfileWindow/Name [input] text=\"Taro1\"", second[0]);
		Assert.Contains(title, second[0]);
		Assert.Contains("ProfileWindow/Name [input] text=\"Jiro\"", second[1]);
		Assert.Contains(title, second[1]);
	}

	// The ranking window lists the store's Ranking rows by rate, highest first; the list opens scrolled by one row
	// (TitleRanking puts it at rank 1 x 43.2), so ranks 2 and 3 are the rows in view with their medals.
	[Fact]
	public void TheRankingWindowListsTheRankingRowsByRate()
	{
		string data = HostRun.NewData();
		string store = Store(data, 3, 0, "", "{\"userId\":\"u1\",\"userName\":\"はなこ\",\"rate\":1620},"
			+ "{\"userId\":\"u2\",\"userName\":\"ジロウ\",\"rate\":1710},{\"userId\":\"u3\",\"userName\":\"さぶ\",\"rate\":1550}");
		string ranking = HostRun.Shows(HostRun.Run(data, ToSettings + "click Ranking\nwait 1.5\nshow\n", "--ncmb", store))[0];
		Assert.Contains("MyRank text=\"10戦すると順位が表示されます\"", ranking);
		foreach (string[] rank in new[] { new[] { "rank_silver", "はなこ", "1620" }, new[] { "rank_bronze", "さぶ", "1550" } })
		{
			string row = Regex.Match(ranking, @"(Row\d+)/Rank/Medal sprite=" + rank[0]).Groups[1].Value;
			Assert.NotEqual("", row);
			Assert.Contains(row + "/Rank/Name text=\"" + rank[1] + "\"", ranking);
			Assert.Contains(row + "/Rank/Rate text=\"" + rank[2] + "\"", ranking);
		}
	}

	// The message window: empty text shows the size dialog; a text sent online is thanked for and cleared, offline it fails
	// and stays.
	[Fact]
	public async Task TheMessageWindowChecksTheSizeAndSendsOnlyOnline()
	{
		const string script = ToSettings + "click Message\nwait 1.5\nclick Send\nwait 0.5\nshow\nwait 2.2\n"
			+ "type MessageInput hello\nclick Send\nwait 2.6\nshow\n";
		Task<string> online = HostRun.RunAsync(HostRun.NewData(), script), offline = HostRun.RunAsync(HostRun.NewData(), script, "--offline");
		List<string> sent = HostRun.Shows(await online), failed = HostRun.Shows(await offline);
		Assert.Contains("TextSizeDialog/Frame/Text text=\"※現在:0文字\"", sent[0]);
		Assert.Contains("SendDialog/Frame/Text text=\"送信が完了しました。", sent[1]);
		Assert.Contains("MessageInput [input] text=\"\"", sent[1]);
		Assert.Contains("SendDialog/Frame/Text text=\"送信に失敗しました。\"", failed[1]);
		Assert.Contains("MessageInput [input] text=\"hello\"", failed[1]);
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
