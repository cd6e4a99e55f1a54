// Stand-in for NCMB's asynchronous delivery: a MonoBehaviour of its own that runs queued work and callbacks on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NCMB
{
	internal class NCMBPump : MonoBehaviour
	{
		static NCMBPump instance;
		static int lateUpdates;
		static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

		/// <summary>Runs work in the Update of a frame later than the current one.</summary>
		internal static void Later(Action work)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("NCMBPump");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<NCMBPump>();
			}
			queue.Add(new KeyValuePair<int, Action>(lateUpdates, work));
		}

		void Update()
		{
			List<KeyValuePair<int, Action>> due = queue.FindAll(i => i.Key < lateUpdates);
			queue.RemoveAll(i => i.Key < lateUpdates);
			foreach (KeyValuePair<int, Action> item in due)
			{
				try { item.Value(); }
				catch (Exception e) { Debug.LogError(e.ToString()); }
			}
		}

		void LateUpdate()
		{
			lateUpdates++;
		}

		void OnDestroy()
		{
			if (ReferenceEquals(instance, this)) queue.Clear();
		}
	}
}
