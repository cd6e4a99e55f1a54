// Stand-in for PUN's PhotonPlayer: one player of the room (ID, local flag).
public class PhotonPlayer
{
	int id;
	readonly bool local;

	internal PhotonPlayer(int id, bool isLocal)
	{
		this.id = id;
		this.local = isLocal;
	}

	public int ID { get { return id; } }

	public bool isLocal { get { return local; } }

	internal void SetId(int newId) { id = newId; }

	public override string ToString() { return "#" + id.ToString("00"); }
}
