// Stand-in for the NCMB data store: every class's rows in one JSON file (NCMBSettings.StorePath), read fresh and written under a file lock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace NCMB
{
	internal static class NCMBStore
	{
		internal const string ObjectId = "objectId", CreateDate = "createDate", UpdateDate = "updateDate";

		/// <summary>Opens the store under an exclusive lock, runs body on its classes (name -> rows) and writes it back
		/// when body returns true or the store was new. A store that cannot be opened or read, or a device without
		/// network (Application.internetReachability), gives an NCMBException.</summary>
		internal static void Use(Func<Dictionary<string, List<Dictionary<string, object>>>, bool> body)
		{
			// The SDK fails a request it cannot send to the NCMB service. Here the only such
			// failure is the device reporting no network.
			if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable) throw new NCMBException("NCMB cannot be reached: no network");
			string path = NCMBSettings.StorePath;
			FileStream stream = null;
			Dictionary<string, List<Dictionary<string, object>>> classes;
			bool created = false;
			try
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(path));
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				// The service keeps concurrent writers apart itself, but here other users are held
				// off only by this exclusive file lock. OpenLocked retries it for three seconds,
				// after which the IOException is wrapped as an NCMBException.
				stream = OpenLocked(path);
				byte[] bytes = new byte[stream.Length];
				int read = 0;
				while (read < bytes.Length)
				{
					int n = stream.Read(bytes, read, bytes.Length - read);
					if (n <= 0) break;
					read += n;
				}
				if (read == 0)
				{
					classes = Seed();
					created = true;
				}
				else
				{
					classes = Parse(bytes);
				}
			}
			catch (Exception e)
			{
				if (stream != null) stream.Dispose();
				throw e as NCMBException ?? new NCMBException("NCMB store " + path + " cannot be read: " + e.Message, e);
			}
			using (stream)
			{
				bool changed = body(classes);
				if (changed || created)
				{
					try
					{
						byte[] json = Serialize(classes);
						stream.SetLength(0);
						stream.Position = 0;
						stream.Write(json, 0, json.Length);
						stream.Flush(true);
					}
					catch (Exception e)
					{
						throw new NCMBException("NCMB store " + path + " cannot be written: " + e.Message, e);
					}
				}
			}
		}

		static FileStream OpenLocked(string path)
		{
			DateTime giveUp = DateTime.UtcNow.AddSeconds(3);
			while (true)
			{
				try
				{
					return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				}
				catch (IOException) when (DateTime.UtcNow < giveUp && !(Directory.Exists(path)))
				{
					Thread.Sleep(10);
				}
			}
		}

		/// <summary>The rows the service held before any player: one ServerData row (version 3, the app's
		/// NETWORK_VERSION, status 0 = normal, no message) and one Rate row with every bucket at 0.</summary>
		static Dictionary<string, List<Dictionary<string, object>>> Seed()
		{
			// A new NCMB app starts with no data. This stub seeds ServerData and a Rate row
			// whenever the file is empty. Rate holds bucket "999" plus "1000" to "2000" in steps
			// of 50, 22 buckets in all.
			Dictionary<string, object> server = new Dictionary<string, object>
			{
				{ "android_version", 3L }, { "android_message", "" }, { "android_status", 0L },
				{ "iOS_version", 3L }, { "iOS_message", "" }, { "iOS_status", 0L },
			};
			Dictionary<string, object> rate = new Dictionary<string, object> { { "999", 0L } };
			for (int bucket = 1000; bucket <= 2000; bucket += 50) rate[bucket.ToString(CultureInfo.InvariantCulture)] = 0L;
			Dictionary<string, List<Dictionary<string, object>>> classes = new Dictionary<string, List<Dictionary<string, object>>>();
			Insert(classes, "ServerData", server);
			Insert(classes, "Rate", rate);
			return classes;
		}

		/// <summary>Adds a row to a class, giving it objectId, createDate and updateDate.</summary>
		internal static void Insert(Dictionary<string, List<Dictionary<string, object>>> classes, string className, Dictionary<string, object> row)
		{
			string now = Now();
			// The objectId is made here as 16 random letters and digits, where the service assigns
			// it on save.
			row[ObjectId] = NewObjectId();
			row[CreateDate] = now;
			row[UpdateDate] = now;
			Rows(classes, className).Add(row);
		}

		internal static List<Dictionary<string, object>> Rows(Dictionary<string, List<Dictionary<string, object>>> classes, string className)
		{
			List<Dictionary<string, object>> rows;
			if (!classes.TryGetValue(className, out rows))
			{
				rows = new List<Dictionary<string, object>>();
				classes[className] = rows;
			}
			return rows;
		}

		internal static string Now()
		{
			return DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
		}

		static readonly Random random = new Random();
		const string IdChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

		static string NewObjectId()
		{
			StringBuilder sb = new StringBuilder(16);
			lock (random)
			{
				for (int i = 0; i < 16; i++) sb.Append(IdChars[random.Next(IdChars.Length)]);
			}
			return sb.ToString();
		}

		// ---- ordering and comparison of stored values ----

		static bool IsNumber(object v)
		{
			return v is long || v is int || v is short || v is byte || v is sbyte || v is uint || v is ulong || v is ushort
				|| v is double || v is float || v is decimal;
		}

		static int Kind(object v)
		{
			if (v == null) return 0;
			if (v is bool) return 1;
			if (IsNumber(v)) return 2;
			if (v is string) return 3;
			return 4;
		}

		/// <summary>Numbers by value, strings ordinally (dates are ISO strings); values of different kinds by kind.</summary>
		internal static int Compare(object a, object b)
		{
			int ka = Kind(a), kb = Kind(b);
			if (ka != kb) return ka.CompareTo(kb);
			switch (ka)
			{
				case 0: return 0;
				case 1: return ((bool)a).CompareTo((bool)b);
				case 2: return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
				case 3: return string.CompareOrdinal((string)a, (string)b);
				default: return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
			}
		}

		internal static bool SameKind(object a, object b)
		{
			return Kind(a) == Kind(b);
		}

		/// <summary>Stored number plus amount (a missing or non-numeric value counts as 0).</summary>
		internal static object Add(object stored, long amount)
		{
			if (stored is double || stored is float || stored is decimal)
				return Convert.ToDouble(stored, CultureInfo.InvariantCulture) + amount;
			if (IsNumber(stored)) return Convert.ToInt64(stored, CultureInfo.InvariantCulture) + amount;
			return amount;
		}

		// ---- JSON ----

		static Dictionary<string, List<Dictionary<string, object>>> Parse(byte[] bytes)
		{
			Dictionary<string, List<Dictionary<string, object>>> classes = new Dictionary<string, List<Dictionary<string, object>>>();
			using (JsonDocument doc = JsonDocument.Parse(bytes))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new NCMBException("NCMB store is not a JSON object");
				foreach (JsonProperty cls in doc.RootElement.EnumerateObject())
				{
					if (cls.Value.ValueKind != JsonValueKind.Array) throw new NCMBException("NCMB store class " + cls.Name + " is not an array");
					List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
					foreach (JsonElement row in cls.Value.EnumerateArray())
					{
						Dictionary<string, object> r = FromJson(row) as Dictionary<string, object>;
						if (r == null) throw new NCMBException("NCMB store class " + cls.Name + " holds a row that is not an object");
						rows.Add(r);
					}
					classes[cls.Name] = rows;
				}
			}
			return classes;
		}

		static object FromJson(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(FromJson(item));
					return list;
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = FromJson(p.Value);
					return dict;
				default: return null;
			}
		}

		static byte[] Serialize(Dictionary<string, List<Dictionary<string, object>>> classes)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, List<Dictionary<string, object>>> cls in classes)
					{
						w.WriteStartArray(cls.Key);
						foreach (Dictionary<string, object> row in cls.Value) WriteValue(w, row);
						w.WriteEndArray();
					}
					w.WriteEndObject();
				}
				return ms.ToArray();
			}
		}

		static void WriteValue(Utf8JsonWriter w, object v)
		{
			if (v == null) w.WriteNullValue();
			else if (v is string) w.WriteStringValue((string)v);
			else if (v is bool) w.WriteBooleanValue((bool)v);
			else if (v is double || v is float || v is decimal) w.WriteNumberValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
			else if (IsNumber(v)) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
			else if (v is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry p in (IDictionary)v)
				{
					w.WritePropertyName(Convert.ToString(p.Key, CultureInfo.InvariantCulture));
					WriteValue(w, p.Value);
				}
				w.WriteEndObject();
			}
			else if (v is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object item in (IEnumerable)v) WriteValue(w, item);
				w.WriteEndArray();
			}
			else w.WriteStringValue(Convert.ToString(v, CultureInfo.InvariantCulture));
		}
	}
}
