// Stand-in for the Tapjoy Unity plug-in: the connection events AdManager listens to; no Tapjoy service is reachable here.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;

		/// <summary>Asks for a connection; it fails on a later frame, as with no network.</summary>
		public static void Connect()
		{
			LaterFrame.Run(() =>
			{
				Action failure = OnConnectFailure;
				if (failure != null) failure();
			});
		}
	}
}

// The plug-in's other namespaces, named by Scene_Title's using lines (nothing in src uses them).
namespace Tapjoy
{
	internal static class NamespaceMarker { }
}

namespace com.tapjoy
{
	internal static class NamespaceMarker { }
}
