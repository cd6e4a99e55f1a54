// Stand-in for the i-mobile SDK Unity plug-in: full-screen ad spots that never get an ad; failures go to the observer object by message.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	static readonly List<string> observers = new List<string>();

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
	}

	/// <summary>Names a GameObject that gets the SDK's imobileSdkAdsSpotDid* messages.</summary>
	public static void addObserver(string gameObjectName)
	{
		if (!observers.Contains(gameObjectName)) observers.Add(gameObjectName);
	}

	/// <summary>Starts loading a spot; nothing is served, so the observers get imobileSdkAdsSpotDidFail on a later frame.</summary>
	public static void start(string spotId)
	{
		Fail(spotId, "NOT_DELIVERY_AD");
	}

	public static void show(string spotId)
	{
		Debug.Log("[Ads] show i-mobile full-screen ad (spot " + spotId + "): no ad loaded, nothing shown");
		Fail(spotId, "AD_NOT_READY");
	}

	static void Fail(string spotId, string reason)
	{
		LaterFrame.Run(() =>
		{
			foreach (string name in observers.ToArray())
			{
				GameObject go = GameObject.Find(name);
				if (go != null) go.SendMessage("imobileSdkAdsSpotDidFail", spotId + "," + reason, SendMessageOptions.DontRequireReceiver);
			}
		});
	}
}
