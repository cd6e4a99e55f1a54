// Stand-in for the SocialConnector Unity plug-in (the system share sheet): prints what would be shared.
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url = null, string textureUrl = null)
		{
			Debug.Log("[SocialConnector] share: " + (text ?? "").Replace("\r", "").Replace("\n", " / ")
				+ (url != null ? " url " + url : "") + (textureUrl != null ? " image " + textureUrl : ""));
		}
	}
}
