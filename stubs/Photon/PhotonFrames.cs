// Part of the Photon stand-in shared with the relay (stubs/PhotonServer compiles this file too): the frames on the socket and the operation numbers.
using System;
using System.IO;

// A frame on the socket: int32 length, then the body (first byte: the operation code).
// Client to relay: Hello(version), JoinRandom, JoinOrCreate(name, max, visible, open),
// Create(name, max, visible, open), Leave, SetOpen(open), Event(target, buffered, cleanup, payload).
// Relay to client: Welcome, Joined(...), OpFailed(op, code, msg), Left, Event(payload),
// PlayerJoined(id), PlayerLeft(id, masterId).
internal static partial class PhotonWire
{
	public const byte OpHello = 1, OpJoinRandom = 2, OpJoinOrCreate = 3, OpCreate = 4, OpLeave = 5,
		OpSetOpen = 6, OpEvent = 10;
	public const byte MsgWelcome = 101, MsgJoined = 102, MsgOpFailed = 103, MsgLeft = 105, MsgEvent = 110,
		MsgPlayerJoined = 120, MsgPlayerLeft = 121;

	// Event targets and buffer clean-up, as the relay reads them.
	public const byte TargetOthers = 0, TargetAll = 1;
	public const byte CleanupNone = 0, CleanupAll = 2;

	// Payload kinds (read by the clients only).
	public const byte EvInstantiate = 1, EvRpc = 2, EvSerialize = 3, EvDestroyAll = 5;

	public static byte[] ReadFrame(Stream s)
	{
		byte[] head = ReadExact(s, 4);
		if (head == null) return null;
		int len = BitConverter.ToInt32(head, 0);
		if (len < 1) return null;
		return ReadExact(s, len);
	}

	static byte[] ReadExact(Stream s, int n)
	{
		byte[] buf = new byte[n];
		int got = 0;
		while (got < n)
		{
			int r = s.Read(buf, got, n - got);
			if (r <= 0) return null;
			got += r;
		}
		return buf;
	}

	public static byte[] Frame(byte[] body)
	{
		byte[] f = new byte[body.Length + 4];
		BitConverter.GetBytes(body.Length).CopyTo(f, 0);
		body.CopyTo(f, 4);
		return f;
	}

	// A frame body (or an event payload) as the delegate writes it.
	public static byte[] Payload(Action<BinaryWriter> write)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		write(w);
		w.Flush();
		return ms.ToArray();
	}
}
