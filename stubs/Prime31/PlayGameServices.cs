// Stands in for the Google Play Games plugin (Prime31 PlayGameServices and its GPGManager events).
// There is no Play Games account: authenticate signs in a local player, and the other calls print
// what they were asked and raise the events the real service sends back.
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Prime31
{
	public enum GPGToastPlacement
	{
		TopCenter,
		BottomCenter
	}

	public static class PlayGameServices
	{
		const string LOCAL_PLAYER_ID = "local-player";
		/// <summary>
		/// Held only in memory, so each run starts with nothing unlocked and the first unlock of
		/// each achievement in every run reports newlyUnlocked, unlike Play Games, which keeps
		/// unlocks on the player's account.
		/// </summary>
		static readonly List<string> s_Unlocked = new List<string>();

		public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
		{
			Engine.Print("gpgs: setAchievementToastSettings " + placement + " " + offset);
		}

		public static void authenticate()
		{
			Engine.Print("gpgs: authenticate -> signed in " + LOCAL_PLAYER_ID);
			GPGManager.RaiseAuthenticationSucceeded(LOCAL_PLAYER_ID);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			bool newlyUnlocked = !s_Unlocked.Contains(achievementId);
			if (newlyUnlocked)
				s_Unlocked.Add(achievementId);
			Engine.Print("gpgs: unlockAchievement " + achievementId + (newlyUnlocked ? " (new)" : ""));
			GPGManager.RaiseUnlockAchievementSucceeded(achievementId, newlyUnlocked);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			Engine.Print("gpgs: submitScore " + leaderboardId + " " + score);
			GPGManager.RaiseSubmitScoreSucceeded(leaderboardId, new Dictionary<string, object> { { "score", score } });
		}

		public static void showAchievements()
		{
			Engine.Print("gpgs: showAchievements unlocked: " + string.Join(", ", s_Unlocked));
		}

		public static void showLeaderboards()
		{
			Engine.Print("gpgs: showLeaderboards");
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		/// <summary>
		/// The three failure events are never raised here: sign-in, unlocks and scores always
		/// succeed.
		/// </summary>
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;

		internal static void RaiseAuthenticationSucceeded(string playerId) { authenticationSucceededEvent?.Invoke(playerId); }

		internal static void RaiseUnlockAchievementSucceeded(string achievementId, bool newlyUnlocked) { unlockAchievementSucceededEvent?.Invoke(achievementId, newlyUnlocked); }

		internal static void RaiseSubmitScoreSucceeded(string leaderboardId, Dictionary<string, object> report) { submitScoreSucceededEvent?.Invoke(leaderboardId, report); }
	}
}
