// Stand-in for PUN's Room, RoomOptions, TypedLobby and DisconnectCause: the room the client is in and how it is asked for.
public class Room
{
	readonly string roomName;
	readonly int maxPlayerCount;
	bool isOpen;
	bool isVisible;

	internal Room(string name, int maxPlayers, bool open, bool visible)
	{
		roomName = name;
		maxPlayerCount = maxPlayers;
		isOpen = open;
		isVisible = visible;
	}

	public string name { get { return roomName; } }

	public int playerCount { get { return PhotonNetwork.room == this ? PhotonNetwork.playerList.Length : 0; } }

	public int PlayerCount { get { return playerCount; } }

	public int maxPlayers { get { return maxPlayerCount; } }

	// Setting open or visible on the current room changes it on the relay too.
	public bool open
	{
		get { return isOpen; }
		set { isOpen = value; if (PhotonNetwork.room == this) PhotonNetwork.SendRoomProps(isOpen, isVisible); }
	}

	public bool visible
	{
		get { return isVisible; }
		set { isVisible = value; if (PhotonNetwork.room == this) PhotonNetwork.SendRoomProps(isOpen, isVisible); }
	}

	internal void SetPropsFromServer(bool open, bool visible) { isOpen = open; isVisible = visible; }

	public override string ToString() { return "Room '" + roomName + "' " + playerCount + "/" + maxPlayerCount; }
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
