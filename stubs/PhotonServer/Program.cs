// Stand-in for Photon's game server: a TCP relay on loopback with rooms of at most two players (wire format: stubs/Photon/PhotonFrames.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using static PhotonWire;

namespace PhotonServer
{
	public static class Program
	{
		// Photon's error codes for the failed operations.
		const short GameDoesNotExist = 32758, NoRandomMatchFound = 32760, GameClosed = 32764, GameFull = 32765, GameIdAlreadyExists = 32766;

		const int MaxPlayersPerRoom = 2;

		class Client
		{
			public TcpClient Tcp;
			public NetworkStream Stream;
			public string Version = "";
			public Room Room;
			public int Id = -1;

			public void Send(byte[] body)
			{
				try
				{
					byte[] f = Frame(body);
					Stream.Write(f, 0, f.Length);
				}
				catch (Exception)
				{
					// Its reader thread notices the closed socket and takes it out of the room.
				}
			}
		}

		class Buffered
		{
			public int Sender;
			public byte[] Payload;
		}

		class Room
		{
			public string Version, Name;
			public int MaxPlayers;
			public bool Open, Visible;
			public int NextId = 1;
			public int MasterId;
			public readonly List<Client> Players = new List<Client>();
			public readonly List<Buffered> Buffer = new List<Buffered>();
		}

		static readonly object gate = new object();
		static readonly List<Room> rooms = new List<Room>();

		public static int Main(string[] args)
		{
			string host = "127.0.0.1";
			int port = 5055;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--host" && i + 1 < args.Length) host = args[++i];
				else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
				else
				{
					Console.Error.WriteLine("usage: PhotonServer [--host 127.0.0.1] [--port 5055]");
					return 2;
				}
			}
			TcpListener listener = new TcpListener(IPAddress.Parse(host), port);
			listener.Start();
			Console.WriteLine("Photon relay listening on " + host + ":" + port);
			while (true)
			{
				TcpClient tcp = listener.AcceptTcpClient();
				tcp.NoDelay = true;
				Client c = new Client { Tcp = tcp, Stream = tcp.GetStream() };
				Thread t = new Thread(delegate () { Serve(c); });
				t.IsBackground = true;
				t.Start();
			}
		}

		static void Serve(Client c)
		{
			try
			{
				while (true)
				{
					byte[] body = ReadFrame(c.Stream);
					if (body == null) break;
					lock (gate) Handle(c, new BinaryReader(new MemoryStream(body)));
				}
			}
			catch (Exception)
			{
			}
			lock (gate)
			{
				if (c.Room != null) Leave(c, false);
			}
			c.Tcp.Close();
		}

		static void Handle(Client c, BinaryReader r)
		{
			byte op = r.ReadByte();
			switch (op)
			{
				// Unlike Photon's servers, this relay has no name server, lobby, authentication or
				// app ID: it welcomes any client that sends OpHello and matches rooms only by that
				// version string.
				case OpHello:
					c.Version = r.ReadString();
					c.Send(new byte[] { MsgWelcome });
					break;
				case OpJoinRandom:
					{
						if (c.Room != null) { Fail(c, op, GameDoesNotExist, "Already in a room."); break; }
						Room found = null;
						foreach (Room room in rooms)
						{
							if (room.Version == c.Version && room.Open && room.Visible && room.Players.Count < room.MaxPlayers) { found = room; break; }
						}
						if (found == null) Fail(c, op, NoRandomMatchFound, "No match found");
						else Join(c, found);
					}
					break;
				case OpJoinOrCreate:
				case OpCreate:
					{
						string name = r.ReadString();
						int max = r.ReadInt32();
						bool visible = r.ReadBoolean();
						bool open = r.ReadBoolean();
						if (c.Room != null) { Fail(c, op, GameDoesNotExist, "Already in a room."); break; }
						if (name == "") name = Guid.NewGuid().ToString();
						Room room = FindRoom(c.Version, name);
						if (room != null)
						{
							if (op == OpCreate) Fail(c, op, GameIdAlreadyExists, "A game with the specified id already exist.");
							else if (!room.Open) Fail(c, op, GameClosed, "Game closed");
							else if (room.Players.Count >= room.MaxPlayers) Fail(c, op, GameFull, "Game full");
							else Join(c, room);
							break;
						}
						// In Photon a MaxPlayers of 0 means no limit; here 0, negative values and
						// anything above MaxPlayersPerRoom all become MaxPlayersPerRoom, so a room
						// never holds more than two players.
						room = new Room
						{
							Version = c.Version,
							Name = name,
							MaxPlayers = max <= 0 || max > MaxPlayersPerRoom ? MaxPlayersPerRoom : max,
							Open = open,
							Visible = visible,
						};
						rooms.Add(room);
						Join(c, room);
					}
					break;
				case OpLeave:
					if (c.Room != null) Leave(c, true);
					break;
				case OpSetOpen:
					if (c.Room == null) break;
					c.Room.Open = r.ReadBoolean();
					Console.WriteLine("Room '" + c.Room.Name + "': " + (c.Room.Open ? "open" : "closed"));
					break;
				case OpEvent:
					{
						byte target = r.ReadByte();
						bool buffered = r.ReadBoolean();
						byte cleanup = r.ReadByte();
						byte[] payload = r.ReadBytes(r.ReadInt32());
						Room room = c.Room;
						if (room == null) break;
						if (cleanup == CleanupAll) room.Buffer.Clear();
						if (buffered) room.Buffer.Add(new Buffered { Sender = c.Id, Payload = payload });
						byte[] m = EventMessage(payload);
						foreach (Client p in room.Players) if (target != TargetOthers || p != c) p.Send(m);
					}
					break;
			}
		}

		static byte[] EventMessage(byte[] payload)
		{
			return Payload(delegate (BinaryWriter w) { w.Write(MsgEvent); w.Write(payload.Length); w.Write(payload); });
		}

		static Room FindRoom(string version, string name)
		{
			foreach (Room room in rooms) if (room.Version == version && room.Name == name) return room;
			return null;
		}

		static void Fail(Client c, byte op, short code, string text)
		{
			c.Send(Payload(delegate (BinaryWriter w) { w.Write(MsgOpFailed); w.Write(op); w.Write(code); w.Write(text); }));
		}

		// The joiner gets the room, then what was buffered in it (instantiations, buffered RPCs); the other player is told.
		static void Join(Client c, Room room)
		{
			c.Room = room;
			c.Id = room.NextId++;
			room.Players.Add(c);
			if (room.Players.Count == 1) room.MasterId = c.Id;
			Console.WriteLine("Room '" + room.Name + "': player " + c.Id + " joined (" + room.Players.Count + "/" + room.MaxPlayers + ")");
			c.Send(Payload(delegate (BinaryWriter w)
			{
				w.Write(MsgJoined);
				w.Write(room.Name);
				w.Write(room.MaxPlayers);
				w.Write(room.Open);
				w.Write(c.Id);
				w.Write(room.MasterId);
				w.Write(room.Players.Count);
				foreach (Client p in room.Players) w.Write(p.Id);
			}));
			foreach (Buffered b in room.Buffer) c.Send(EventMessage(b.Payload));
			byte[] m = Payload(delegate (BinaryWriter w) { w.Write(MsgPlayerJoined); w.Write(c.Id); });
			foreach (Client p in room.Players) if (p != c) p.Send(m);
		}

		// The leaver's buffered events go; the lowest remaining ID becomes master; the others are told.
		static void Leave(Client c, bool reply)
		{
			Room room = c.Room;
			room.Players.Remove(c);
			room.Buffer.RemoveAll(b => b.Sender == c.Id);
			c.Room = null;
			Console.WriteLine("Room '" + room.Name + "': player " + c.Id + " left (" + room.Players.Count + "/" + room.MaxPlayers + ")");
			if (room.Players.Count == 0)
			{
				rooms.Remove(room);
			}
			else
			{
				if (room.MasterId == c.Id)
				{
					int master = int.MaxValue;
					foreach (Client p in room.Players) master = Math.Min(master, p.Id);
					room.MasterId = master;
				}
				byte[] m = Payload(delegate (BinaryWriter w) { w.Write(MsgPlayerLeft); w.Write(c.Id); w.Write(room.MasterId); });
				foreach (Client p in room.Players) p.Send(m);
			}
			c.Id = -1;
			if (reply) c.Send(new byte[] { MsgLeft });
		}
	}
}
