// Stand-in for the GoogleMobileAds Unity plug-in (BannerView, InterstitialAd, AdRequest, AdSize, AdPosition): no ad is ever served.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom,
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
	}

	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	internal static class NoFill
	{
		internal const string Message = "No fill: no ad network is reachable here";

		/// <summary>Ends a load request as a network with nothing to serve does: the failure event on a later frame.</summary>
		internal static void Fail(object ad, Func<bool> destroyed, Func<EventHandler<AdFailedToLoadEventArgs>> handler)
		{
			LaterFrame.Run(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> h = handler();
				if (!destroyed() && h != null) h(ad, new AdFailedToLoadEventArgs { Message = Message });
			});
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;
		bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		/// <summary>
		/// Every load ends in OnAdFailedToLoad on a later frame, and OnAdLoaded is never raised.
		/// The plug-in instead requests an ad over the network and raises OnAdLoaded when one
		/// arrives.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			NoFill.Fail(this, () => destroyed, () => OnAdFailedToLoad);
		}

		public void Show()
		{
			Debug.Log("[Ads] show banner " + size.Width + "x" + size.Height + " at " + position + " (" + adUnitId + "): no ad loaded, nothing shown");
		}

		public void Hide()
		{
			Debug.Log("[Ads] hide banner " + size.Width + "x" + size.Height + " (" + adUnitId + ")");
		}

		public void Destroy()
		{
			destroyed = true;
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			NoFill.Fail(this, () => destroyed, () => OnAdFailedToLoad);
		}

		/// <summary>Always false: no ad is ever served.</summary>
		public bool IsLoaded()
		{
			return false;
		}

		/// <summary>
		/// This only logs, where the plug-in shows a loaded interstitial full screen and raises
		/// OnAdOpening.
		/// </summary>
		public void Show()
		{
			Debug.Log("[Ads] show interstitial (" + adUnitId + "): no ad loaded, nothing shown");
		}

		public void Destroy()
		{
			destroyed = true;
		}
	}
}
