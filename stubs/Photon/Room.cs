// Stand-in for PUN's Room, RoomOptions, TypedLobby and DisconnectCause: the room the client is in and how it is asked for.
public class Room
{
	readonly string roomName;
	readonly int maxPlayerCount;

	internal Room(string name, int maxPlayers)
	{
		roomName = name;
		maxPlayerCount = maxPlayers;
	}

	public int PlayerCount { get { return PhotonNetwork.room == this ? PhotonNetwork.playerList.Length : 0; } }

	public override string ToString() { return "Room '" + roomName + "' " + PlayerCount + "/" + maxPlayerCount; }
}

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsVisible = true;
	public bool IsOpen = true;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public enum DisconnectCause
{
	ExceptionOnConnect = 1023,
	Exception = 1026,
}
