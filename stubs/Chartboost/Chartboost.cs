// Stands in for the Chartboost ad network SDK (ChartboostSDK.Chartboost and its events).
// An interstitial has no ad and closes at once. A rewarded video is watched to its end: it is
// printed, then completes and closes. Only a test's own call (TestNoRewardedVideo) makes it have
// no video, so that it closes unwatched.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<string> didCloseInterstitial;
		public static event Action<string, int> didCompleteRewardedVideo;
		public static event Action<string> didCloseRewardedVideo;

		static bool s_NoRewardedVideo;

		public static void TestNoRewardedVideo(bool none)
		{
			s_NoRewardedVideo = none;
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
			if (!s_NoRewardedVideo)
			{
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
