// Stand-in for PUN's PhotonView, PhotonTargets, PunRPC, PhotonMessageInfo and PhotonStream: networked identity, RPCs and state sync.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
	Others = 1,
	OthersBuffered = 4,
	AllViaServer = 5,
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public struct PhotonMessageInfo
{
}

// The values one OnPhotonSerializeView writes (owner) or reads (the other side), in order.
public class PhotonStream
{
	readonly bool writing;
	readonly List<object> data;
	int readIndex;

	internal PhotonStream(bool write, List<object> values)
	{
		writing = write;
		data = values ?? new List<object>();
	}

	public bool isWriting { get { return writing; } }

	internal List<object> Values { get { return data; } }

	public void SendNext(object obj)
	{
		if (!writing) { Debug.LogError("PhotonStream: SendNext while reading"); return; }
		data.Add(obj);
	}

	public object ReceiveNext()
	{
		if (writing) { Debug.LogError("PhotonStream: ReceiveNext while writing"); return null; }
		if (readIndex >= data.Count) { Debug.LogError("PhotonStream: nothing more to receive"); return null; }
		return data[readIndex++];
	}
}

public class PhotonView : MonoBehaviour
{
	// Scene objects carry a viewID given by the scene (the same in both processes); PhotonNetwork.Instantiate
	// gives the copies viewIDs of their owner (ownerId * 1000 + n).
	[SerializeField] int mViewId;
	[SerializeField] int mOwnerId;
	[SerializeField] bool mInstantiated;

	static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();

	public int viewID
	{
		get { return mViewId; }
		set
		{
			PhotonView old;
			if (mViewId != 0 && views.TryGetValue(mViewId, out old) && ReferenceEquals(old, this)) views.Remove(mViewId);
			mViewId = value;
			if (value != 0) views[value] = this;
		}
	}

	// A copy (a scene root made anew, an instantiated prefab) answers to the viewID it was copied with.
	void Awake()
	{
		if (mViewId != 0) views[mViewId] = this;
	}

	public bool isMine
	{
		get
		{
			if (!PhotonNetwork.inRoom) return false;
			if (mOwnerId == PhotonNetwork.player.ID) return true;
			// A scene object, or one whose owner has left, is the master client's.
			return (mOwnerId == 0 || PhotonNetwork.FindPlayer(mOwnerId) == null) && PhotonNetwork.isMasterClient;
		}
	}

	internal bool Instantiated { get { return mInstantiated; } }

	// The GameObject PhotonNetwork.Instantiate made (this view's object or one of its parents).
	internal GameObject InstantiationRoot;

	internal void SetNetworkInstance(int id, int owner, GameObject root)
	{
		mOwnerId = owner;
		InstantiationRoot = root;
		mInstantiated = true;
		viewID = id;
	}

	internal static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

	internal static PhotonView Find(int viewID)
	{
		PhotonView v;
		if (views.TryGetValue(viewID, out v))
		{
			if (v != null && v.mViewId == viewID) return v;
			views.Remove(viewID);
		}
		return null;
	}

	internal static List<PhotonView> AllViews()
	{
		List<PhotonView> list = new List<PhotonView>();
		foreach (KeyValuePair<int, PhotonView> kv in new List<KeyValuePair<int, PhotonView>>(views))
		{
			if (kv.Value != null && kv.Value.mViewId == kv.Key) list.Add(kv.Value);
			else views.Remove(kv.Key);
		}
		return list;
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SendRpc(this, methodName, target, parameters ?? new object[0]);
	}

	// Runs the [PunRPC] methods of that name (private ones too) on every component of this GameObject.
	internal void ExecuteRpc(string methodName, object[] args)
	{
		bool found = false;
		foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
		{
			if (mb == null) continue;
			// From the most derived class up; an overridden virtual method is called once (its override).
			HashSet<RuntimeMethodHandle> seen = new HashSet<RuntimeMethodHandle>();
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true)) continue;
					if (m.IsVirtual && !seen.Add(m.GetBaseDefinition().MethodHandle)) continue;
					if (m.GetParameters().Length != args.Length) continue;
					found = true;
					try
					{
						m.Invoke(mb, args);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError("RPC " + methodName + " on " + gameObject.name + " threw: " + e.InnerException);
					}
					catch (ArgumentException e)
					{
						Debug.LogError("RPC " + methodName + " on " + gameObject.name + ": wrong arguments: " + e.Message);
					}
				}
			}
		}
		if (!found)
		{
			Debug.LogError("PhotonView with ID " + mViewId + " has no method \"" + methodName + "\" marked with [PunRPC] taking " + args.Length + " argument(s).");
		}
	}

	// The components of this GameObject that take part in OnPhotonSerializeView, in component order.
	internal List<KeyValuePair<MonoBehaviour, MethodInfo>> Observed()
	{
		List<KeyValuePair<MonoBehaviour, MethodInfo>> list = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
		foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
		{
			if (mb == null || mb is PhotonView) continue;
			MethodInfo m = mb.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new Type[] { typeof(PhotonStream), typeof(PhotonMessageInfo) }, null);
			if (m != null) list.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(mb, m));
		}
		return list;
	}

	protected virtual void OnDestroy()
	{
		PhotonView v;
		if (mViewId != 0 && views.TryGetValue(mViewId, out v) && ReferenceEquals(v, this)) views.Remove(mViewId);
	}
}
