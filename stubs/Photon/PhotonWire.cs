// Stand-in for PUN's wire format: frames and tagged values exchanged with the loopback relay (stubs/PhotonServer).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// A frame on the socket: int32 length, then the body (first byte: the operation code).
// Client to relay: Hello(version), JoinRandom(nick), JoinOrCreate(name, max, visible, open, nick),
// Create(name, max, visible, open, nick), Leave, SetRoomProps(open, visible), SetNick(nick),
// Event(target, buffered, cleanup, viewIds, payload).
// Relay to client: Welcome, Joined(...), OpFailed(op, code, msg), Left, Event(sender, payload),
// PlayerJoined(id, nick), PlayerLeft(id, masterId), RoomProps(open, visible), Nick(id, nick).
internal static class PhotonWire
{
	public const byte OpHello = 1, OpJoinRandom = 2, OpJoinOrCreate = 3, OpCreate = 4, OpLeave = 5,
		OpSetRoomProps = 6, OpSetNick = 7, OpEvent = 10;
	public const byte MsgWelcome = 101, MsgJoined = 102, MsgOpFailed = 103, MsgLeft = 105, MsgEvent = 110,
		MsgPlayerJoined = 120, MsgPlayerLeft = 121, MsgRoomProps = 122, MsgNick = 123;

	// Event targets and buffer clean-up, as the relay reads them.
	public const byte TargetOthers = 0, TargetAll = 1, TargetMaster = 2;
	public const byte CleanupNone = 0, CleanupViews = 1, CleanupAll = 2;

	// Payload kinds (read by the clients only).
	public const byte EvInstantiate = 1, EvRpc = 2, EvSerialize = 3, EvDestroy = 4, EvDestroyAll = 5;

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

	// Tagged values: int, float, bool, string, byte, Vector3, Quaternion and arrays of these (or of object).
	const byte TNull = 0, TInt = 1, TFloat = 2, TBool = 3, TString = 4, TByte = 5, TVector3 = 6, TQuaternion = 7,
		TArray = 8, TObject = 9;

	static byte TagOf(Type t)
	{
		if (t == typeof(int)) return TInt;
		if (t == typeof(float)) return TFloat;
		if (t == typeof(bool)) return TBool;
		if (t == typeof(string)) return TString;
		if (t == typeof(byte)) return TByte;
		if (t == typeof(Vector3)) return TVector3;
		if (t == typeof(Quaternion)) return TQuaternion;
		if (t == typeof(object)) return TObject;
		if (t.IsArray) return TArray;
		throw new ArgumentException("Photon cannot send a value of type " + t);
	}

	static Type TypeOf(byte tag)
	{
		switch (tag)
		{
			case TInt: return typeof(int);
			case TFloat: return typeof(float);
			case TBool: return typeof(bool);
			case TString: return typeof(string);
			case TByte: return typeof(byte);
			case TVector3: return typeof(Vector3);
			case TQuaternion: return typeof(Quaternion);
			default: return typeof(object);
		}
	}

	public static void WriteValue(BinaryWriter w, object v)
	{
		if (v == null) { w.Write(TNull); return; }
		byte tag = TagOf(v.GetType());
		w.Write(tag);
		WriteBody(w, tag, v);
	}

	static void WriteBody(BinaryWriter w, byte tag, object v)
	{
		switch (tag)
		{
			case TInt: w.Write((int)v); break;
			case TFloat: w.Write((float)v); break;
			case TBool: w.Write((bool)v); break;
			case TString: w.Write((string)v); break;
			case TByte: w.Write((byte)v); break;
			case TVector3: WriteVector3(w, (Vector3)v); break;
			case TQuaternion: WriteQuaternion(w, (Quaternion)v); break;
			case TArray:
				Array a = (Array)v;
				Type et = a.GetType().GetElementType();
				byte etag = et.IsArray ? TObject : TagOf(et);
				w.Write(etag);
				w.Write(a.Length);
				foreach (object e in a)
				{
					if (etag == TObject) WriteValue(w, e); else WriteBody(w, etag, e);
				}
				break;
		}
	}

	public static object ReadValue(BinaryReader r)
	{
		byte tag = r.ReadByte();
		if (tag == TNull) return null;
		return ReadBody(r, tag);
	}

	static object ReadBody(BinaryReader r, byte tag)
	{
		switch (tag)
		{
			case TInt: return r.ReadInt32();
			case TFloat: return r.ReadSingle();
			case TBool: return r.ReadBoolean();
			case TString: return r.ReadString();
			case TByte: return r.ReadByte();
			case TVector3: return ReadVector3(r);
			case TQuaternion: return ReadQuaternion(r);
			case TArray:
				byte etag = r.ReadByte();
				int n = r.ReadInt32();
				Array a = Array.CreateInstance(TypeOf(etag), n);
				for (int i = 0; i < n; i++)
				{
					a.SetValue(etag == TObject ? ReadValue(r) : ReadBody(r, etag), i);
				}
				return a;
		}
		throw new InvalidDataException("Unknown Photon value tag " + tag);
	}

	public static void WriteVector3(BinaryWriter w, Vector3 v) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
	public static Vector3 ReadVector3(BinaryReader r) { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
	public static void WriteQuaternion(BinaryWriter w, Quaternion q) { w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
	public static Quaternion ReadQuaternion(BinaryReader r) { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }

	public static void WriteInts(BinaryWriter w, IList<int> ids)
	{
		w.Write(ids.Count);
		foreach (int id in ids) w.Write(id);
	}

	public static int[] ReadInts(BinaryReader r)
	{
		int[] ids = new int[r.ReadInt32()];
		for (int i = 0; i < ids.Length; i++) ids[i] = r.ReadInt32();
		return ids;
	}
}
