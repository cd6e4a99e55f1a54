/// <summary>
/// Rule numbers; only "no rule" is passed (as an area number that CreateEndlessStage ignores).
/// </summary>
public class RuleManager
{
	public const int NONE = 0;
}
