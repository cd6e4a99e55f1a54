// Stand-in for PUN's PhotonPlayer: one player of the room (ID, master flag, local flag, nickname).
public class PhotonPlayer
{
	int id;
	readonly bool local;
	string nickName = "";

	internal PhotonPlayer(int id, bool isLocal, string nickName)
	{
		this.id = id;
		this.local = isLocal;
		this.nickName = nickName ?? "";
	}

	public int ID { get { return id; } }

	public bool isLocal { get { return local; } }

	public bool isMasterClient { get { return PhotonNetwork.inRoom && PhotonNetwork.MasterId == id; } }

	internal string NickName { get { return nickName; } }

	internal void SetId(int newId) { id = newId; }

	public override string ToString() { return "#" + id.ToString("00") + " '" + nickName + "'"; }
}
