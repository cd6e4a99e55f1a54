// Stand-in for PUN's PhotonNetwork: connection to the loopback relay (stubs/PhotonServer), rooms, instantiation, RPCs and callbacks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class PhotonNetwork
{
	// Where the relay listens (the host sets these from its command line).
	public static string RelayHost = "127.0.0.1";
	public static int RelayPort = 5055;

	// OnPhotonSerializeView of the owned views is run and sent this many times a second.
	const float SerializeRate = 10f;

	enum State { Disconnected, Connecting, Connected }

	static State state = State.Disconnected;
	static RelayConnection conn;
	static PhotonPump pump;
	static string gameVersion = "";
	static bool opPending;
	static Room currentRoom;
	static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	static readonly PhotonPlayer localPlayer = new PhotonPlayer(-1, true);
	static int lastViewNumber;
	static float nextSerializeTime;

	internal static int MasterId;

	public static bool connected { get { return state == State.Connected; } }

	public static bool connecting { get { return state == State.Connecting; } }

	public static bool connectedAndReady { get { return state == State.Connected && !opPending; } }

	public static bool inRoom { get { return currentRoom != null; } }

	public static Room room { get { return currentRoom; } }

	public static PhotonPlayer player { get { return localPlayer; } }

	public static bool isMasterClient { get { return inRoom && MasterId == localPlayer.ID; } }

	public static PhotonPlayer[] playerList { get { return inRoom ? players.ToArray() : new PhotonPlayer[0]; } }

	public static PhotonPlayer[] otherPlayers
	{
		get
		{
			List<PhotonPlayer> others = new List<PhotonPlayer>();
			if (inRoom) foreach (PhotonPlayer p in players) if (!p.isLocal) others.Add(p);
			return others.ToArray();
		}
	}

	internal static PhotonPlayer FindPlayer(int id)
	{
		if (!inRoom) return null;
		foreach (PhotonPlayer p in players) if (p.ID == id) return p;
		return null;
	}

	// ---- Connection ----

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (pump == null && state != State.Disconnected)
		{
			// The pump was destroyed with the engine's objects: that connection is gone.
			DropConnection();
		}
		if (state != State.Disconnected)
		{
			Debug.LogWarning("ConnectUsingSettings() failed: already connected or connecting.");
			return false;
		}
		EnsurePump();
		PhotonNetwork.gameVersion = gameVersion ?? "";
		state = State.Connecting;
		opPending = false;
		conn = new RelayConnection();
		// Unlike PUN, which reads its server settings and reaches Photon's servers, this stub
		// opens a TCP socket to RelayHost:RelayPort on a background thread, and
		// OnConnectedToMaster follows only when the relay answers with its welcome.
		conn.Start(RelayHost, RelayPort, PhotonNetwork.gameVersion);
		return true;
	}

	public static void Disconnect()
	{
		if (state == State.Disconnected) return;
		DropConnection();
		LaterFrame.Run(delegate { SendCallback("OnDisconnectedFromPhoton"); });
	}

	static void DropConnection()
	{
		LeaveRoomLocally();
		if (conn != null) conn.Close();
		conn = null;
		state = State.Disconnected;
		opPending = false;
	}

	static void EnsurePump()
	{
		if (pump != null) return;
		GameObject go = new GameObject("PhotonPump");
		pump = go.AddComponent<PhotonPump>();
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	// ---- Matchmaking ----

	public static bool JoinRandomRoom()
	{
		if (!CanStartOp("JoinRandomRoom")) return false;
		Send(delegate (BinaryWriter w) { w.Write(PhotonWire.OpJoinRandom); });
		return true;
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!CanStartOp("JoinOrCreateRoom")) return false;
		if (string.IsNullOrEmpty(roomName))
		{
			Debug.LogError("JoinOrCreateRoom failed: a room name is required.");
			return false;
		}
		SendRoomOp(PhotonWire.OpJoinOrCreate, roomName, roomOptions);
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!CanStartOp("CreateRoom")) return false;
		SendRoomOp(PhotonWire.OpCreate, roomName ?? "", roomOptions);
		return true;
	}

	/// <summary>
	/// Of the RoomOptions only MaxPlayers, IsVisible and IsOpen reach the relay, and the TypedLobby
	/// that the public methods take is dropped before this, unlike PUN.
	/// </summary>
	static void SendRoomOp(byte op, string roomName, RoomOptions o)
	{
		if (o == null) o = new RoomOptions();
		Send(delegate (BinaryWriter w)
		{
			w.Write(op);
			w.Write(roomName);
			w.Write((int)o.MaxPlayers);
			w.Write(o.IsVisible);
			w.Write(o.IsOpen);
		});
	}

	static bool CanStartOp(string what)
	{
		if (state != State.Connected || opPending || inRoom)
		{
			Debug.LogError(what + " failed: the client must be connected, idle and not in a room.");
			return false;
		}
		opPending = true;
		return true;
	}

	/// <summary>
	/// PUN calls OnLeftRoom once the room is left; this stub calls no callback, and the relay's
	/// MsgLeft reply only clears opPending.
	/// </summary>
	public static bool LeaveRoom()
	{
		if (!inRoom)
		{
			Debug.LogWarning("LeaveRoom() failed: not in a room.");
			return false;
		}
		LeaveRoomLocally();
		opPending = true;
		Send(delegate (BinaryWriter w) { w.Write(PhotonWire.OpLeave); });
		return true;
	}

	internal static void SetRoomOpen(Room r, bool open)
	{
		if (r == currentRoom) Send(delegate (BinaryWriter w) { w.Write(PhotonWire.OpSetOpen); w.Write(open); });
	}

	// Leaving a room removes the objects PhotonNetwork.Instantiate made in it.
	static void LeaveRoomLocally()
	{
		if (!inRoom) return;
		DestroyInstantiated();
		currentRoom = null;
		players.Clear();
		localPlayer.SetId(-1);
	}

	static void Send(Action<BinaryWriter> write)
	{
		if (conn == null) return;
		EnsurePump();
		conn.Send(PhotonWire.Payload(write));
	}

	// Event: target, buffered, buffer clean-up, then the payload for the other clients.
	static void SendEvent(byte target, bool buffered, byte cleanup, byte[] payload)
	{
		Send(delegate (BinaryWriter w)
		{
			w.Write(PhotonWire.OpEvent);
			w.Write(target);
			w.Write(buffered);
			w.Write(cleanup);
			w.Write(payload.Length);
			w.Write(payload);
		});
	}

	// ---- Instantiation ----

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		// The group argument is ignored in this stub, and no instantiation data is sent with the
		// prefab name, unlike PUN.
		if (!inRoom)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". The client must be in a room.");
			return null;
		}
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Resources.Load found no GameObject there.");
			return null;
		}
		int count = prefab.GetComponentsInChildren<PhotonView>(true).Length;
		List<int> ids = new List<int>();
		for (int i = 0; i < count; i++) ids.Add(AllocateViewId());
		int owner = localPlayer.ID;
		byte[] payload = PhotonWire.Payload(delegate (BinaryWriter w)
		{
			w.Write(PhotonWire.EvInstantiate);
			w.Write(prefabName);
			PhotonWire.WriteVector3(w, position);
			PhotonWire.WriteQuaternion(w, rotation);
			w.Write(owner);
			PhotonWire.WriteInts(w, ids);
		});
		SendEvent(PhotonWire.TargetOthers, true, PhotonWire.CleanupNone, payload);
		return CreateInstance(prefabName, prefab, position, rotation, ids.ToArray(), owner);
	}

	static int AllocateViewId()
	{
		for (int i = 0; i < 999; i++)
		{
			lastViewNumber = lastViewNumber % 999 + 1;
			int id = localPlayer.ID * 1000 + lastViewNumber;
			if (PhotonView.Find(id) == null) return id;
		}
		throw new InvalidOperationException("No free PhotonView IDs left for player " + localPlayer.ID);
	}

	static GameObject CreateInstance(string prefabName, GameObject prefab, Vector3 position, Quaternion rotation, int[] ids, int owner)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
		if (go == null) return null;
		PhotonView[] views = go.GetComponentsInChildren<PhotonView>(true);
		if (views.Length != ids.Length)
		{
			Debug.LogError("Instantiate of " + prefabName + ": " + views.Length + " PhotonViews but " + ids.Length + " viewIDs.");
		}
		for (int i = 0; i < views.Length && i < ids.Length; i++) views[i].SetNetworkInstance(ids[i], owner, go);
		return go;
	}

	// The master client removes every instantiated object, here and on the others, and the relay forgets them.
	public static void DestroyAll()
	{
		if (!isMasterClient)
		{
			Debug.LogError("DestroyAll() can only be called by the master client.");
			return;
		}
		byte[] payload = PhotonWire.Payload(delegate (BinaryWriter w) { w.Write(PhotonWire.EvDestroyAll); });
		SendEvent(PhotonWire.TargetOthers, false, PhotonWire.CleanupAll, payload);
		DestroyInstantiated();
	}

	// Destroys the GameObjects of all instantiated views.
	static void DestroyInstantiated()
	{
		foreach (PhotonView v in PhotonView.AllViews())
		{
			if (!v.Instantiated) continue;
			GameObject go = v.InstantiationRoot != null ? v.InstantiationRoot : v.gameObject;
			if (go != null) UnityEngine.Object.Destroy(go);
		}
	}

	// ---- RPC ----

	internal static void SendRpc(PhotonView view, string methodName, PhotonTargets target, object[] args)
	{
		if (!inRoom)
		{
			Debug.LogWarning("RPC " + methodName + " not sent: the client is not in a room.");
			return;
		}
		if (view.viewID == 0)
		{
			Debug.LogError("RPC " + methodName + " not sent: the PhotonView of " + view.gameObject.name + " has no viewID.");
			return;
		}
		int viewId = view.viewID;
		byte[] payload = PhotonWire.Payload(delegate (BinaryWriter w)
		{
			w.Write(PhotonWire.EvRpc);
			w.Write(viewId);
			w.Write(methodName);
			w.Write(args.Length);
			foreach (object a in args) PhotonWire.WriteValue(w, a);
		});
		// Only Others, OthersBuffered and AllViaServer are sent; any other PhotonTargets value,
		// such as All, AllBuffered or MasterClient, sends nothing in this stub, where PUN delivers
		// it and runs All and AllBuffered on the sender at once.
		switch (target)
		{
			case PhotonTargets.Others:
				SendEvent(PhotonWire.TargetOthers, false, PhotonWire.CleanupNone, payload);
				break;
			case PhotonTargets.OthersBuffered:
				SendEvent(PhotonWire.TargetOthers, true, PhotonWire.CleanupNone, payload);
				break;
			case PhotonTargets.AllViaServer:
				SendEvent(PhotonWire.TargetAll, false, PhotonWire.CleanupNone, payload);
				break;
		}
	}

	// ---- The frame pump ----

	internal static void Pump()
	{
		RelayConnection c = conn;
		RelayConnection.Incoming msg;
		while (c != null && c == conn && c.Inbox.TryDequeue(out msg))
		{
			try
			{
				Handle(msg);
			}
			catch (Exception e)
			{
				Debug.LogError("Photon: error while handling a message from the relay: " + e);
			}
		}

		if (inRoom && players.Count > 1 && Time.realtimeSinceStartup >= nextSerializeTime)
		{
			nextSerializeTime = Time.realtimeSinceStartup + 1f / SerializeRate;
			SerializeOwnedViews();
		}
	}

	static void Handle(RelayConnection.Incoming msg)
	{
		switch (msg.Kind)
		{
			case RelayConnection.Kind.Failed:
				DropConnection();
				Debug.LogWarning("Photon: cannot reach the relay at " + RelayHost + ":" + RelayPort + ".");
				SendCallback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
				return;
			case RelayConnection.Kind.Lost:
				bool wasConnected = state == State.Connected;
				DropConnection();
				if (wasConnected)
				{
					SendCallback("OnConnectionFail", DisconnectCause.Exception);
					SendCallback("OnDisconnectedFromPhoton");
				}
				else
				{
					SendCallback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
				}
				return;
		}

		BinaryReader r = new BinaryReader(new MemoryStream(msg.Body));
		byte op = r.ReadByte();
		switch (op)
		{
			case PhotonWire.MsgWelcome:
				state = State.Connected;
				SendCallback("OnConnectedToMaster");
				break;
			case PhotonWire.MsgJoined:
				{
					string name = r.ReadString();
					int max = r.ReadInt32();
					bool open = r.ReadBoolean();
					int myId = r.ReadInt32();
					MasterId = r.ReadInt32();
					int n = r.ReadInt32();
					players.Clear();
					localPlayer.SetId(myId);
					for (int i = 0; i < n; i++)
					{
						int id = r.ReadInt32();
						players.Add(id == myId ? localPlayer : new PhotonPlayer(id, false));
					}
					currentRoom = new Room(name, max, open);
					opPending = false;
					lastViewNumber = 0;
					nextSerializeTime = 0f;
					// PUN calls OnCreatedRoom before OnJoinedRoom for the player who made the
					// room; this stub only calls OnJoinedRoom.
					SendCallback("OnJoinedRoom");
				}
				break;
			case PhotonWire.MsgOpFailed:
				{
					byte failedOp = r.ReadByte();
					short code = r.ReadInt16();
					string text = r.ReadString();
					opPending = false;
					object[] codeAndMsg = new object[] { code, text };
					if (failedOp == PhotonWire.OpJoinRandom) SendCallback("OnPhotonRandomJoinFailed", (object)codeAndMsg);
					else if (failedOp == PhotonWire.OpCreate) SendCallback("OnPhotonCreateRoomFailed", (object)codeAndMsg);
					else SendCallback("OnPhotonJoinRoomFailed", (object)codeAndMsg);
				}
				break;
			case PhotonWire.MsgLeft:
				opPending = false;
				break;
			case PhotonWire.MsgPlayerJoined:
				{
					int id = r.ReadInt32();
					if (!inRoom) break;
					PhotonPlayer p = new PhotonPlayer(id, false);
					players.Add(p);
					SendCallback("OnPhotonPlayerConnected", p);
				}
				break;
			case PhotonWire.MsgPlayerLeft:
				{
					int id = r.ReadInt32();
					int master = r.ReadInt32();
					if (!inRoom) break;
					PhotonPlayer p = FindPlayer(id);
					if (p != null) players.Remove(p);
					// When the master leaves, PUN calls OnMasterClientSwitched; this stub takes
					// the new MasterId from the relay without any callback.
					MasterId = master;
					if (p != null) SendCallback("OnPhotonPlayerDisconnected", p);
				}
				break;
			case PhotonWire.MsgEvent:
				if (inRoom) HandleEvent(r.ReadBytes(r.ReadInt32()));
				break;
		}
	}

	static void HandleEvent(byte[] payload)
	{
		BinaryReader r = new BinaryReader(new MemoryStream(payload));
		switch (r.ReadByte())
		{
			case PhotonWire.EvInstantiate:
				{
					string prefabName = r.ReadString();
					Vector3 pos = PhotonWire.ReadVector3(r);
					Quaternion rot = PhotonWire.ReadQuaternion(r);
					int owner = r.ReadInt32();
					int[] ids = PhotonWire.ReadInts(r);
					GameObject prefab = Resources.Load(prefabName) as GameObject;
					if (prefab == null)
					{
						Debug.LogError("Photon: cannot instantiate " + prefabName + " for player " + owner + ": Resources.Load found no GameObject there.");
						break;
					}
					CreateInstance(prefabName, prefab, pos, rot, ids, owner);
				}
				break;
			case PhotonWire.EvRpc:
				{
					int viewId = r.ReadInt32();
					string method = r.ReadString();
					object[] args = new object[r.ReadInt32()];
					for (int i = 0; i < args.Length; i++) args[i] = PhotonWire.ReadValue(r);
					PhotonView view = PhotonView.Find(viewId);
					if (view == null)
					{
						Debug.LogWarning("Photon: received RPC \"" + method + "\" for viewID " + viewId + ", which does not exist here.");
						break;
					}
					view.ExecuteRpc(method, args);
				}
				break;
			case PhotonWire.EvSerialize:
				{
					int viewId = r.ReadInt32();
					PhotonView view = PhotonView.Find(viewId);
					if (view == null || view.isMine) break;
					List<KeyValuePair<MonoBehaviour, MethodInfo>> observed = view.Observed();
					int parts = r.ReadInt32();
					for (int i = 0; i < parts; i++)
					{
						List<object> values = new List<object>();
						int n = r.ReadInt32();
						for (int k = 0; k < n; k++) values.Add(PhotonWire.ReadValue(r));
						if (i >= observed.Count) continue;
						// The observed scripts get an empty PhotonMessageInfo here, whereas PUN
						// fills in the sender and the send time.
						Invoke(observed[i].Value, observed[i].Key, new PhotonStream(false, values), new PhotonMessageInfo());
					}
				}
				break;
			case PhotonWire.EvDestroyAll:
				DestroyInstantiated();
				break;
		}
	}

	static void SerializeOwnedViews()
	{
		foreach (PhotonView view in PhotonView.AllViews())
		{
			if (!view.isMine || !view.gameObject.activeInHierarchy) continue;
			List<KeyValuePair<MonoBehaviour, MethodInfo>> observed = view.Observed();
			if (observed.Count == 0) continue;
			List<List<object>> parts = new List<List<object>>();
			foreach (KeyValuePair<MonoBehaviour, MethodInfo> o in observed)
			{
				PhotonStream stream = new PhotonStream(true, null);
				Invoke(o.Value, o.Key, stream, new PhotonMessageInfo());
				parts.Add(stream.Values);
			}
			int viewId = view.viewID;
			byte[] payload = PhotonWire.Payload(delegate (BinaryWriter w)
			{
				w.Write(PhotonWire.EvSerialize);
				w.Write(viewId);
				w.Write(parts.Count);
				foreach (List<object> values in parts)
				{
					w.Write(values.Count);
					foreach (object v in values) PhotonWire.WriteValue(w, v);
				}
			});
			SendEvent(PhotonWire.TargetOthers, false, PhotonWire.CleanupNone, payload);
		}
	}

	static void Invoke(MethodInfo m, object target, params object[] args)
	{
		try
		{
			m.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(m.DeclaringType.Name + "." + m.Name + " threw: " + e.InnerException);
		}
	}

	// Calls the named callback on every active MonoBehaviour that declares it (every Photon.PunBehaviour does).
	static void SendCallback(string methodName, params object[] args)
	{
		UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.MonoBehaviour));
		foreach (UnityEngine.Object o in all)
		{
			UnityEngine.MonoBehaviour mb = o as UnityEngine.MonoBehaviour;
			if (mb == null) continue;
			MethodInfo m = FindCallback(mb.GetType(), methodName, args.Length);
			if (m != null) Invoke(m, mb, args);
		}
	}

	static MethodInfo FindCallback(Type type, string name, int argCount)
	{
		for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == name && m.GetParameters().Length == argCount) return m;
			}
		}
		return null;
	}

	// ---- The socket to the relay (a reader thread fills the inbox; the pump empties it on the game's frame) ----

	class RelayConnection
	{
		public enum Kind { Frame, Failed, Lost }

		public struct Incoming
		{
			public Kind Kind;
			public byte[] Body;
		}

		public readonly ConcurrentQueue<Incoming> Inbox = new ConcurrentQueue<Incoming>();
		readonly object writeLock = new object();
		TcpClient client;
		NetworkStream stream;
		volatile bool closed;

		public void Start(string host, int port, string version)
		{
			Thread t = new Thread(delegate ()
			{
				try
				{
					TcpClient c = new TcpClient();
					c.NoDelay = true;
					c.Connect(host, port);
					client = c;
					stream = c.GetStream();
					if (closed) { c.Close(); return; }
					Send(PhotonWire.Payload(delegate (BinaryWriter w) { w.Write(PhotonWire.OpHello); w.Write(version); }));
				}
				catch (Exception)
				{
					if (!closed) Inbox.Enqueue(new Incoming { Kind = Kind.Failed });
					return;
				}
				try
				{
					while (!closed)
					{
						byte[] body = PhotonWire.ReadFrame(stream);
						if (body == null) break;
						Inbox.Enqueue(new Incoming { Kind = Kind.Frame, Body = body });
					}
				}
				catch (Exception)
				{
				}
				if (!closed) Inbox.Enqueue(new Incoming { Kind = Kind.Lost });
			});
			t.IsBackground = true;
			t.Name = "Photon relay reader";
			t.Start();
		}

		public void Send(byte[] body)
		{
			lock (writeLock)
			{
				if (closed || stream == null) return;
				try
				{
					byte[] f = PhotonWire.Frame(body);
					stream.Write(f, 0, f.Length);
				}
				catch (Exception)
				{
					// The reader thread reports the lost connection.
				}
			}
		}

		public void Close()
		{
			closed = true;
			lock (writeLock)
			{
				if (client != null) client.Close();
			}
		}
	}
}

// Runs PhotonNetwork's dispatch once a frame (on its own GameObject, kept across scene loads).
internal class PhotonPump : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Pump();
	}
}
