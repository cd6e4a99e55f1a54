using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The online battle: two players (two programs with their own data folders) meet through the relay.
public class BattleTests
{
	// While the connect window waits for a rival, the player practises against the CPU.
	[Fact]
	public void AloneInTheRoomThePlayerPractisesAgainstTheCpu()
	{
		using (var relay = new HostRun.Relay())
		{
			string output = HostRun.Run(HostRun.NewData(), HostRun.Player("Solo", 6, "show\ndrag 375 500 375 300 0.2\n" + string.Concat(System.Linq.Enumerable.Repeat("wait 0.5\nshow\n", 6))), "--relay", relay.Option);
			string waiting = HostRun.Shows(output)[0];
			Assert.Contains("ConnectWindow/Status text=\"対戦相手を探しています\"", waiting);
			Assert.Contains("Scene_MiniGame/MiniGameScreen/MiniGameScreenManager/MyTurnIcon", waiting);
			// The flick is played: the turn leaves the player (the piece moves, then the CPU shoots or the round starts anew).
			Assert.True(HostRun.Shows(output).GetRange(1, 6).Exists(s => !s.Contains("MyTurnIcon")), output);
		}
	}

	// Two players meet and play the same battle; the turn player flicks its own piece off the desk, and both press Retry on the
	// result 1.5 s apart: the old room is closed, so they meet again in a new one, and battle 2 starts on both.
	[Fact]
	public async Task TwoPlayersMeetInARoomPlayTheSameBattleAndARematch()
	{
		using (var relay = new HostRun.Relay())
		{
			// Strong flicks backwards every 3 s (only the turn player's shoots): its eraser leaves the desk at its own end,
			// where no desk object stands (a forward flick may hit one), the result, Retry.
			string flicksAndRetry = string.Concat(System.Linq.Enumerable.Repeat("drag 375 200 375 900 0.2\nwait 2.8\n", 4)) + "wait {0}\nclick Retry\nwait 14\n";
			Task<string> a = HostRun.RunAsync(HostRun.NewData(), HostRun.Player("Alice", 10, "click Icon2\nwait 0.5\nshow\n" + string.Format(flicksAndRetry, 9.5)), "--relay", relay.Option);
			await Task.Delay(1000);
			Task<string> b = HostRun.RunAsync(HostRun.NewData(), HostRun.Player("Bob", 9, string.Concat(System.Linq.Enumerable.Repeat("show\nwait 0.4\n", 6))
				+ string.Format(flicksAndRetry, 9.1)), "--relay", relay.Option);
			string outA = await a, outB = await b;

			// Each sees the other's profile, sent by RPC, and both start the same turn of the master's choice
			// once the master's erasers exist on both sides, in both battles.
			Assert.Contains("RivalPlate/Name text=\"Bob\"", outA);
			Assert.Contains("RivalPlate/Name text=\"Alice\"", outB);
			MatchCollection turnsA = Regex.Matches(outA, "ターン開始プレイヤー:(\\w+)"), turnsB = Regex.Matches(outB, "ターン開始プレイヤー:(\\w+)");
			Assert.True(turnsA.Count == 2 && turnsB.Count == 2, outA + "\n----\n" + outB);
			for (int i = 0; i < 2; i++) Assert.Equal(turnsA[i].Groups[1].Value, turnsB[i].Groups[1].Value);
			// Alice's icon shows on her side and, by RPC, as the rival's on Bob's.
			Assert.Contains("IconMessageManager/MyIcon sprite=icon_message_1", outA);
			Assert.Contains("IconMessageManager/RivalIcon sprite=icon_message_1", outB);
		}
	}

	// An eraser's turn colour (ChangeEraserColor with the turn's number) puts each of its six colour-variant groups back
	// to the normal material, in this process.
	[Fact]
	public void TheTurnColourPutsEveryColourVariantGroupBackToNormal()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("eraser").FullName;
		MainObjectEraser eraser = null;
		GameObject[] parts = new GameObject[6];
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("Eraser");
			go.SetActive(false);
			eraser = go.AddComponent<MainObjectEraser>();
			for (int n = 1; n <= 6; n++)
			{
				parts[n - 1] = new GameObject("Part" + n);
				Material[] materials = { new Material { name = "normal" + n }, new Material { name = "variant" + n } };
				parts[n - 1].AddComponent<MeshRenderer>().material = materials[1];
				typeof(MainObjectEraser).GetField("mDifferentColorObj" + n).SetValue(eraser, new[] { parts[n - 1] });
				typeof(MainObjectEraser).GetField("mDifferentColorMaterial" + n).SetValue(eraser, materials);
			}
		});
		eraser.ChangeEraserColor(0);
		for (int n = 1; n <= 6; n++) Assert.Equal("normal" + n + " (Instance)", parts[n - 1].GetComponent<Renderer>().material.name);
	}
}
