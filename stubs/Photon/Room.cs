// Stand-in for PUN's Room, RoomOptions, TypedLobby and DisconnectCause: the room the client is in and how it is asked for.
public class Room
{
	readonly string roomName;
	readonly int maxPlayerCount;
	bool open;

	internal Room(string name, int maxPlayers, bool isOpen)
	{
		roomName = name;
		maxPlayerCount = maxPlayers;
		open = isOpen;
	}

	/// <summary>Whether others may still join; set by a player in the room, the relay keeps it.</summary>
	public bool IsOpen
	{
		get { return open; }
		set { open = value; PhotonNetwork.SetRoomOpen(this, value); }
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
