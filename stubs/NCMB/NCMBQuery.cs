// Stand-in for NCMB's NCMBQuery<T>: filters, orders, limits and counts the rows of one class in the local store.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string className;
		readonly List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>();
		readonly List<KeyValuePair<string, bool>> orders = new List<KeyValuePair<string, bool>>(); // key, descending

		public NCMBQuery(string className)
		{
			this.className = className;
		}

		/// <summary>Most rows FindAsync returns (the service's default is 100).</summary>
		public int Limit { get; set; } = 100;

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			conditions.Add(row =>
			{
				object stored;
				row.TryGetValue(key, out stored);
				return NCMBStore.SameKind(stored, value) && NCMBStore.Compare(stored, value) == 0;
			});
			return this;
		}

		public NCMBQuery<T> WhereGreaterThanOrEqualTo(string key, object value)
		{
			conditions.Add(row =>
			{
				object stored;
				return row.TryGetValue(key, out stored) && stored != null && NCMBStore.SameKind(stored, value)
					&& NCMBStore.Compare(stored, value) >= 0;
			});
			return this;
		}

		/// <summary>Orders by key, descending, in place of any earlier order.</summary>
		public NCMBQuery<T> OrderByDescending(string key)
		{
			orders.Clear();
			orders.Add(new KeyValuePair<string, bool>(key, true));
			return this;
		}

		/// <summary>Orders ties of the earlier keys by key, ascending.</summary>
		public NCMBQuery<T> AddAscendingOrder(string key)
		{
			orders.Add(new KeyValuePair<string, bool>(key, false));
			return this;
		}

		/// <summary>Finds the matching rows; the callback comes on a later frame.</summary>
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			Func<Dictionary<string, object>, bool>[] where = conditions.ToArray();
			KeyValuePair<string, bool>[] order = orders.ToArray();
			int limit = Limit;
			UnityEngine.LaterFrame.Run(() =>
			{
				List<T> found = null;
				NCMBException error = null;
				try
				{
					IEnumerable<Dictionary<string, object>> rows = Matching(where);
					if (order.Length > 0) rows = rows.OrderBy(r => r, new RowOrder(order));
					found = rows.Take(limit).Select(r => (T)new NCMBObject(className, r)).ToList();
				}
				catch (NCMBException e) { error = e; }
				callback(found, error);
			});
		}

		/// <summary>Counts the matching rows (limit aside); the callback comes on a later frame.</summary>
		public void CountAsync(NCMBCountCallback callback)
		{
			Func<Dictionary<string, object>, bool>[] where = conditions.ToArray();
			UnityEngine.LaterFrame.Run(() =>
			{
				int count = 0;
				NCMBException error = null;
				try { count = Matching(where).Count(); }
				catch (NCMBException e) { error = e; }
				callback(count, error);
			});
		}

		List<Dictionary<string, object>> Matching(Func<Dictionary<string, object>, bool>[] where)
		{
			List<Dictionary<string, object>> result = null;
			NCMBStore.Use(classes =>
			{
				List<Dictionary<string, object>> rows;
				classes.TryGetValue(className, out rows);
				result = (rows ?? new List<Dictionary<string, object>>()).Where(r => where.All(w => w(r))).ToList();
				return false;
			});
			return result;
		}

		class RowOrder : IComparer<Dictionary<string, object>>
		{
			readonly KeyValuePair<string, bool>[] order;

			public RowOrder(KeyValuePair<string, bool>[] order)
			{
				this.order = order;
			}

			public int Compare(Dictionary<string, object> x, Dictionary<string, object> y)
			{
				foreach (KeyValuePair<string, bool> o in order)
				{
					object a, b;
					x.TryGetValue(o.Key, out a);
					y.TryGetValue(o.Key, out b);
					int c = NCMBStore.Compare(a, b);
					if (c != 0) return o.Value ? -c : c;
				}
				return 0;
			}
		}
	}
}
