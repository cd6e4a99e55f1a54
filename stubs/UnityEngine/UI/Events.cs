// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent(s) with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>Listeners in the order they were added; Invoke calls a snapshot, so a listener may add or remove others.</summary>
	public abstract class UnityEventBase
	{
		internal readonly List<System.Delegate> listeners = new List<System.Delegate>();

		public void RemoveAllListeners() => listeners.Clear();

		internal void Add(System.Delegate d) { if (d != null) listeners.Add(d); }

		internal void Remove(System.Delegate d)
		{
			int i = listeners.LastIndexOf(d);
			if (i >= 0) listeners.RemoveAt(i);
		}

		internal System.Delegate[] Snapshot() => listeners.ToArray();
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke() { foreach (var d in Snapshot()) ((UnityAction)d)(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void Invoke(T0 arg0) { foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
	}

	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => Add(call);
		public void Invoke(T0 arg0, T1 arg1) { foreach (var d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
	}
}
