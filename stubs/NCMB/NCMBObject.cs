// Stand-in for NCMB's NCMBObject: one row of a class, with its fields, increments and SaveAsync (insert or update in the local store).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NCMB
{
	public class NCMBObject
	{
		internal readonly string ClassName;
		internal string objectId;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		readonly HashSet<string> dirty = new HashSet<string>();
		readonly Dictionary<string, long> increments = new Dictionary<string, long>();

		public NCMBObject(string className)
		{
			ClassName = className;
		}

		/// <summary>Builds an object from a stored row (its system fields kept apart).</summary>
		internal NCMBObject(string className, Dictionary<string, object> row) : this(className)
		{
			foreach (KeyValuePair<string, object> f in row)
			{
				if (f.Key == NCMBStore.ObjectId) objectId = f.Value as string;
				else if (f.Key != NCMBStore.CreateDate && f.Key != NCMBStore.UpdateDate) fields[f.Key] = f.Value;
			}
		}

		public object this[string key]
		{
			get { return fields[key]; }
			set
			{
				fields[key] = value;
				dirty.Add(key);
			}
		}

		public bool ContainsKey(string key)
		{
			return fields.ContainsKey(key);
		}

		/// <summary>Adds amount to a numeric field; on save the store adds it to the value it holds then.</summary>
		public void Increment(string key, long amount)
		{
			object current;
			fields.TryGetValue(key, out current);
			fields[key] = NCMBStore.Add(current, amount);
			long sum;
			increments.TryGetValue(key, out sum);
			increments[key] = sum + amount;
			dirty.Add(key);
		}

		/// <summary>Inserts the object (new objectId, createDate, updateDate) or updates its stored row; the callback
		/// comes on a later frame, with an NCMBException when the store cannot be read or the row is gone.</summary>
		public void SaveAsync(NCMBCallback callback)
		{
			UnityEngine.LaterFrame.Run(() =>
			{
				NCMBException error = null;
				try { Save(); }
				catch (NCMBException e) { error = e; }
				if (callback != null) callback(error);
			});
		}

		void Save()
		{
			NCMBStore.Use(classes =>
			{
				List<Dictionary<string, object>> rows = NCMBStore.Rows(classes, ClassName);
				if (objectId == null)
				{
					Dictionary<string, object> row = new Dictionary<string, object>(fields);
					NCMBStore.Insert(classes, ClassName, row);
					objectId = (string)row[NCMBStore.ObjectId];
				}
				else
				{
					Dictionary<string, object> row = rows.Find(r => r.ContainsKey(NCMBStore.ObjectId) && Equals(r[NCMBStore.ObjectId], objectId));
					if (row == null) throw new NCMBException("No data available: " + ClassName + " " + objectId);
					foreach (string key in dirty)
					{
						long amount;
						if (increments.TryGetValue(key, out amount))
						{
							object stored;
							row.TryGetValue(key, out stored);
							row[key] = NCMBStore.Add(stored, amount);
						}
						else
						{
							row[key] = fields[key];
						}
						fields[key] = row[key];
					}
					row[NCMBStore.UpdateDate] = NCMBStore.Now();
				}
				dirty.Clear();
				increments.Clear();
				return true;
			});
		}
	}
}
