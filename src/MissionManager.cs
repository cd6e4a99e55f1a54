/// <summary>
/// Mission rewards; only "no reward" is passed (as an object count that CreateEndlessStage
/// ignores), so the level is an int, not an enum.
/// </summary>
public class MissionManager
{
	public static class REWARD_LEVEL
	{
		public const int NONE = 0;
	}
}
