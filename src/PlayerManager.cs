/// <summary>
/// Player numbers: index 0 is this device's player, 1 the rival.
/// </summary>
public class PlayerManager
{
	public enum PLAYER_NUM
	{
		PLAYER1,
		PLAYER2,
	}
}
