// Stand-in for the Playphone MSports Unity plug-in: available only with a match id (the host's --msports); its screen pairs the player into that match, and each call prints.
using UnityEngine;

namespace Playphone.MSports
{
	public enum MSportsEnvironment
	{
		Production,
	}

	public interface IMSportsDelegate
	{
		void MSportsPlay();
		void MSportsShown();
		void MSportsHidden();
		void MSportsPostScore();
		void MSportsError(string message);
	}

	public interface IMSportsPvpDelegate
	{
		void MSportsStartPvpMatch(string matchId);
	}

	public static class MSportsUnity
	{
		/// <summary>The tournament match the service pairs this player into; null: the service is not there.</summary>
		public static string MatchId;

		static bool Available { get { return MatchId != null; } }

		static IMSportsDelegate mainDelegate;
		static IMSportsPvpDelegate pvpDelegate;
		static bool initialized;

		public static void SetDelegate(IMSportsDelegate d)
		{
			mainDelegate = d;
		}

		public static void SetPvpDelegate(IMSportsPvpDelegate d)
		{
			pvpDelegate = d;
		}

		public static bool IsAvailable(string appId, MSportsEnvironment environment)
		{
			Debug.Log("[MSports] is available (" + environment + "): " + Available);
			return Available;
		}

		public static void Init(string appId, string secret, MSportsEnvironment environment)
		{
			initialized = Available;
			Debug.Log("[MSports] init (" + environment + ")" + (Available ? "" : ": not available"));
		}

		public static void Show()
		{
			Debug.Log("[MSports] show" + (initialized ? "" : ": not available, nothing shown"));
			if (!initialized) return;
			// The service's screen: shown, then it pairs the player into the match and hides.
			mainDelegate.MSportsShown();
			LaterFrame.Run(() =>
			{
				pvpDelegate.MSportsStartPvpMatch(MatchId);
				mainDelegate.MSportsHidden();
			});
		}

		public static void PostScore(double score)
		{
			Debug.Log("[MSports] post score " + score + (initialized ? "" : ": not available, not posted"));
		}

		public static void GameStarted()
		{
			Debug.Log("[MSports] game started");
		}

		public static void DeInit()
		{
			initialized = false;
			Debug.Log("[MSports] deinit");
		}
	}
}
