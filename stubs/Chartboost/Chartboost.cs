// Stands in for the Chartboost ad network SDK (ChartboostSDK.Chartboost and its events).
// It has no ad to show: an interstitial closes at once and a rewarded video closes unwatched.
// Only a test's own call (TestAddRewardedVideo) gives it a video, which the next
// showRewardedVideo plays to the end before it closes.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<string> didCloseInterstitial;
		public static event Action<string, int> didCompleteRewardedVideo;
		public static event Action<string> didCloseRewardedVideo;

		static int s_RewardedVideos;

		public static void TestAddRewardedVideo()
		{
			s_RewardedVideos++;
		}

		public static void init(string appId, string appSignature)
		{
			Engine.Print("chartboost: init appId='" + appId + "'");
		}

		public static void showInterstitial(string location)
		{
			Engine.Print("chartboost: showInterstitial " + location + " -> no ad, closed");
			didCloseInterstitial?.Invoke(location);
		}

		public static void showRewardedVideo(string location)
		{
			if (s_RewardedVideos > 0)
			{
				s_RewardedVideos--;
				Engine.Print("chartboost: showRewardedVideo " + location + " -> watched to the end");
				didCompleteRewardedVideo?.Invoke(location, 1);
			}
			else
			{
				Engine.Print("chartboost: showRewardedVideo " + location + " -> no video, closed");
			}
			didCloseRewardedVideo?.Invoke(location);
		}
	}
}
