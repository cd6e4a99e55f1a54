// Part of the engine stand-in, for the service stand-ins (NCMB, ads): a MonoBehaviour of its own that runs their asynchronous answers on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal class LaterFrame : MonoBehaviour
	{
		static LaterFrame instance;
		static int lateUpdates;
		static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

		/// <summary>Runs work in the Update of a frame later than the current one.</summary>
		internal static void Run(Action work)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("LaterFrame");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<LaterFrame>();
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
