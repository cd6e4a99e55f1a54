using Xunit;

// The tournament (MSports): the service stand-in, given a match id at the start, pairs the player into that match.
public class TournamentTests
{
	// Issue 11, run 2: alone in the match's room, the game's 40 s timeout posts 0 and goes back to the title.
	[Fact]
	public void AloneInATournamentMatchScoreZeroIsPostedAfterTheTimeout()
	{
		using (var relay = new HostRun.Relay())
		{
			string output = HostRun.Run(HostRun.NewData(), "wait 1\nclick Tournament\nwait 1.5\ntype Name Solo\nclick Register\nwait 45\nshow\n",
				"--relay", relay.Option, "--msports", "CUP1");
			Assert.Contains("MSportがマッチした ID:CUP1", output);
			Assert.Contains("[MSports] post score 0", output);
			Assert.Contains("Scene_Title/TitleWindow/Tournament", HostRun.Shows(output)[0]);
			// The match id is the room's name.
			Assert.StartsWith("Room 'CUP1': player 1", relay.ReadLine());
		}
	}
}
