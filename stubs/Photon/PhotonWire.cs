// Stand-in for PUN's wire format: frames and tagged values exchanged with the loopback relay (stubs/PhotonServer).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal static partial class PhotonWire
{
	// Tagged values: int, float, bool, string, byte, Vector3, Quaternion and arrays of these (or of object).
	const byte TNull = 0, TInt = 1, TFloat = 2, TBool = 3, TString = 4, TByte = 5, TVector3 = 6, TQuaternion = 7,
		TArray = 8, TObject = 9;

	/// <summary>
	/// Types that PUN can serialize but this list lacks, such as short, long, double, Hashtable or
	/// registered custom types, throw ArgumentException here.
	/// </summary>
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
