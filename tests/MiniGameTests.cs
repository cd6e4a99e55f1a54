using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The practice mini game that the connect window shows while the player waits alone in a room: its pause menu, and
// the practice opened again; in this process, its clear flag and its stage save.
public class MiniGameTests
{
	const string MyTurn = "Scene_MiniGame/MiniGameScreen/MiniGameScreenManager/MyTurnIcon";

	// Registers, presses Battle, closes the ad pop-up and waits in the connect window until the practice is under way.
	static readonly string Practise = HostRun.Player("Solo", 6, "");

	// A short flick forward (the turn passes to the CPU), then a show every half second.
	static readonly string FlickAndWatch = "drag 375 500 375 440 0.2\n" + string.Concat(Enumerable.Repeat("show\nwait 0.5\n", 12));

	static string Run(string script)
	{
		using (var relay = new HostRun.Relay())
		{
			string output = HostRun.Run(HostRun.NewData(), script + "quit\n", "--relay", relay.Option);
			Assert.DoesNotContain("Exception", output);
			return output;
		}
	}

	// The game goes on: the turn leaves the player (the flick was played) and comes back (the CPU shot its turn).
	static void Plays(List<string> shows, string output)
	{
		int left = shows.FindIndex(s => !s.Contains(MyTurn));
		Assert.True(left >= 0 && shows.Skip(left).Any(s => s.Contains(MyTurn)), output);
	}

	[Fact]
	public void ThePauseMenuShowsItsHelpAndItsTitleLeavesNoPauseBehind()
	{
		string output = Run(Practise
			+ "click Pause\nwait 0.4\nclick Help\nwait 0.4\nshow\n"
			+ string.Concat(Enumerable.Repeat("click Scene_Help/BackGround\nwait 0.4\nshow\n", 3))
			+ "click Resume\nwait 0.3\n" + FlickAndWatch
			+ "click Pause\nwait 0.4\nclick Title\nwait 2.5\nclick Battle\nwait 6\n" + FlickAndWatch);
		List<string> shows = HostRun.Shows(output);

		// The help's pages go forward one at a time, then the help closes over the pause menu, which stays.
		for (int page = 1; page <= 3; page++)
		{
			Assert.Contains("Scene_Help/HelpJapanese(Clone)/Page" + page + " sprite=help_" + page, shows[page - 1]);
			Assert.Contains("Scene_Help/Return [button]", shows[page - 1]);
		}
		Assert.DoesNotContain("Scene_Help/", shows[3]);
		Assert.Contains("PauseSingleMenuAnchor(Clone)/Resume [button]", shows[3]);
		// Resumed, and after the title and Battle again, the practice is not left paused.
		Plays(shows.GetRange(4, 12), output);
		Plays(shows.GetRange(16, 12), output);
	}

	[Fact]
	public void ThePracticeStartsAnewOnRetryAndWhenOpenedAgainJustAfterAFall()
	{
		// Retry; then the player flicks the piece off the desk backwards and leaves in the second before the round
		// restarts, and opens the practice again.
		string output = Run(Practise
			+ "click Pause\nwait 0.4\nclick Retry\nwait 0.3\nshow\nwait 5\n"
			+ "drag 375 500 375 700 0.2\nwait 0.3\nclick Return\nwait 2\nshow\nclick Battle\nwait 5\n"
			+ "drag 375 500 375 700 0.2\nwait 2\ndrag 375 500 375 700 0.2\nwait 2\n");
		string retried = HostRun.Shows(output)[0], title = HostRun.Shows(output)[1];

		// A new practice in the connect window, still waiting for a rival: no menu, no online battle.
		Assert.Contains("ConnectWindow/Status text=\"対戦相手を探しています\"", retried);
		Assert.Contains("Scene_MiniGame/MiniGameScreen/Pause [button]", retried);
		Assert.DoesNotContain("PauseSingleMenuAnchor", retried);
		Assert.DoesNotContain("Scene_Main", output);
		// The practice went with the connect window; opened again, the next fall restarts the round.
		Assert.Contains("TitleWindow/Battle [button]", title);
		Assert.DoesNotContain("Scene_MiniGame", title);
		Assert.Contains("対戦モード", output.Substring(output.LastIndexOf("> click Battle")));
	}

	// In this process: the game started as the program starts it, and the connect window's practice opened at the title.
	static MiniGamePlayerManager PractiseHere()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("minigame").FullName;
		Host.Program.Start();
		Step(3f);
		GameObject.Find("Scene_Title").GetComponentsInChildren<TitleBattleConnect>(true)[0].ShowMiniGame();
		Step(3f);
		return SingletonCustom<MiniGamePlayerManager>.Instance;
	}

	static void Step(float seconds)
	{
		for (int i = 0; i < seconds * 60f; i++) EngineHost.Step(1f / 60f);
	}

	[Fact]
	public void APractiseUnderWayIsNotClearedAndItsStageSavesOnAStageOfMoreObjects()
	{
		MiniGamePlayerManager player = PractiseHere();
		try
		{
			// Started, and no one has won.
			Assert.True(player.GetGameStartFlg());
			Assert.False(player.GetGameEndFlg());
			Assert.False(player.GetGameClearFlg());

			// The desk built as stage 2 (two objects by the table), its pieces appearing; the save writes what is there.
			MiniGameStageManager stage = Object.FindObjectOfType<MiniGameStageManager>();
			stage.CreateEndlessStage(0, 2, true);
			player.STATE_ERASER_APPER();
			Step(0.5f);
			stage.SaveGameObject();
			Assert.Equal(1, PlayerPrefs.GetInt("SAVE_OBJECT_NUM"));
		}
		finally { EngineHost.Reset(); }
	}
}
